<%@ Page Language="C#" AutoEventWireup="true" Inherits="smsJson" %>
