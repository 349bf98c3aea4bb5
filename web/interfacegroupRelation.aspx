<%@ Page Language="C#" AutoEventWireup="true" Inherits="_interfacegroupRelation" %>
<html>
<head><meta charset="utf-8" /><title>配置通道</title></head>
<body>
<form method="post" action="interfacegroupRelation.aspx">
<input type="hidden" name="action" value="edit" />
<input type="hidden" name="IsMms" value="<%= IsMms %>" />
<input type="hidden" name="interfaceGroupId" value="<%= interfaceGroupId %>" />
<input type="hidden" name="cylaniastr" value="<%= HttpUtility.HtmlAttributeEncode(Request["cylaniastr"] ?? "") %>" />
<table>
<tr><td>全网：</td><td><%= getInterface(1, IsMms) %></td></tr>
<tr><td>电信灵通：</td><td><%= getInterface(5, IsMms) %></td></tr>
<tr><td>电信CDMA：</td><td><%= getInterface(4, IsMms) %></td></tr>
<tr><td>移动：</td><td><%= getInterface(2, IsMms) %></td></tr>
<tr><td>联通：</td><td><%= getInterface(3, IsMms) %></td></tr>
</table>
<input type="submit" value="保存" /> <a href="interfacegroupRelationshow.aspx?IsMms=<%= IsMms %>&interfaceGroupId=<%= interfaceGroupId %>">查看已配置通道</a>
</form>
</body>
</html>
