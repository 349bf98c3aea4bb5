<%@ Page Language="C#" AutoEventWireup="true" Inherits="ex_scsubjectclassadd" %>
<html>
<head><meta charset="utf-8" /><title>添加课消明细</title>
</head>
<body>
<form method="post" action="scsubjectclassadd.aspx?action=add">
<p>学生姓名 <input name="stname" /></p>
<p>年届 <input name="styears" /></p>
<p>课程 <input name="stsubject" /></p>
<p>老师 <input name="stteacher" /></p>
<p>星期 <input name="stweeks" /></p>
<p>上课日期 <input name="stdays" /></p>
<p>上课时间 <input name="stdaystime" /></p>
<p>消耗课时 <input name="stdayslong" /></p>
<p>班主任 <input name="stheadmaster" /></p>
<p>编号 <input name="stnos" /></p>
<p>描述 <input name="descs" /></p>
<p><input type="submit" value="保存" /> <a href="scsubjectclass.aspx">返回</a></p>
</form>
</body>
</html>
