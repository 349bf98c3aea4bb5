<%@ Page Language="C#" AutoEventWireup="true" Inherits="weixs" %>
