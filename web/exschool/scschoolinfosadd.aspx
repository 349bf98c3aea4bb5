<%@ Page Language="C#" AutoEventWireup="true" Inherits="ex_scschoolinfosadd" %>
<html>
<head><meta charset="utf-8" /><title>添加校区</title>
</head>
<body>
<form method="post" action="scschoolinfosadd.aspx?action=add">
<p>校区编号 <input name="scnos" /></p>
<p>校区名称 <input name="scname" /></p>
<p><input type="submit" value="保存" /> <a href="scschoolinfos.aspx">返回</a></p>
</form>
</body>
</html>
