<%@ Page Language="C#" AutoEventWireup="true" Inherits="ex_scsubjectinfosedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑课程</title>
</head>
<body>
<form method="post" action="scsubjectinfosedit.aspx?action=edit&amp;id=<%= models.id %>">
<p>课程编号 <input name="stsubjno" value="<%: models.stsubjno %>" /></p>
<p>课程名称 <input name="stsubject" value="<%: models.stsubject %>" /></p>
<p>描述 <input name="descs" value="<%: models.descs %>" /></p>
<p><input type="submit" value="保存" /> <a href="scsubjectinfos.aspx">返回</a></p>
</form>
</body>
</html>
