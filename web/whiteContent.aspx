<%@ Page Language="C#" AutoEventWireup="true" Inherits="_whiteContent" %>
<html>
<head><meta charset="utf-8" /><title>免审报备内容</title>
<script type="text/javascript">
function delcheck(){var c=document.getElementsByName('checkbox'),ids=[];for(var i=0;i<c.length;i++)if(c[i].checked)ids.push(c[i].value);if(ids.length==0){alert('请选择');return;}location.href='whiteContent.aspx?action=del&ids='+ids.join(',');}
</script>
</head>
<body>
<p><a href="whiteContentadd.aspx">添加免审报备客户</a></p>
<form method="get" action="whiteContent.aspx">
账号：<input type="text" name="account" value="<%= HttpUtility.HtmlEncode(account) %>" />
公司：<input type="text" name="company" value="<%= HttpUtility.HtmlEncode(Company) %>" /> <input type="submit" value="查询" />
</form>
<table border="1">
<tr><th>账号</th><th>公司</th><th>报备内容</th><th>数量</th><th>操作</th></tr>
<%= ViewState["smsList"] %>
</table>
<input type="button" value="删除选中" onclick="delcheck()" />
<p><%= pageStr %></p>
</body>
</html>
