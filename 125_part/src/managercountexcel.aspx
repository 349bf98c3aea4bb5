<%@ Page Language="C#" AutoEventWireup="true" CodeFile="managercountexcel.aspx.cs" Inherits="excel_managercountexcel" %>
