<%@ Page Language="C#" AutoEventWireup="true" Inherits="checkMobile" EnableEventValidation="false" %>
