<%@ Page Language="C#" AutoEventWireup="true" Inherits="_newspreview" %>
<html>
<head><meta charset="utf-8" /><title>公告用户</title></head>
<body>
<% if (news != null) { %><h4><%= HttpUtility.HtmlEncode(news.title) %></h4><% } %>
<table border="1">
<tr><th>姓名</th><th>公司</th></tr>
<%= ViewState["userList"] %>
</table>
<p><%= pageStr %></p>
<a href="news.aspx">返回</a>
</body>
</html>
