<%@ Page Language="C#" AutoEventWireup="true" Inherits="_session" ContentType="text/html; charset=utf-8" %>
