<%@ Page Language="C#" AutoEventWireup="true" Inherits="_common" %>
<html>
<head><title>常用短信</title></head>
<body>
<p><a href="add.aspx">添加常用短信</a></p>
<table border="1">
<tr><th>类型</th><th>子类型</th><th>内容</th><th>使用人</th><th>操作</th></tr>
<%= ViewState["smsList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
