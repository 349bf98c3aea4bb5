<%@ Page Language="C#" AutoEventWireup="true" Inherits="usersApiJson" %>
