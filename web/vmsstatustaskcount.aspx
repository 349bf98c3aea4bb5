<%@ Page Language="C#" AutoEventWireup="true" Inherits="_vmsstatustaskcount" %>
<html>
<head><title>语音任务统计</title></head>
<body>
<form method="post" action="vmsstatustaskcount.aspx">
任务编号：<input type="text" name="taskid" value="<%= HttpUtility.HtmlAttributeEncode(TaskID) %>" />
客户ID：<input type="text" name="userid" value="<%= HttpUtility.HtmlAttributeEncode(Request["userid"] ?? "") %>" />
状态：<input type="text" name="status" value="<%= HttpUtility.HtmlAttributeEncode(status) %>" />
账号：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
单位名称：<input type="text" name="company" value="<%= HttpUtility.HtmlAttributeEncode(company) %>" />
开始日期：<input type="text" name="starttime" value="<%= HttpUtility.HtmlAttributeEncode(starttime) %>" />
结束日期：<input type="text" name="endtime" value="<%= HttpUtility.HtmlAttributeEncode(endtime) %>" />
<input type="submit" value="查询" />
</form>
<table border="1">
<tr><th>任务编号</th><th>账号</th><th>单位名称</th><th>总量</th><th>成功</th><th>未知</th><th>发送失败</th><th>接收失败</th><th>创建时间</th></tr>
<%= ViewState["taskList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
