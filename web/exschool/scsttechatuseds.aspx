<%@ Page Language="C#" AutoEventWireup="true" Inherits="_scsttechatuseds" %>
<html>
<head><meta charset="utf-8" /><title>上月余量</title>
<script type="text/javascript">
function deletes(id){if(confirm('确定要删除ID:"'+id+'"的记录吗？')){location.href="?action=del&id="+id;}}
function deletesch(){var s=[],c=document.getElementsByName('checksinfo');for(var i=0;i<c.length;i++)if(c[i].checked)s.push(c[i].value);
if(s.length==0){alert("请勾选您要删除内容！");}else if(confirm('确定要删除ID:"'+s.join(',')+'"的记录吗？')){location.href="?action=delschecks&checkarrays="+s.join(',');}}
function deletesall(){if(confirm('确定要清空全部记录吗？')){location.href="?action=delsalls";}}
</script>
</head>
<body>
<form method="get" action="scsttechatuseds.aspx">
类别 <input name="sttype" value="<%: Request["sttype"] %>" /> 学生姓名 <input name="stname" value="<%: Request["stname"] %>" /> 年届 <input name="styears" value="<%: Request["styears"] %>" /> 学生编号 <input name="stnos" value="<%: Request["stnos"] %>" /> 教务老师 <input name="stteacher" value="<%: Request["stteacher"] %>" /> 签单人 <input name="stchats" value="<%: Request["stchats"] %>" /> 签单时间 <input name="stsigntime" value="<%: Request["stsigntime"] %>" /> 校区 <input name="stschools" value="<%: Request["stschools"] %>" /> <input type="submit" value="查询" />
</form>
<p><a href="scsttechatusedsadd.aspx">添加</a> <input type="button" value="删除选择" onclick="deletesch()" /> <input type="button" value="清空全部" onclick="deletesall()" /></p>
<form method="get" action="../excel/scsttechatrates.aspx">导出消耗提成报表: 学生姓名 <input name="stname" /> 开始日期 <input name="starttime" /> 结束日期 <input name="endtime" /> <input type="submit" value="导出" />
</form>
<table border="1">
<tr><th>类别</th><th>学生姓名</th><th>年届</th><th>学生编号</th><th>教务老师</th><th>签单人</th><th>实收课时金额</th><th>课时单价</th><th>总课时数</th><th>上期结余</th><th>当月消耗课时</th><th>剩余课时</th><th>赠送课时</th><th>剩余费用</th><th>累计消耗课时</th><th>教务提成比</th><th>教务提成</th><th>签单提成比</th><th>签单提成</th><th>操作</th></tr>
<%= ViewState["datasList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
