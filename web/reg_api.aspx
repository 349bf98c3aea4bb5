<%@ Page Language="C#" AutoEventWireup="true" Inherits="reg_api" %>
