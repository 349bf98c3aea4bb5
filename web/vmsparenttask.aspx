<%@ Page Language="C#" AutoEventWireup="true" Inherits="_vmsparenttask" %>
<html>
<head><title>已完成的语音任务</title></head>
<body>
<h3>已完成的语音任务</h3>
<form method="get" action="vmsparenttask.aspx">
account <input name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
userid <input name="userid" value="<%= HttpUtility.HtmlAttributeEncode(Request["userid"]) %>" />
taskid <input name="taskid" value="<%= HttpUtility.HtmlAttributeEncode(TaskID) %>" />
taskName <input name="taskName" value="<%= HttpUtility.HtmlAttributeEncode(taskName) %>" />
starttime <input name="starttime" value="<%= HttpUtility.HtmlAttributeEncode(starttime) %>" />
endtime <input name="endtime" value="<%= HttpUtility.HtmlAttributeEncode(endtime) %>" />
<input type="submit" value="查询" />
</form>
<table border="1">
<tr><th>任务ID</th><th>账号</th><th>状态</th><th>号码数</th><th>错误号码</th><% if (checkright(1031)) { %><th>扣除</th><% } %><th>语音</th><th>操作</th></tr>
<%= ViewState["taskList"] %>
</table>
<div><%= pageStr %></div>
<script type="text/javascript">
function getmobiles(title,url){location.href=url;}
</script>
</body>
</html>
