<%@ Page Language="C#" AutoEventWireup="true" Inherits="_parenttaskmmsmonth" %>
<html>
<head><title>彩信月统计</title></head>
<body>
<form method="post" action="parenttaskmmsmonth.aspx">
开始：<select name="startyear"><%= ViewState["getstartYear"] %></select><select name="startmonth"><%= ViewState["getstartMonth"] %></select>
结束：<select name="endyear"><%= ViewState["getendYear"] %></select><select name="endmonth"><%= ViewState["getendMonth"] %></select>
通道：<select name="interfaceid"><%= ViewState["getinterface"] %></select><br/>
账号：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(account ?? "") %>" />
单位名称：<input type="text" name="company" value="<%= HttpUtility.HtmlAttributeEncode(company ?? "") %>" />
账号类型：<input type="text" name="accountType" value="<%= HttpUtility.HtmlAttributeEncode(accountType ?? "") %>" />
<input type="submit" value="查询" />
<a href="excel/taskstatexcel.aspx?action=downmmsmonth&amp;startyear=<%= startyear %>&amp;startmonth=<%= startmonth %>&amp;endyear=<%= endyear %>&amp;endmonth=<%= endmonth %>&amp;interfaceid=<%= HttpUtility.UrlEncode(interfaceid ?? "") %>&amp;account=<%= HttpUtility.UrlEncode(account ?? "") %>&amp;company=<%= HttpUtility.UrlEncode(company ?? "") %>&amp;accountType=<%= HttpUtility.UrlEncode(accountType ?? "") %>">导出Excel</a>
</form>
<table border="1">
<tr><th>月份</th><th>账号</th><th>单位名称</th><th>提交总数</th><th>发送总数</th><th>未知</th><th>成功</th><th>提交失败</th><th>发送失败</th><% if (checkright(231)) { %><th>扣费条数</th><% } %></tr>
<%= ViewState["countList"] %>
</table>
</body>
</html>
