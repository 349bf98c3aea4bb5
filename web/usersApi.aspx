<%@ Page Language="C#" AutoEventWireup="true" Inherits="usersApi" %>
