<%@ Page Language="C#" AutoEventWireup="true" Inherits="ex_scsubjectclassedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑课消明细</title>
</head>
<body>
<form method="post" action="scsubjectclassedit.aspx?action=edit&amp;id=<%= models.id %>">
<p>学生姓名 <input name="stname" value="<%: models.stname %>" /></p>
<p>年届 <input name="styears" value="<%: models.styears %>" /></p>
<p>课程 <input name="stsubject" value="<%: models.stsubject %>" /></p>
<p>老师 <input name="stteacher" value="<%: models.stteacher %>" /></p>
<p>星期 <input name="stweeks" value="<%: models.stweeks %>" /></p>
<p>上课日期 <input name="stdays" value="<%: models.stdays %>" /></p>
<p>上课时间 <input name="stdaystime" value="<%: models.stdaystime %>" /></p>
<p>消耗课时 <input name="stdayslong" value="<%: models.stdayslong %>" /></p>
<p>班主任 <input name="stheadmaster" value="<%: models.stheadmaster %>" /></p>
<p>编号 <input name="stnos" value="<%: models.stnos %>" /></p>
<p>描述 <input name="descs" value="<%: models.descs %>" /></p>
<p><input type="submit" value="保存" /> <a href="scsubjectclass.aspx">返回</a></p>
</form>
</body>
</html>
