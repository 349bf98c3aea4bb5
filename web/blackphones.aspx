<%@ Page Language="C#" AutoEventWireup="true" Inherits="blackphones" %>
<html>
<head><meta charset="utf-8" /><title>号码黑名单</title>
<script type="text/javascript">
function delcheck(){var c=document.getElementsByName('checkbox'),ids=[];for(var i=0;i<c.length;i++)if(c[i].checked)ids.push(c[i].value);if(ids.length==0){alert('请选择号码');return;}location.href='blackphones.aspx?action=delcheck&ids='+ids.join(',');}
</script>
</head>
<body>
<form method="get" action="blackphones.aspx">
号码：<input type="text" name="mobiles" value="<%= HttpUtility.HtmlEncode(mobiles) %>" /> <input type="submit" value="查询" />
</form>
<form method="post" action="blackphones.aspx?action=addblacks">
添加号码：<input type="text" name="blackphonees" /> <input type="submit" value="添加" />
</form>
<table border="1">
<tr><th>号码</th><th>操作</th></tr>
<%= ViewState["smsList"] %>
</table>
<input type="button" value="删除选中" onclick="delcheck()" />
<p><%= pageStr %></p>
</body>
</html>
