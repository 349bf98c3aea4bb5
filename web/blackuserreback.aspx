<%@ Page Language="C#" AutoEventWireup="true" Inherits="blackuserreback" %>
<html>
<head><meta charset="utf-8" /><title>白名单找回</title></head>
<body>
<form method="post" action="blackuserreback.aspx?action=rebacks">
起始时间：<input type="text" name="starttime" value="<%= starttime %>" />
结束时间：<input type="text" name="endtime" value="<%= endtime %>" />
任务号码数不超过：<input type="text" name="tasknum" value="<%= tasknum %>" size="6" />
<input type="submit" value="找回白名单" />
</form>
</body>
</html>
