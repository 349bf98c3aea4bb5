<%@ Page Language="C#" AutoEventWireup="true" Inherits="statusApi" %>
