<%@ Page Language="C#" AutoEventWireup="true" Inherits="checksInterface" %>
