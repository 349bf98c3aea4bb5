<%@ Page Language="C#" AutoEventWireup="true" Inherits="_mmsstatustaskshow" %>
<html>
<head><meta charset="utf-8" /><title>彩信任务状态</title>
</head>
<body>
<form method="get" action="mmsstatustaskshow.aspx">任务ID <input name="taskid" value="<%: Request["taskid"] %>" /> 用户ID <input name="userid" /> 号码 <input name="mobile" /> 公司 <input name="company" /> 账号 <input name="account" /> 状态 <input name="status" /> 任务名 <input name="taskname" /> 截止 <input name="endtime" /> <input type="submit" value="查询" /></form>
<table border="1">
<%= ViewState["taskList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
