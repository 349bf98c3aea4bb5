<%@ Page Language="C#" AutoEventWireup="true" Inherits="mnsparentzztask" %>
<html>
<head><meta charset="utf-8" /><title>正在发送的手机报任务</title>
<script type="text/javascript">
function act(url){var id=document.getElementById('taskid').value;if(id==''){alert('请输入任务ID');return;}location.href=url+'&taskid='+encodeURIComponent(id);}
</script>
</head>
<body>
<form method="get" action="mnsparentzztask.aspx">账号 <input name="account" /> <input type="submit" value="搜索" /></form>
<p>任务ID <input id="taskid" size="8" /> <input type="button" value="终止" onclick="act('mnsparentzztask.aspx?action=stop')" /> <input type="button" value="完成" onclick="act('mnsparentzztask.aspx?action=finish')" /> <input type="button" value="暂停" onclick="act('mnsparentzztask.aspx?action=pause')" /></p>
<table border="1">
<%= ViewState["taskList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
