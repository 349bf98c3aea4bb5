<%@ Page Language="C#" AutoEventWireup="true" Inherits="_scsubjectclass" %>
<html>
<head><meta charset="utf-8" /><title>课消明细</title>
<script type="text/javascript">
function deletes(id){if(confirm('确定要删除ID:"'+id+'"的记录吗？')){location.href="?action=del&id="+id;}}
function deletesch(){var s=[],c=document.getElementsByName('checksinfo');for(var i=0;i<c.length;i++)if(c[i].checked)s.push(c[i].value);
if(s.length==0){alert("请勾选您要删除内容！");}else if(confirm('确定要删除ID:"'+s.join(',')+'"的记录吗？')){location.href="?action=delschecks&checkarrays="+s.join(',');}}
function deletesall(){if(confirm('确定要清空全部记录吗？')){location.href="?action=delsalls";}}
</script>
</head>
<body>
<form method="get" action="scsubjectclass.aspx">
学生姓名 <input name="stname" value="<%: Request["stname"] %>" /> 年届 <input name="styears" value="<%: Request["styears"] %>" /> 课程 <input name="stsubject" value="<%: Request["stsubject"] %>" /> 老师 <input name="stteacher" value="<%: Request["stteacher"] %>" /> 班主任 <input name="stheadmaster" value="<%: Request["stheadmaster"] %>" /> 开始日期 <input name="starttime" value="<%: Request["starttime"] %>" /> 结束日期 <input name="endtime" value="<%: Request["endtime"] %>" /> <input type="submit" value="查询" />
</form>
<p><a href="scsubjectclassadd.aspx">添加</a> <input type="button" value="删除选择" onclick="deletesch()" /> <input type="button" value="清空全部" onclick="deletesall()" /></p>
<table border="1">
<tr><th>学生姓名</th><th>年届</th><th>课程</th><th>老师</th><th>星期</th><th>上课日期</th><th>上课时间</th><th>消耗课时</th><th>班主任</th><th>编号</th><th>操作</th></tr>
<%= ViewState["datasList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
