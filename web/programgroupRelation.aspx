<%@ Page Language="C#" AutoEventWireup="true" Inherits="_programgroupRelation" %>
<html>
<head><meta charset="utf-8" /><title>配置套餐</title></head>
<body>
<form method="post" action="programgroupRelation.aspx">
<input type="hidden" name="action" value="edit" />
<input type="hidden" name="packageGroupId" value="<%= packageGroupId %>" />
<input type="hidden" name="cylaniastr" value="<%= HttpUtility.HtmlAttributeEncode(Request["cylaniastr"] ?? "") %>" />
<table>
<tr><td>短信：</td><td><%= getPackage(0) %></td></tr>
<tr><td>彩信：</td><td><%= getPackage(1) %></td></tr>
<tr><td>语音：</td><td><%= getPackage(2) %></td></tr>
</table>
<input type="submit" value="保存" />
</form>
</body>
</html>
