<%@ Page Language="C#" AutoEventWireup="true" Inherits="excelInterface" %>
