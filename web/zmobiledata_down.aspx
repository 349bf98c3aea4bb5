<%@ Page Language="C#" AutoEventWireup="true" Inherits="zmobiledata_down" %>
