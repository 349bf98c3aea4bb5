<%@ Page Language="C#" AutoEventWireup="true" Inherits="_keyword" %>
<html>
<head><meta charset="utf-8" /><title>屏蔽词</title>
<script type="text/javascript">
function locationframehref(u){location.href=u;}
function isclearkeyw(keywordid,InterfaceID){if(confirm('确定清除该通道的屏蔽词吗?'))location.href='keyword.aspx?action=clear&keywordid='+keywordid+'&InterfaceID='+InterfaceID;}
</script>
</head>
<body>
<table border="1">
<tr><th>通道</th><th>屏蔽词</th><th>正则屏蔽词</th><th>操作</th></tr>
<%= ViewState["keywordList"] %>
</table>
<form method="post" action="keyword.aspx?action=add">
屏蔽词(每行一个)：<br/><textarea name="keyword" rows="6" cols="60"></textarea><br/>
正则屏蔽词(每行一个)：<br/><textarea name="keywordz" rows="4" cols="60"></textarea><br/>
<input type="submit" value="保存" />
</form>
<p>导入屏蔽词：<iframe name="ik" src="importkeyword.aspx" width="500" height="40"></iframe><input type="button" value="导入" onclick="frames['ik'].Ok()" /></p>
<p><a href="checkkeyword.aspx">屏蔽词检查</a></p>
</body>
</html>
