<%@ Page Language="C#" AutoEventWireup="true" Inherits="numberfieldedit" %>
<html>
<head><meta charset="utf-8" /><title>修改扩展字段</title></head>
<body>
<form method="post" action="numberfieldedit.aspx">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="id" value="<%= CurrentFieldMapping.Id %>" />
字段：<%= HttpUtility.HtmlEncode(CurrentFieldMapping.Name) %><br/>
名称：<input type="text" name="CNName" value="<%= HttpUtility.HtmlAttributeEncode(CurrentFieldMapping.CNName) %>" /><br/>
启用：<input type="checkbox" name="IsEnable" value="1" <%= CurrentFieldMapping.IsEnable ? "checked='checked'" : "" %> /><br/>
<input type="submit" value=" 确定 " /> <a href="numberfield.aspx">返回</a>
</form>
</body>
</html>
