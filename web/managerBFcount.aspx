<%@ Page Language="C#" AutoEventWireup="true" Inherits="_managerBFcount" %>
<html>
<head><title>账户统计</title></head>
<body>
<form method="post" action="managerBFcount.aspx">
开始日期：<input type="text" name="starttime" value="<%= HttpUtility.HtmlAttributeEncode(starttime) %>" />
结束日期：<input type="text" name="endtime" value="<%= HttpUtility.HtmlAttributeEncode(endtime) %>" />
账号：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
单位名称：<input type="text" name="company" value="<%= HttpUtility.HtmlAttributeEncode(company) %>" />
<input type="submit" value="查询" />
<% if (checkright(281)) { %><a href="excel/managercountexcel.aspx?action=excel&amp;starttime=<%= HttpUtility.UrlEncode(starttime) %>&amp;endtime=<%= HttpUtility.UrlEncode(endtime) %>&amp;account=<%= HttpUtility.UrlEncode(account) %>&amp;company=<%= HttpUtility.UrlEncode(company) %>">导出Excel</a><% } %>
</form>
<table border="1">
<tr><th>账号</th><th>单位名称</th><th>通道</th><th>提交总数</th><th>发送总数</th><th>未知</th><th>成功</th><th>提交失败</th><th>发送失败</th><% if (checkright(231)) { %><th>扣费条数</th><% } %></tr>
<%= ViewState["countList"] %>
</table>
</body>
</html>
