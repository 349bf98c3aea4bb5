<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default_Blank" %>
<html>
<head><meta charset="utf-8" /><title>平台门户</title></head>
<body>
<% if (u.ismms == 0 || u.ismms == 1) { %>
<table border="1">
<tr><td>可用配额</td><td><b><%= u.remainpoint %></b>条</td><td><% if (u.isqueryvoucher == 1) { %><a id="queryExchange" href="#">兑换</a><% } %></td></tr>
</table>
<% } %>
<h4>最新公告</h4>
<%= getList() %>
</body>
</html>
