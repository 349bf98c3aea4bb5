<%@ Page Language="C#" AutoEventWireup="true" Inherits="mnsparentdftask" %>
<html>
<head><meta charset="utf-8" /><title>待发手机报任务</title>
</head>
<body>
<form method="get" action="mnsparentdftask.aspx">用户ID <input name="userid" /> 账号 <input name="account" /> <input type="submit" value="搜索" /></form>
<%= ViewState["userList"] %>
<table border="1">
<%= ViewState["taskList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
