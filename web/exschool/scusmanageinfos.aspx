<%@ Page Language="C#" AutoEventWireup="true" Inherits="_scusmanageinfos" %>
<html>
<head><meta charset="utf-8" /><title>员工信息</title>
<script type="text/javascript">
function deletes(id){if(confirm('确定要删除ID:"'+id+'"的记录吗？')){location.href="?action=del&id="+id;}}
function deletesch(){var s=[],c=document.getElementsByName('checksinfo');for(var i=0;i<c.length;i++)if(c[i].checked)s.push(c[i].value);
if(s.length==0){alert("请勾选您要删除内容！");}else if(confirm('确定要删除ID:"'+s.join(',')+'"的记录吗？')){location.href="?action=delschecks&checkarrays="+s.join(',');}}
function deletesall(){if(confirm('确定要清空全部记录吗？')){location.href="?action=delsalls";}}
</script>
</head>
<body>
<form method="get" action="scusmanageinfos.aspx">
员工姓名 <input name="usname" value="<%: Request["usname"] %>" /> <input type="submit" value="查询" />
</form>
<p><input type="button" value="删除选择" onclick="deletesch()" /></p>
<table border="1">
<tr><th>员工工号</th><th>员工姓名</th><th>操作</th></tr>
<%= ViewState["datasList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
