<%@ Page Language="C#" AutoEventWireup="true" Inherits="ex_scschoolinfosedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑校区</title>
</head>
<body>
<form method="post" action="scschoolinfosedit.aspx?action=edit&amp;id=<%= models.id %>">
<p>校区编号 <input name="scnos" value="<%: models.scnos %>" /></p>
<p>校区名称 <input name="scname" value="<%: models.scname %>" /></p>
<p><input type="submit" value="保存" /> <a href="scschoolinfos.aspx">返回</a></p>
</form>
</body>
</html>
