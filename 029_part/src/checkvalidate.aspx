<%@ Page Language="C#" AutoEventWireup="true" CodeFile="checkvalidate.aspx.cs" Inherits="checkvalidate" %>
