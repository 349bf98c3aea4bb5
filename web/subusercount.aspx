<%@ Page Language="C#" AutoEventWireup="true" Inherits="_subusercount" %>
<html>
<head><title>下级客户统计</title></head>
<body>
<form method="post" action="subusercount.aspx">
开始日期：<input type="text" name="starttime" value="<%= HttpUtility.HtmlAttributeEncode(starttime ?? "") %>" />
结束日期：<input type="text" name="endtime" value="<%= HttpUtility.HtmlAttributeEncode(endtime ?? "") %>" />
<input type="submit" value="查询" />
<a href="excel/usercountexcel.aspx?action=excel&amp;starttime=<%= HttpUtility.UrlEncode(starttime ?? "") %>&amp;endtime=<%= HttpUtility.UrlEncode(endtime ?? "") %>">导出Excel</a>
</form>
<table border="1">
<tr><th>单位名称</th><th>任务数</th><th>提交数量</th><th>成功数量</th><% if (u != null && u.isstatus == 1) { %><th>状态成功数</th><% } %></tr>
<%= ViewState["countList"] %>
</table>
</body>
</html>
