<%@ Page Language="C#" AutoEventWireup="true" Inherits="_parentdfmmstask" %>
<html>
<head><meta charset="utf-8" /><title>待发彩信任务</title>
<script type="text/javascript">
function checked(){var a=[],c=document.getElementsByName('checkbox');for(var i=0;i<c.length;i++)if(c[i].checked)a.push(c[i].value);return a.join(',');}
function act(url){var ids=checked();if(ids==''){alert('请选择任务');return;}location.href=url+'&taskid='+ids;}
function dlg(page){var ids=checked();if(ids==''){alert('请选择任务');return;}document.getElementById('dlgframe').src=page+'?taskid='+ids;}
function locationframehref(url){location.href=url;}
function showmmsinfos(name,id){location.href='mmstaskpreviews.aspx?mmsid='+id;}
</script>
</head>
<body>
<form method="get" action="parentdfmmstask.aspx">账号 <input name="account" /> 标题 <input name="titles" /> <input type="submit" value="搜索" /></form>
<p><input type="button" value="发送" onclick="act('parentdfmmstask.aspx?action=send')" /> <input type="button" value="不发送" onclick="act('parentdfmmstask.aspx?action=nosend')" />
<input type="button" value="暂停" onclick="act('parentdfmmstask.aspx?action=pause')" /> <input type="button" value="启用" onclick="act('parentdfmmstask.aspx?action=use')" />
<input type="button" value="完成" onclick="act('parentdfmmstask.aspx?action=finish')" /> <input type="button" value="终止" onclick="act('parentdfmmstask.aspx?action=stop')" />
<input type="button" value="分包" onclick="act('parentdfmmstask.aspx?action=sortr')" /> <a href="parentdfmmstask.aspx?action=sortAll">全部分包</a>
<input type="button" value="优先级" onclick="dlg('mmsrepriority.aspx')" /> <input type="button" value="通道" onclick="dlg('mmssetparentinterface.aspx')" /></p>
<table border="1">
<%= ViewState["taskList"] %>
</table>
<p><%= pageStr %></p>
<iframe id="dlgframe" name="dlgframe" width="400" height="120" frameborder="0"></iframe>
</body>
</html>
