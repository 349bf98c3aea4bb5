<%@ Page Language="C#" AutoEventWireup="true" Inherits="p2psubmit2sms" %>
