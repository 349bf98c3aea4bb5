<%@ Page Language="C#" AutoEventWireup="true" Inherits="ex_scusmanageinfosedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑员工</title>
</head>
<body>
<form method="post" action="scusmanageinfosedit.aspx?action=edit&amp;id=<%= models.id %>">
<p>员工工号 <input name="usnos" value="<%: models.usnos %>" /></p>
<p>员工姓名 <input name="usname" value="<%: models.usname %>" /></p>
<p>描述 <input name="descs" value="<%: models.descs %>" /></p>
<p><input type="submit" value="保存" /> <a href="scusmanageinfos.aspx">返回</a></p>
</form>
</body>
</html>
