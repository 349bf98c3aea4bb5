<%@ Page Language="C#" AutoEventWireup="true" Inherits="logout" %>
