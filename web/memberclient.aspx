<%@ Page Language="C#" AutoEventWireup="true" Inherits="memberclient" %>
<html>
<head><meta charset="utf-8" /><title>会员客户</title>
<script type="text/javascript">
function dels(f){var r=[],c=document.getElementsByName("checkbox");for(var i=0;i<c.length;i++)if(c[i].checked)r.push(c[i].value);f.custgroupid.value=r.join(",");return r.length>0;}
function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<p><a href="memberclientadd.aspx">添加会员客户</a> | <a href="memberclientimpexcel.aspx">导入会员客户</a> | <a href="memberclientdexcel.aspx?action=excel">导出会员客户</a> | <a href="membergroup.aspx">会员群组</a></p>
<form method="get" action="memberclient.aspx">群组：<input type="text" name="custgroupname" value="<%= custgroupname %>" /> 手机：<input type="text" name="phones" value="<%= phones %>" /> QQ：<input type="text" name="qqs" value="<%= qqs %>" /> <input type="submit" value=" 查询 " /></form>
<form method="post" action="memberclient.aspx?action=dels" onsubmit="return dels(this);">
<input type="hidden" name="custgroupid" />
<table border="1">
<tr><th>ID</th><th>群组</th><th>名称</th><th>生日</th><th>手机</th><th>QQ</th><th>邮箱</th><th>地址</th><th>区域</th><th>操作</th></tr>
<%= ViewState["newsList"] %>
</table>
<input type="submit" value="删除所选" />
</form>
<p><%= pageStr %></p>
</body>
</html>
