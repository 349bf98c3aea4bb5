<%@ Page Language="C#" AutoEventWireup="true" Inherits="_vmsstatustask" %>
<html>
<head><title>语音状态查询</title></head>
<body>
<h3>语音状态查询</h3>
<form method="get" action="vmsstatustask.aspx">
taskid <input name="taskid" value="<%= HttpUtility.HtmlAttributeEncode(taskid) %>" />
taskname <input name="taskname" value="<%= HttpUtility.HtmlAttributeEncode(taskname) %>" />
mobile <input name="mobile" value="<%= HttpUtility.HtmlAttributeEncode(mobile) %>" />
account <input name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
company <input name="company" value="<%= HttpUtility.HtmlAttributeEncode(company) %>" />
userid <input name="userid" value="<%= HttpUtility.HtmlAttributeEncode(userid) %>" />
status <select name="status"><option value="">全部</option><option value="0">未知</option><option value="10">发送成功</option><option value="20">发送失败</option><option value="2">下发失败</option></select>
starttime <input name="starttime" value="<%= HttpUtility.HtmlAttributeEncode(starttime) %>" />
endtime <input name="endtime" value="<%= HttpUtility.HtmlAttributeEncode(endtime) %>" />
<input type="submit" value="查询" />
</form>
<table border="1">
<tr><th>任务ID</th><th>账号</th><th>姓名</th><th>号码</th><th>通道</th><th>状态</th><th>提交时间</th><th>提交错误码</th><th>报告时间</th><th>报告错误码</th><th>任务名称</th><th>主叫号码</th><th>开始时间</th><th>结束时间</th><th>通话时长</th><th>计费时长</th></tr>
<%= ViewState["taskList"] %>
</table>
<div><%= pageStr %></div>
</body>
</html>
