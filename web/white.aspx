<%@ Page Language="C#" AutoEventWireup="true" Inherits="_white" %>
<html>
<head><meta charset="utf-8" /><title>白名单</title>
<script type="text/javascript">
function locationframehref(u){location.href=u;}
function delcheck(){var c=document.getElementsByName('checkbox'),ids=[];for(var i=0;i<c.length;i++)if(c[i].checked)ids.push(c[i].value);if(ids.length==0){alert('请选择');return;}location.href='white.aspx?action=del&ids='+ids.join(',');}
</script>
</head>
<body>
<p><a href="whiteadd.aspx?action=adwhite">添加客户白名单</a> | <a href="whitebak.aspx">平台白名单</a></p>
<form method="get" action="white.aspx">
账号：<input type="text" name="account" value="<%= HttpUtility.HtmlEncode(account) %>" />
公司：<input type="text" name="company" value="<%= HttpUtility.HtmlEncode(Company) %>" /> <input type="submit" value="查询" />
</form>
<table border="1">
<tr><th>账号</th><th>公司</th><th>号码</th><th>数量</th><th>操作</th></tr>
<%= ViewState["smsList"] %>
</table>
<input type="button" value="删除选中" onclick="delcheck()" />
<p><%= pageStr %></p>
<p>从已发任务找回白名单：<br/><iframe name="rb" src="blackuserreback.aspx?action=inits" width="800" height="50"></iframe></p>
</body>
</html>
