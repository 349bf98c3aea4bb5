<%@ Page Language="C#" AutoEventWireup="true" Inherits="membergroup" %>
<html>
<head><meta charset="utf-8" /><title>会员群组</title>
<script type="text/javascript">
function delcusgroup(id){if(confirm("确定删除？"))location.href="membergroup.aspx?action=dels&custgroupid="+id;}
function toeditgroups(id){location.href="membergroupedit.aspx?action=init&custgroupid="+id;}
function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<p><a href="membergroupadd.aspx">添加会员群组</a> | <a href="memberclient.aspx">会员客户</a></p>
<form method="get" action="membergroup.aspx">群组名称：<input type="text" name="custgroupname" value="<%= custgroupname %>" /> <input type="submit" value=" 查询 " /></form>
<table border="1">
<tr><th>ID</th><th>名称</th><th>客户数</th><th>创建人</th><th>操作</th></tr>
<%= ViewState["newsList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
