<%@ Page Language="C#" AutoEventWireup="true" Inherits="userApi" %>
