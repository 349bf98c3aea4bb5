<%@ Page Language="C#" AutoEventWireup="true" Inherits="checkvalidate" %>
