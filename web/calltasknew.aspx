<%@ Page Language="C#" AutoEventWireup="true" Inherits="calltasknew" %>
<html>
<head><title>上行回复(新)</title></head>
<body>
<h3>上行回复(新)</h3>
<form method="get" action="calltasknew.aspx">
account <input name="account" value="<%= account %>" />
mobile <input name="mobile" value="<%= mobile %>" />
starttime <input name="starttime" value="<%= starttime %>" />
endtime <input name="endtime" value="<%= endtime %>" />
<input type="submit" value="查询" />
</form>
<script type="text/javascript">function insertintoblack(id){location.href='calltasknew.aspx?action=blacks&mobile='+id;}</script>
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
