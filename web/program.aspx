<%@ Page Language="C#" AutoEventWireup="true" Inherits="_program" %>
<html>
<head><meta charset="utf-8" /><title>套餐管理</title></head>
<body>
<p><a href="programadd.aspx">添加套餐</a></p>
<table border="1">
<tr><th>套餐</th><th>类型</th><th>点数</th><th>金额</th><th>描述</th><th>操作</th></tr>
<%= ViewState["smsList"] %>
</table>
</body>
</html>
