<%@ Page Language="C#" AutoEventWireup="true" Inherits="_zmobiledatagroup" %>
<html>
<head><meta charset="utf-8" /><title>数据分组</title>
<script type="text/javascript">
function dels(f){var r=[],c=document.getElementsByName("checkbox");for(var i=0;i<c.length;i++)if(c[i].checked)r.push(c[i].value);f.interfaceGroupId.value=r.join(",");return r.length>0;}
function locationhref(u){location.href=u;}
</script>
</head>
<body>
<form method="get" action="zmobiledatagroup.aspx">分组名称：<input type="text" name="zmobiledataGroupName" value="<%= zmobiledataGroupName %>" /> <input type="submit" value=" 查询 " /></form>
<form method="post" action="zmobiledatagroup.aspx?action=del" onsubmit="return dels(this);">
<input type="hidden" name="interfaceGroupId" />
<table border="1">
<tr><th>ID</th><th>名称</th></tr>
<%= ViewState["zmobiledataGroupList"] %>
</table>
<input type="submit" value="删除所选" />
</form>
<p><%= pageStr %></p>
</body>
</html>
