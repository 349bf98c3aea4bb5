<%@ Page Language="C#" AutoEventWireup="true" CodeFile="execel.aspx.cs" Inherits="execel" %>
