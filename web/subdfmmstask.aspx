<%@ Page Language="C#" AutoEventWireup="true" Inherits="_subdfmmstask" %>
<html>
<head><meta charset="utf-8" /><title>待发彩信子任务</title>
<script type="text/javascript">
function optuse(url){if(confirm('确定？'))location.href=url;}
function setpriority(title,id){document.getElementById('dlgframe').src='submmsrepriority.aspx?file=subdfmmstask.aspx&taskid='+id;}
function setinterface(title,id,inter){document.getElementById('dlgframe').src='setmmsinterface.aspx?file=subdfmmstask.aspx&taskid='+id;}
function locationframehref(url){location.href=url;}
</script>
</head>
<body>
<table border="1">
<%= ViewState["taskList"] %>
</table>
<p><%= pageStr %></p>
<iframe id="dlgframe" name="dlgframe" width="400" height="120" frameborder="0"></iframe>
</body>
</html>
