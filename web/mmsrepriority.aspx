<%@ Page Language="C#" AutoEventWireup="true" Inherits="mmsrepriority" %>
<html>
<head><meta charset="utf-8" /><title>彩信优先级设置</title>
<script type="text/javascript">
function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<form method="post" action="mmsrepriority.aspx?action=set">
<input type="hidden" name="taskid" value="<%: Request["taskid"] %>" />
优先级 <input name="priority" /> <input type="submit" value="设置" />
</form>
</body>
</html>
