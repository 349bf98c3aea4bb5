<%@ Page Language="C#" AutoEventWireup="true" Inherits="smsapis" %>
