<%@ Page Language="C#" AutoEventWireup="true" Inherits="usergroups" %>
<html>
<head><meta charset="utf-8" /><title>通讯录群组</title>
<script type="text/javascript">
function delgroup(id){if(confirm("确定删除？"))location.href="usergroups.aspx?action=del&groupid="+id;}
function editgroup(id){location.href="usergroupedit.aspx?groupid="+id;}
function locationhref(u){location.href=u;}
</script>
</head>
<body>
<table border="1">
<tr><th>群组</th><th>祝福语</th><th>操作</th></tr>
<%= ViewState["newsList"] %>
</table>
<p><%= pageStr %></p>
<form method="post" action="usergroups.aspx?action=add">
群组名称：<input type="text" name="groupname" /> 祝福语：<input type="text" name="groupgreet" />
<input type="submit" value=" 添加 " />
</form>
</body>
</html>
