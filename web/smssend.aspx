<%@ Page Language="C#" AutoEventWireup="true" Inherits="smssend" %>
