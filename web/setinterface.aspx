<%@ Page Language="C#" AutoEventWireup="true" Inherits="setinterface" %>
<html>
<head><meta charset="utf-8" /><title>设置通道</title></head>
<body>
<form method="post" action="setinterface.aspx">
<input type="hidden" name="action" value="set" />
<input type="hidden" name="taskid" value="<%= HttpUtility.HtmlAttributeEncode(taskid) %>" />
<input type="hidden" name="parenttaskid" value="<%= HttpUtility.HtmlAttributeEncode(parenttaskid) %>" />
<input type="hidden" name="maiyuanstr" value="<%= HttpUtility.HtmlAttributeEncode(Request["maiyuanstr"]) %>" />
通道：<%= getInterface() %>
<input type="submit" value="确定" />
</form>
</body>
</html>
