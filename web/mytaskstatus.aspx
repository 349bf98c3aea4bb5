<%@ Page Language="C#" AutoEventWireup="true" Inherits="_mytaskstatus" %>
<html>
<head><title>我的任务状态</title></head>
<body>
<h3>我的任务状态</h3>
<form method="get" action="mytaskstatus.aspx">
<input type="hidden" name="taskid" value="<%= taskid %>" />
mobile <input name="mobile" value="<%= mobile %>" />
状态 <input name="status" value="<%= status %>" />
<input type="submit" value="查询" />
</form>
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
