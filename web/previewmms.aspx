<%@ Page Language="C#" AutoEventWireup="true" Inherits="_previewmms" %>
<html>
<head><meta charset="utf-8" /><title>彩信预览</title>
</head>
<body>
<form method="get" action="previewmms.aspx">任务ID <input name="taskid" value="<%: Request["taskid"] %>" /> <input type="submit" value="预览" /></form>
<%= getList("") %>
</body>
</html>
