<%@ Page Language="C#" AutoEventWireup="true" Inherits="setinterfacepriority" %>
<html>
<head><meta charset="utf-8" /><title>设置优先级</title></head>
<body>
<form id="clientForm" method="post" action="setinterfacepriority.aspx" runat="server">
<input type="hidden" name="action" value="set" />
<input type="hidden" name="interfaceid" value="<%= HttpUtility.HtmlAttributeEncode(interfaceid) %>" />
通道<%= HttpUtility.HtmlEncode(interfaceid) %>优先级：<input type="text" name="priority" />
<input type="submit" value="确定" />
</form>
</body>
</html>
