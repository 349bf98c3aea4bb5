<%@ Page Language="C#" AutoEventWireup="true" Inherits="_draftinfo" %>
<html>
<head><title>短信草稿</title></head>
<body>
<p><a href="draftadd.aspx">添加草稿</a></p>
<table border="1">
<tr><th>内容</th><th>操作</th></tr>
<%= ViewState["smsList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
