<%@ Page Language="C#" AutoEventWireup="true" Inherits="_statustaskcount" %>
<html>
<head><title>短信任务统计</title></head>
<body>
<form method="post" action="statustaskcount.aspx">
任务编号：<input type="text" name="taskid" value="<%= HttpUtility.HtmlAttributeEncode(TaskID) %>" />
客户ID：<input type="text" name="userid" value="<%= HttpUtility.HtmlAttributeEncode(Request["userid"] ?? "") %>" />
单位名称：<input type="text" name="company" value="<%= HttpUtility.HtmlAttributeEncode(company) %>" />
开始时间：<input type="text" name="starttime" value="<%= HttpUtility.HtmlAttributeEncode(starttime) %>" />
结束时间：<input type="text" name="endtime" value="<%= HttpUtility.HtmlAttributeEncode(endtime) %>" />
<input type="submit" value="查询" />
<a href="excel/statuscountexcel.aspx?action=excel&amp;taskid=<%= HttpUtility.UrlEncode(TaskID) %>&amp;userid=<%= HttpUtility.UrlEncode(Request["userid"] ?? "") %>&amp;company=<%= HttpUtility.UrlEncode(company) %>&amp;starttime=<%= HttpUtility.UrlEncode(starttime) %>&amp;endtime=<%= HttpUtility.UrlEncode(endtime) %>&amp;page=<%= PageIndex %>">导出Excel</a>
</form>
<table border="1">
<tr><th>任务编号</th><th>总量</th><th>成功数量</th><th>未知数量</th><th>失败数量</th><th>发送时间</th></tr>
<%= ViewState["taskList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
