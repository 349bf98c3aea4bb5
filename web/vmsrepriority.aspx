<%@ Page Language="C#" AutoEventWireup="true" Inherits="_vmsrepriority" %>
<html>
<head><title>设置语音任务优先级</title></head>
<body>
<form method="post" action="vmsrepriority.aspx"><input type="hidden" name="action" value="set" /><input type="hidden" name="taskid" value="<%= HttpUtility.HtmlAttributeEncode(taskid) %>" />优先级 <input name="priority" /> <input type="submit" value="确定" /></form>
</body>
</html>
