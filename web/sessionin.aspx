<%@ Page Language="C#" AutoEventWireup="true" Inherits="logoutin" %>
