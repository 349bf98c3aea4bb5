<%@ Page Language="C#" AutoEventWireup="true" Inherits="_parentmmstask" %>
<html>
<head><meta charset="utf-8" /><title>彩信任务</title>
<script type="text/javascript">
function getmobiles(title,url){location.href=url;}
function showmmsinfos(name,id){location.href='mmstaskpreviews.aspx?mmsid='+id;}
function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<form method="get" action="parentmmstask.aspx">任务ID <input name="taskid" /> 账号 <input name="account" /> 名称 <input name="taskName" /> 开始 <input name="starttime" /> 结束 <input name="endtime" /> <input type="submit" value="搜索" /></form>
<table border="1">
<%= ViewState["taskList"] %>
</table>
<p><%= pageStr %></p>
<form method="get" action="previewmms.aspx">预览任务 <input name="taskid" /> <input type="submit" value="预览" /></form>
<form method="get" action="showmms.aspx">打开任务彩信 <input name="taskid" /> <input type="submit" value="打开" /></form>
</body>
</html>
