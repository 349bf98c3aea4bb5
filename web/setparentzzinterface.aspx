<%@ Page Language="C#" AutoEventWireup="true" Inherits="setparentzzinterface" %>
<html>
<head><meta charset="utf-8" /><title>设置通道</title></head>
<body>
<form id="clientForm" method="post" action="setparentzzinterface.aspx" runat="server">
<input type="hidden" name="action" value="set" />
<input type="hidden" name="taskid" value="<%= HttpUtility.HtmlAttributeEncode(taskid) %>" />
<input type="hidden" name="cylaniastr" value="<%= HttpUtility.HtmlAttributeEncode(Request["cylaniastr"] ?? "") %>" />
通道：<%= getInterface() %>
<input type="submit" value="确定" />
</form>
</body>
</html>
