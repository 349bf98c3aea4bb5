<%@ Page Language="C#" AutoEventWireup="true" Inherits="currepriority" %>
<html>
<head><title>设置子任务优先级</title></head>
<body>
<h3>设置子任务优先级</h3>
<form method="post" action="currepriority.aspx"><input type="hidden" name="action" value="set" /><input type="hidden" name="taskid" value="<%= taskid %>" />优先级 <input name="priority" /> <input type="submit" value="确定" /></form>
</body>
</html>
