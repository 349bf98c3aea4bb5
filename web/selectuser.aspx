<%@ Page Language="C#" AutoEventWireup="true" Inherits="_selectuser" %>
<html>
<head><title>选择客户</title></head>
<body>
<form method="get" action="selectuser.aspx">
<table border="1">
<tr><th>联系人</th><th>客户名称</th></tr>
<%= ViewState["userList"] %>
</table>
</form>
<p><%= pageStr %></p>
</body>
</html>
