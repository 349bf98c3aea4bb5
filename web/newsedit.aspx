<%@ Page Language="C#" AutoEventWireup="true" Inherits="_newsedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑公告</title></head>
<body>
<% if (news != null) { %>
<form method="post" action="newsedit.aspx">
<input type="hidden" name="action" value="edit" />
<input type="hidden" name="newid" value="<%= news.newid %>" />
标题：<input type="text" name="title" size="50" value="<%= HttpUtility.HtmlAttributeEncode(news.title) %>" /><br/>
内容：<br/><textarea name="content" rows="8" cols="60"><%= HttpUtility.HtmlEncode(news.content) %></textarea><br/>
<input type="submit" value=" 确定 " /> <a href="news.aspx">返回</a>
</form>
<% } %>
</body>
</html>
