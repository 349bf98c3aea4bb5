<%@ Page Language="C#" AutoEventWireup="true" Inherits="_webstatus" %>
<html>
<head><title>短信状态</title></head>
<body>
<h3>短信状态</h3>
<form method="get" action="status.aspx">
<input type="hidden" name="taskid" value="<%= taskid %>" />
mobile <input name="mobile" value="<%= mobile %>" />
状态 <select name="action"><option value="">全部</option><option value="s">成功</option><option value="e">失败</option><option value="n">未知</option></select>
<input type="submit" value="查询" />
</form>
<table border="1">
<%= ViewState["taskList"] %>
</table>
<div><%= pageStr %></div>
</body>
</html>
