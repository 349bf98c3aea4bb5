<%@ Page Language="C#" AutoEventWireup="true" Inherits="call_api" %>
