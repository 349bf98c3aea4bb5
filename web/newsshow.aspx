<%@ Page Language="C#" AutoEventWireup="true" Inherits="_newsshow" %>
<html>
<head><meta charset="utf-8" /><title>查看公告</title></head>
<body>
<% if (news != null) { %>
<h4><%= HttpUtility.HtmlEncode(news.title) %></h4>
<p><%= news.createtime %></p>
<p><%= HttpUtility.HtmlEncode(news.content) %></p>
<p><a href="show.aspx?newid=<%= news.newid %>" target="_blank">单独显示</a></p>
<form method="post" action="newsshow.aspx">
<input type="hidden" name="action" value="edit" />
<input type="hidden" name="newid" value="<%= news.newid %>" />
标题：<input type="text" name="title" size="50" value="<%= HttpUtility.HtmlAttributeEncode(news.title) %>" /><br/>
内容：<br/><textarea name="content" rows="8" cols="60"><%= HttpUtility.HtmlEncode(news.content) %></textarea><br/>
<input type="submit" value=" 修改 " />
</form>
<% } %>
<a href="news.aspx">返回</a>
</body>
</html>
