<%@ Page Language="C#" AutoEventWireup="true" Inherits="_show" %>
<html>
<head><meta charset="utf-8" /><title>公告</title></head>
<body>
<% if (news != null) { %>
<h4><%= HttpUtility.HtmlEncode(news.title) %></h4>
<p><%= news.createtime %></p>
<p><%= HttpUtility.HtmlEncode(news.content) %></p>
<% } %>
</body>
</html>
