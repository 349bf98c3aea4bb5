<%@ Page Language="C#" AutoEventWireup="true" Inherits="_help" %>
<html>
<head><meta charset="utf-8" /><title>帮助</title></head>
<body>
<p><%= HttpUtility.HtmlEncode(MachineID) %></p>
<a href="login.aspx">登录</a>
</body>
</html>
