<%@ Page Language="C#" AutoEventWireup="true" Inherits="_parentshtask" %>
<html>
<head><title>任务审核</title></head>
<body>
<h3>任务审核</h3>
<form method="get" action="parentshtask.aspx">
发送状态 <select name="issend"><option value="">全部</option><option value="0"<%= issend=="0"?" selected":"" %>>正在分包</option><option value="6"<%= issend=="6"?" selected":"" %>>分包完成，待发送</option><option value="7"<%= issend=="7"?" selected":"" %>>分包异常，待处理</option><option value="8"<%= issend=="8"?" selected":"" %>>分包完成，包含未分配通道</option></select>
starttime <input name="starttime" value="<%= starttime %>" />
endtime <input name="endtime" value="<%= endtime %>" />
taskidcheck <input name="taskidcheck" value="<%= taskidcheck %>" />
company <input name="company" value="<%= company %>" />
account <input name="account" value="<%= account %>" />
scontent <input name="scontent" value="<%= scontent %>" />
条数小于等于 <input name="minNum" value="<%= minNum %>" />
条数大于等于 <input name="maxNum" value="<%= maxNum %>" />
<input type="submit" value="查询" />
</form>
<% if (checkright(212)) { %><input type="button" value="完成任务" onclick="opt('parentshtask.aspx?action=finish&ids=',2)" /><% } %>
<% if (checkright(216)) { %><input type="button" value="修改内容" onclick="setupdate()" /><% } %>
<% if (checkright(217)) { %><input type="button" value="重新分包" onclick="opt('parentshtask.aspx?action=sort&ids=',2)" /> <input type="button" value="全部重新分包" onclick="location.href='parentshtask.aspx?action=sortAll'" /><% } %>
<% if (checkright(213)) { %><input type="button" value="终止任务" onclick="opt('parentshtask.aspx?action=stop&ids=',2)" /> <a href="setstopall.aspx?<%= param %>">全部终止任务</a><% } %>
<% if (checkright(211)) { %><input type="button" value="设置为待鉴定" onclick="opt('parentshtask.aspx?action=nosend&ids=',1)" /> <input type="button" value="审核通过" onclick="opt('parentshtask.aspx?action=send&ids=',1)" /> <a href="parentshtask.aspx?action=sendalls&<%= HttpUtility.HtmlAttributeEncode(param.Replace("rw10", "=").Replace("lornenix", "&").Replace("cylaniastr=", "")) %>">全部审核通过</a><% } %>
<form method="get" action="subdftask.aspx">子任务：母任务ID <input name="parenttaskid" /> <input type="submit" value="待发子任务" formaction="subdftask.aspx" /> <input type="submit" value="子任务" formaction="subtask.aspx" /> <input type="submit" value="发送中子任务" formaction="curtask.aspx" /></form>
<script type="text/javascript" src="js/jqmodalDialog.js"></script><form method="get" action="currepriority.aspx" onsubmit="JqueryDialog.Open('子任务优先级', 'currepriority.aspx?taskid=' + encodeURIComponent(this.taskid.value), 300, 120); return false;">子任务优先级：子任务ID <input name="taskid" /> <input type="submit" value="设置" /></form>
<script type="text/javascript">function setupdate(){var v=ids();if(v==''){alert('请选择任务');return;}location.href='updateTaskContent.aspx?dealpage=0&<%= param %>&ids='+v;}</script>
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
