<%@ Page Language="C#" AutoEventWireup="true" Inherits="numberfield" %>
<html>
<head><meta charset="utf-8" /><title>号码扩展字段</title></head>
<body>
<table border="1">
<tr><th>启用</th><th>字段</th><th>名称</th><th>操作</th></tr>
<%= ViewState["list"] %>
</table>
<p><%= PageStr %></p>
</body>
</html>
