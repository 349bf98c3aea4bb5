<%@ Page Language="C#" AutoEventWireup="true" Inherits="_managerUsercount" %>
<html>
<head><title>地市开户统计</title></head>
<body>
<form method="post" action="managerUsercount.aspx">
开始日期：<input type="text" name="starttime" value="<%= HttpUtility.HtmlAttributeEncode(starttime) %>" />
结束日期：<input type="text" name="endtime" value="<%= HttpUtility.HtmlAttributeEncode(endtime) %>" />
地市账号：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
<input type="submit" value="查询" />
</form>
<table border="1">
<tr><th>地市</th><th>新开客户</th><th>新开数</th><th>未充值客户</th><th>未充值数</th></tr>
<%= ViewState["countList"] %>
</table>
</body>
</html>
