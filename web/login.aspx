<%@ Page Language="C#" AutoEventWireup="true" Inherits="login" %>
