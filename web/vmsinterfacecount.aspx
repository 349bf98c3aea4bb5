<%@ Page Language="C#" AutoEventWireup="true" Inherits="_vmsinterfacecount" %>
<html>
<head><title>语音通道统计</title></head>
<body>
<form method="post" action="vmsinterfacecount.aspx">
开始日期：<input type="text" name="starttime" value="<%= HttpUtility.HtmlAttributeEncode(starttime) %>" />
结束日期：<input type="text" name="endtime" value="<%= HttpUtility.HtmlAttributeEncode(endtime) %>" />
<input type="submit" value="查询" />
</form>
<table border="1">
<tr><th>通道</th><th>提交数量</th><th>成功数量</th></tr>
<%= ViewState["countList"] %>
</table>
</body>
</html>
