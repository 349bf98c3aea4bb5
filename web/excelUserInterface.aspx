<%@ Page Language="C#" AutoEventWireup="true" Inherits="excelUserInterface" %>
