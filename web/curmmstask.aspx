<%@ Page Language="C#" AutoEventWireup="true" Inherits="_curmmstask" %>
<html>
<head><meta charset="utf-8" /><title>彩信子任务</title>
<script type="text/javascript">
function setinterface(title,id,inter){location.href='setmmsinterface.aspx?file=curmmstask.aspx&taskid='+id;}
</script>
</head>
<body>
<table border="1">
<%= ViewState["taskList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
