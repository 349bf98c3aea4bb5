<%@ Page Language="C#" AutoEventWireup="true" Inherits="_scsubjectinfos" %>
<html>
<head><meta charset="utf-8" /><title>课程信息</title>
<script type="text/javascript">
function deletes(id){if(confirm('确定要删除ID:"'+id+'"的记录吗？')){location.href="?action=del&id="+id;}}
function deletesch(){var s=[],c=document.getElementsByName('checksinfo');for(var i=0;i<c.length;i++)if(c[i].checked)s.push(c[i].value);
if(s.length==0){alert("请勾选您要删除内容！");}else if(confirm('确定要删除ID:"'+s.join(',')+'"的记录吗？')){location.href="?action=delschecks&checkarrays="+s.join(',');}}
function deletesall(){if(confirm('确定要清空全部记录吗？')){location.href="?action=delsalls";}}
</script>
</head>
<body>
<form method="get" action="scsubjectinfos.aspx">
课程编号 <input name="sttype" value="<%: Request["sttype"] %>" /> 课程名称 <input name="stsubject" value="<%: Request["stsubject"] %>" /> <input type="submit" value="查询" />
</form>
<p><a href="scsubjectinfosadd.aspx">添加</a> <input type="button" value="删除选择" onclick="deletesch()" /></p>
<table border="1">
<tr><th>课程编号</th><th>课程名称</th><th>操作</th></tr>
<%= ViewState["datasList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
