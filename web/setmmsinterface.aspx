<%@ Page Language="C#" AutoEventWireup="true" Inherits="setmmsinterface" %>
<html>
<head><meta charset="utf-8" /><title>设置子任务通道</title>
<script type="text/javascript">
function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<form method="post" action="setmmsinterface.aspx?action=set">
<input type="hidden" name="taskid" value="<%: taskid %>" /><input type="hidden" name="file" value="<%: file %>" />
通道 <%= getInterface() %> <input type="submit" value="设置" />
</form>
</body>
</html>
