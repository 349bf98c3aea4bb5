<%@ Page Language="C#" AutoEventWireup="true" Inherits="_scschoolinfos" %>
<html>
<head><meta charset="utf-8" /><title>校区信息</title>
<script type="text/javascript">
function deletes(id){if(confirm('确定要删除ID:"'+id+'"的记录吗？')){location.href="?action=del&id="+id;}}
</script>
</head>
<body>
<form method="get" action="scschoolinfos.aspx">
校区名称 <input name="scname" value="<%: Request["scname"] %>" /> <input type="submit" value="查询" />
</form>
<p><a href="scschoolinfosadd.aspx">添加</a></p>
<table border="1">
<tr><th>校区编号</th><th>校区名称</th><th>操作</th></tr>
<%= ViewState["datasList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
