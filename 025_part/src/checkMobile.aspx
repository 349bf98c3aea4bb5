<%@ Page Language="C#" AutoEventWireup="true" CodeFile="checkMobile.aspx.cs" Inherits="checkMobile" EnableEventValidation="false" %>
