<%@ Page Language="C#" AutoEventWireup="true" Inherits="_taskstatusuploadesmms" %>
<html>
<head><meta charset="utf-8" /><title>按号码设置彩信状态</title>
<script type="text/javascript">
function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<form method="post" action="taskstatusuploadesmms.aspx?action=repeatees">
<input type="hidden" name="taskid" value="<%: taskid %>" />
<p>成功号码 <textarea name="status10"></textarea></p>
<p>失败号码 <textarea name="status20"></textarea></p>
<p>提交失败号码 <textarea name="status2"></textarea></p>
<p>未知号码 <textarea name="status0"></textarea></p>
<p>通道 <%= getInterface() %> <input type="submit" value="设置" /></p>
</form>
</body>
</html>
