<%@ Page Language="C#" AutoEventWireup="true" Inherits="_mmsusercount" %>
<html>
<head><title>彩信客户统计</title></head>
<body>
<form method="post" action="mmsusercount.aspx">
开始时间：<input type="text" name="starttime" value="<%= HttpUtility.HtmlAttributeEncode(starttime) %>" />
结束时间：<input type="text" name="endtime" value="<%= HttpUtility.HtmlAttributeEncode(endtime) %>" />
账号：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
<input type="submit" value="查询" />
</form>
<table border="1">
<tr><th>账号</th><th>单位名称</th><th>任务数</th><th>提交数量</th><th>成功数量</th></tr>
<%= ViewState["countList"] %>
</table>
<form method="get" action="excel/usermmscountexcel.aspx">
<input type="hidden" name="action" value="excel" />
导出：开始日期<input type="text" name="starttime" /> 结束日期<input type="text" name="endtime" />
账号<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
<input type="submit" value="导出Excel" />
</form>
</body>
</html>
