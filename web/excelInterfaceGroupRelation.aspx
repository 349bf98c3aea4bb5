<%@ Page Language="C#" AutoEventWireup="true" Inherits="excelInterfaceGroupRelation" %>
