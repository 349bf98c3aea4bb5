<%@ Page Language="C#" AutoEventWireup="true" Inherits="_jstatustask" %>
<html>
<head><title>短信状态(简)</title></head>
<body>
<h3>短信状态(简)</h3>
<form method="get" action="jstatustask.aspx">
taskid <input name="taskid" value="<%= taskid %>" />
mobile <input name="mobile" value="<%= mobile %>" />
content <input name="content" value="<%= content %>" />
状态 <input name="status" value="<%= status %>" />
year <input name="year" value="<%= year %>" />
month <input name="month" value="<%= month %>" />
starttime <input name="starttime" value="<%= starttime %>" />
endtime <input name="endtime" value="<%= endtime %>" />
<input type="submit" value="查询" />
</form>
<script type="text/javascript">function excel(){location.href='jstatustask.aspx?action=excel';}</script>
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
