<%@ Page Language="C#" AutoEventWireup="true" Inherits="_subdfmmstask" %>
<html>
<head><meta charset="utf-8" /><title>待发彩信子任务</title>
<script type="text/javascript">
function optuse(url){if(confirm('确定？'))location.href=url;}
function setpriority(title,id){location.href='submmsrepriority.aspx?file=subdfmmstask.aspx&taskid='+id;}
function setinterface(title,id,inter){location.href='setmmsinterface.aspx?file=subdfmmstask.aspx&taskid='+id;}
</script>
</head>
<body>
<table border="1">
<%= ViewState["taskList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
