<%@ Page Language="C#" AutoEventWireup="true" Inherits="submitsms" %>
