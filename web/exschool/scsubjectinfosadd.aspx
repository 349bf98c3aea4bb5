<%@ Page Language="C#" AutoEventWireup="true" Inherits="ex_scsubjectinfosadd" %>
<html>
<head><meta charset="utf-8" /><title>添加课程</title>
</head>
<body>
<form method="post" action="scsubjectinfosadd.aspx?action=add">
<p>课程编号 <input name="stsubjno" /></p>
<p>课程名称 <input name="stsubject" /></p>
<p>描述 <input name="descs" /></p>
<p><input type="submit" value="保存" /> <a href="scsubjectinfos.aspx">返回</a></p>
</form>
</body>
</html>
