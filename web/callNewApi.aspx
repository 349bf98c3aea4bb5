<%@ Page Language="C#" AutoEventWireup="true" Inherits="callNewApi" %>
