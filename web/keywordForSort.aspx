<%@ Page Language="C#" AutoEventWireup="true" Inherits="_keywordForSort" %>
<html>
<head><meta charset="utf-8" /><title>分包屏蔽词</title>
<script type="text/javascript">
function isclearkeyw(keywordid,InterfaceID){if(confirm('确定清除该通道的屏蔽词吗?'))location.href='keywordForSort.aspx?action=clear&keywordid='+keywordid+'&InterfaceID='+InterfaceID;}
</script>
</head>
<body>
<table border="1">
<tr><th>通道</th><th>屏蔽词</th><th>正则屏蔽词</th><th>操作</th></tr>
<%= ViewState["keywordList"] %>
</table>
<form method="post" action="keywordForSort.aspx?action=add">
屏蔽词(每行一个)：<br/><textarea name="keyword" rows="6" cols="60"></textarea><br/>
正则屏蔽词(每行一个)：<br/><textarea name="keywordz" rows="4" cols="60"></textarea><br/>
<input type="submit" value="保存" />
</form>
</body>
</html>
