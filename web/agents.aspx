<%@ Page Language="C#" AutoEventWireup="true" Inherits="_agents" %>
<html>
<head><title>代理商管理</title>
<script type="text/javascript">
function delagents(url) { if (confirm('确定删除该代理商吗？')) location.href = url; }
</script>
</head>
<body>
<form method="get" action="agents.aspx">
代理商名称：<input type="text" name="realname" value="<%= HttpUtility.HtmlAttributeEncode(realname) %>" />
<input type="submit" value="查询" /> <% if (checkright(1010501)) { %><a href="agentsadd.aspx">添加代理商</a><% } %>
</form>
<table border="1">
<tr><th>ID</th><th>名称</th><th>手机</th><th>地址</th><th>公司</th><th>操作</th></tr>
<%= ViewState["userList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
