<%@ Page Language="C#" AutoEventWireup="true" Inherits="_parentzztask" %>
<html>
<head><title>正在发送的任务</title></head>
<body>
<h3>正在发送的任务</h3>
<form method="get" action="parentzztask.aspx">
account <input name="account" value="<%= account %>" />
taskidcheck <input name="taskidcheck" value="<%= taskidcheck %>" />
scontent <input name="scontent" value="<%= scontent %>" />
smobile <input name="smobile" value="<%= smobile %>" />
starttime <input name="starttime" value="<%= starttime %>" />
endtime <input name="endtime" value="<%= endtime %>" />
<input type="submit" value="查询" />
</form>
<input type="button" value="完成任务" onclick="opt('parentzztask.aspx?action=finish&ids=',2)" /> <input type="button" value="终止任务" onclick="opt('parentzztask.aspx?action=stop&ids=',2)" />
<table border="1">
<%= ViewState["taskList"] %>
</table>
<div><%= pageStr %></div>
<script type="text/javascript">
function ids(){var s=[],c=document.getElementsByName('checkbox');for(var i=0;i<c.length;i++)if(c[i].checked)s.push(c[i].value.split('|')[0]);return s.join(',');}
function opt(url,n){var v=ids();if(v==''){alert('请选择任务');return;}location.href=url+v;}
function getmobiles(title,url){location.href=url;}
function copyText(t){window.prompt('复制',t);}
</script>
</body>
</html>
