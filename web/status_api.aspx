<%@ Page Language="C#" AutoEventWireup="true" Inherits="status_api" %>
