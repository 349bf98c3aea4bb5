<%@ Page Language="C#" AutoEventWireup="true" Inherits="chklogin" %>
