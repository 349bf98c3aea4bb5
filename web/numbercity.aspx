<%@ Page Language="C#" AutoEventWireup="true" Inherits="numbercity" %>
<html>
<head><meta charset="utf-8" /><title>地区管理</title>
<script type="text/javascript">
function del(id) { if (confirm('确定删除？')) location.href = 'numbercity.aspx?action=del&id=' + id; }
</script>
</head>
<body>
<a href="numbercityadd.aspx">添加地区</a>
<table border="1">
<tr><th>名称</th><th>上级</th><th>操作</th></tr>
<%= ViewState["list"] %>
</table>
<p><%= PageStr %></p>
</body>
</html>
