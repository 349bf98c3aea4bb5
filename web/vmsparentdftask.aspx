<%@ Page Language="C#" AutoEventWireup="true" Inherits="_vmsparentdftask" %>
<html>
<head><title>待发语音任务</title></head>
<body>
<h3>待发语音任务</h3>
<form method="get" action="vmsparentdftask.aspx">
account <input name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
userid <input name="userid" value="<%= HttpUtility.HtmlAttributeEncode(Request["userid"]) %>" />
<input type="submit" value="查询" />
</form>
<input type="button" value="审核通过" onclick="opt('send')" /> <input type="button" value="审核不通过" onclick="opt('nosend')" />
<input type="button" value="暂停" onclick="opt('pause')" /> <input type="button" value="启动" onclick="opt('use')" />
<input type="button" value="完成任务" onclick="opt('finish')" /> <input type="button" value="终止任务" onclick="opt('stop')" />
<input type="button" value="重新分包" onclick="var v=ids();if(v!='')location.href='vmsparentdftask.aspx?action=sort&ids='+v;" />
<input type="button" value="设置优先级" onclick="dlg('vmsrepriority.aspx')" /> <input type="button" value="设置通道" onclick="dlg('vmssetparentinterface.aspx')" />
<table border="1">
<tr><th>任务ID</th><th>账号</th><th>优先级</th><th>审核</th><th>号码数</th><th>状态</th><th>提交时间</th><th>发送时间</th><th>任务名称</th><th>操作</th></tr>
<%= ViewState["taskList"] %>
</table>
<div><%= pageStr %></div>
<iframe id="dlgframe" name="dlgframe" width="400" height="120" frameborder="0"></iframe>
<script type="text/javascript">
function ids(){var s=[],c=document.getElementsByName('checkbox');for(var i=0;i<c.length;i++)if(c[i].checked)s.push(c[i].value);if(s.length==0)alert('请选择任务');return s.join(',');}
function opt(action){var v=ids();if(v!='')location.href='vmsparentdftask.aspx?action='+action+'&taskid='+v;}
function dlg(page){var v=ids();if(v!='')document.getElementById('dlgframe').src=page+'?taskid='+v;}
function getmobiles(title,url){location.href=url;}
function locationframehref(url){location.href=url;}
</script>
</body>
</html>
