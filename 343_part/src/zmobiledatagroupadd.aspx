<%@ Page Language="C#" AutoEventWireup="true" CodeFile="interfacegroupadd.aspx.cs" Inherits="_interfacegroupadd" %>
