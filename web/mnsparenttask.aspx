<%@ Page Language="C#" AutoEventWireup="true" Inherits="mnsparenttask" %>
<html>
<head><meta charset="utf-8" /><title>手机报任务</title>
</head>
<body>
<form method="get" action="mnsparenttask.aspx">任务ID <input name="taskid" /> 账号 <input name="account" /> 名称 <input name="taskName" /> 开始 <input name="starttime" /> 结束 <input name="endtime" /> <input type="submit" value="搜索" /></form>
<table border="1">
<%= ViewState["taskList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
