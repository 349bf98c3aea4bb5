<%@ Page Language="C#" AutoEventWireup="true" Inherits="ex_scteacherinfosedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑教师</title>
</head>
<body>
<form method="post" action="scteacherinfosedit.aspx?action=edit&amp;id=<%= models.id %>">
<p>工号 <input name="tenos" value="<%: models.tenos %>" /></p>
<p>姓名 <input name="tename" value="<%: models.tename %>" /></p>
<p>描述 <input name="descs" value="<%: models.descs %>" /></p>
<p><input type="submit" value="保存" /> <a href="scteacherinfos.aspx">返回</a></p>
</form>
</body>
</html>
