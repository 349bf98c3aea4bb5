<%@ Page Language="C#" AutoEventWireup="true" Inherits="excel_managercountexcel" %>
