<%@ Page Language="C#" AutoEventWireup="true" Inherits="mmssetparentinterface" %>
<html>
<head><meta charset="utf-8" /><title>设置彩信任务通道</title>
<script type="text/javascript">
function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<form method="post" action="mmssetparentinterface.aspx?action=set">
<input type="hidden" name="taskid" value="<%: Request["taskid"] %>" />
通道 <%= getInterface() %> <input type="submit" value="设置" />
</form>
</body>
</html>
