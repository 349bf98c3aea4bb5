<%@ Page Language="C#" AutoEventWireup="true" Inherits="excelInterfaceConfig" %>
