<%@ Page Language="C#" AutoEventWireup="true" Inherits="_subrepriority" %>
<html>
<head><title>设置子任务优先级</title></head>
<body>
<h3>设置子任务优先级</h3>
<form method="post" action="subrepriority.aspx"><input type="hidden" name="action" value="set" /><input type="hidden" name="taskid" value="<%= taskid %>" /><input type="hidden" name="parenttaskid" value="<%= parenttaskid %>" /><input type="hidden" name="file" value="<%= file %>" /><input type="hidden" name="maiyuanstr" value="<%= Request["maiyuanstr"] %>" />优先级 <input name="priority" /> <input type="submit" value="确定" /></form>
</body>
</html>
