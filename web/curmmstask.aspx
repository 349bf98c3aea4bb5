<%@ Page Language="C#" AutoEventWireup="true" Inherits="_curmmstask" %>
<html>
<head><meta charset="utf-8" /><title>彩信子任务</title>
<script type="text/javascript">
function setinterface(title,id,inter){document.getElementById('dlgframe').src='setmmsinterface.aspx?file=curmmstask.aspx&taskid='+id;}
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
