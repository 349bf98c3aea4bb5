<%@ Page Language="C#" AutoEventWireup="true" Inherits="_vmssetparentinterface" %>
<html>
<head><title>设置语音任务通道</title></head>
<body>
<form method="post" action="vmssetparentinterface.aspx"><input type="hidden" name="action" value="set" /><input type="hidden" name="taskid" value="<%= HttpUtility.HtmlAttributeEncode(taskid) %>" />通道 <%= getInterface() %> <input type="submit" value="确定" /></form>
</body>
</html>
