<%@ Page Language="C#" AutoEventWireup="true" Inherits="showmms" %>
<html>
<head><meta charset="utf-8" /><title>彩信</title>
</head>
<body>
<form method="get" action="showmms.aspx">任务ID <input name="taskid" value="<%: Request["taskid"] %>" /> <input type="submit" value="打开" /></form>
</body>
</html>
