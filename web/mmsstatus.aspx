<%@ Page Language="C#" AutoEventWireup="true" Inherits="_mmsstatus" %>
<html>
<head><meta charset="utf-8" /><title>彩信状态</title>
</head>
<body>
<form method="get" action="mmsstatus.aspx">任务ID <input name="taskid" value="<%: Request["taskid"] %>" /> 号码 <input name="mobile" /> 状态 <input name="status" /> <input type="submit" value="查询" /></form>
<table border="1">
<%= ViewState["taskList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
