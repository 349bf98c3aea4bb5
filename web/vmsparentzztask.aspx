<%@ Page Language="C#" AutoEventWireup="true" Inherits="_vmsparentzztask" %>
<html>
<head><title>正在发送的语音任务</title></head>
<body>
<h3>正在发送的语音任务</h3>
<form method="get" action="vmsparentzztask.aspx">
account <input name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
userid <input name="userid" value="<%= HttpUtility.HtmlAttributeEncode(Request["userid"]) %>" />
<input type="submit" value="查询" />
</form>
<input type="button" value="完成任务" onclick="opt('finish')" /> <input type="button" value="终止任务" onclick="opt('stop')" />
<table border="1">
<tr><th>任务ID</th><th>账号</th><th>优先级</th><th>号码数</th><th>提交时间</th><th>发送时间</th><th>任务名称</th><th>操作</th></tr>
<%= ViewState["taskList"] %>
<div><%= pageStr %></div>
<script type="text/javascript">
function ids(){var s=[],c=document.getElementsByName('checkbox');for(var i=0;i<c.length;i++)if(c[i].checked)s.push(c[i].value);if(s.length==0)alert('请选择任务');return s.join(',');}
function opt(action){var v=ids();if(v!='')location.href='vmsparentzztask.aspx?action='+action+'&taskid='+v;}
function getmobiles(title,url){location.href=url;}
</script>
</body>
</html>
