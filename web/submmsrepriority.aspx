<%@ Page Language="C#" AutoEventWireup="true" Inherits="submmsrepriority" %>
<html>
<head><meta charset="utf-8" /><title>子任务优先级设置</title>
<script type="text/javascript">
function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<form method="post" action="submmsrepriority.aspx?action=set">
<input type="hidden" name="taskid" value="<%: taskid %>" /><input type="hidden" name="file" value="<%: file %>" />
优先级 <input name="priority" /> <input type="submit" value="设置" />
</form>
</body>
</html>
