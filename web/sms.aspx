<%@ Page Language="C#" AutoEventWireup="true" Inherits="sms" %>
