<%@ Page Language="C#" AutoEventWireup="true" Inherits="ex_scstudentinfosadd" %>
<html>
<head><meta charset="utf-8" /><title>添加学生</title>
</head>
<body>
<form method="post" action="scstudentinfosadd.aspx?action=add">
<p>学生编号 <input name="stnos" /></p>
<p>学生姓名 <input name="stname" /></p>
<p>年届 <input name="styears" /></p>
<p>上期结余 <input name="stremains" /></p>
<p>描述 <input name="descs" /></p>
<p><input type="submit" value="保存" /> <a href="scstudentinfos.aspx">返回</a></p>
</form>
</body>
</html>
