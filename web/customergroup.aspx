<%@ Page Language="C#" AutoEventWireup="true" Inherits="customergroup" %>
<html>
<head><meta charset="utf-8" /><title>客户群组</title>
<script type="text/javascript">
function delcusgroup(id){if(confirm("确定删除？"))location.href="customergroup.aspx?action=dels&custgroupid="+id;}
function toeditgroups(id){location.href="customergroupedit.aspx?action=init&custgroupid="+id;}
function toshowgroups(id){location.href="customergroupshow.aspx?action=init&custgroupid="+id;}
function toshowgroupsusers(id){location.href="customergroupusershow.aspx?action=init&custgroupid="+id;}
function toeditgroupsusers(id){location.href="customergroupuseredit.aspx?action=init&custgroupid="+id;}
function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<p><a href="customergroupadd.aspx">添加客户群组</a></p>
<form method="get" action="customergroup.aspx">群组名称：<input type="text" name="custgroupname" value="<%= custgroupname %>" /> <input type="submit" value=" 查询 " /></form>
<table border="1">
<tr><th>ID</th><th>名称</th><th>客户数</th><th>创建人</th><th>操作</th></tr>
<%= ViewState["newsList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
