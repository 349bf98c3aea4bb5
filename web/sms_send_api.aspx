<%@ Page Language="C#" AutoEventWireup="true" Inherits="sms_send_api" %>
