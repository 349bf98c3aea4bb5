<%@ Page Language="C#" AutoEventWireup="true" Inherits="excelInterfaceGroup" %>
