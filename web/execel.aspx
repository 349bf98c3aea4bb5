<%@ Page Language="C#" AutoEventWireup="true" Inherits="execel" %>
