<%@ Page Language="C#" AutoEventWireup="true" Inherits="ex_scstudentinfosedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑学生</title>
</head>
<body>
<form method="post" action="scstudentinfosedit.aspx?action=edit&amp;id=<%= models.id %>">
<p>学生编号 <input name="stnos" value="<%: models.stnos %>" /></p>
<p>学生姓名 <input name="stname" value="<%: models.stname %>" /></p>
<p>年届 <input name="styears" value="<%: models.styears %>" /></p>
<p>上期结余 <input name="stremains" value="<%: models.stremains %>" /></p>
<p>描述 <input name="descs" value="<%: models.descs %>" /></p>
<p><input type="submit" value="保存" /> <a href="scstudentinfos.aspx">返回</a></p>
</form>
</body>
</html>
