<%@ Page Language="C#" AutoEventWireup="true" Inherits="memberclientdexcel" %>
