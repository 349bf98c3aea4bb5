<%@ Page Language="C#" AutoEventWireup="true" Inherits="_vmssubdftask" %>
<html>
<head><title>语音子任务</title></head>
<body>
<h3>语音子任务 [<a href="vmsparentdftask.aspx">返回</a>]</h3>
<table border="1">
<tr><th>任务ID</th><th>通道</th><th>公司</th><th>优先级</th><th>状态</th><th>号码数</th><th>发送时间</th><th>主叫号码</th><th>副叫号码</th><th>任务名称</th><th>操作</th></tr>
<%= ViewState["taskList"] %>
</table>
<div><%= pageStr %></div>
<iframe id="dlgframe" name="dlgframe" width="400" height="120" frameborder="0"></iframe>
<script type="text/javascript">
function getmobiles(title,url){location.href=url;}
function setpriority(title,subtaskid){document.getElementById('dlgframe').src='vmsrepriority.aspx?taskid=<%= HttpUtility.UrlEncode(Request["taskid"]) %>';}
function setinterface(title,subtaskid,interfaceid){document.getElementById('dlgframe').src='vmssetparentinterface.aspx?taskid=<%= HttpUtility.UrlEncode(Request["taskid"]) %>';}
function locationframehref(url){location.href=url;}
</script>
</body>
</html>
