<%@ Page Language="C#" AutoEventWireup="true" Inherits="setpriority" %>
<html>
<head><title>设置优先级</title></head>
<body>
<form method="post" action="setpriority.aspx?action=set">
<input type="hidden" name="userid" value="<%= HttpUtility.HtmlAttributeEncode(userid) %>" />
客户 <%= HttpUtility.HtmlEncode(userid) %> 的优先级：<input type="text" name="priority" />
<input type="submit" value=" 确定 " />
</form>
</body>
</html>
