<%@ Page Language="C#" AutoEventWireup="true" Inherits="LogPage" %>
<html>
<head><title>操作日志</title></head>
<body>
<form method="get" action="log.aspx">
开始日期：<input type="text" name="starttime" value="<%= HttpUtility.HtmlAttributeEncode(starttime ?? "") %>" />
结束日期：<input type="text" name="endtime" value="<%= HttpUtility.HtmlAttributeEncode(endtime ?? "") %>" />
姓名：<input type="text" name="realname" value="<%= HttpUtility.HtmlAttributeEncode(realname ?? "") %>" />
账号：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(account ?? "") %>" />
内容：<input type="text" name="content" value="<%= HttpUtility.HtmlAttributeEncode(content ?? "") %>" />
<input type="submit" value="查询" />
</form>
<table border="1">
<tr><th>内容</th><th>账号</th><th>IP</th><th>时间</th></tr>
<%= ViewState["logList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
