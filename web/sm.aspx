<%@ Page Language="C#" AutoEventWireup="true" Inherits="SmsPage" %>
