<%@ Page Language="C#" AutoEventWireup="true" Inherits="mnsparentzztask" %>
<html>
<head><meta charset="utf-8" /><title>正在发送的手机报任务</title>
<script type="text/javascript">
function checked(){var a=[],c=document.getElementsByName('checkbox');for(var i=0;i<c.length;i++)if(c[i].checked)a.push(c[i].value);return a.join(',');}
function act(url){var ids=checked();if(ids==''){alert('请选择任务');return;}location.href=url+'&taskid='+ids;}
</script>
</head>
<body>
<form method="get" action="mnsparentzztask.aspx">账号 <input name="account" /> <input type="submit" value="搜索" /></form>
<p><input type="button" value="终止" onclick="act('mnsparentzztask.aspx?action=stop')" /> <input type="button" value="完成" onclick="act('mnsparentzztask.aspx?action=finish')" /> <input type="button" value="暂停" onclick="act('mnsparentzztask.aspx?action=pause')" /></p>
<table border="1">
<%= ViewState["taskList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
