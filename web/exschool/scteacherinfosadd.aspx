<%@ Page Language="C#" AutoEventWireup="true" Inherits="ex_scteacherinfosadd" %>
<html>
<head><meta charset="utf-8" /><title>添加教师</title>
</head>
<body>
<form method="post" action="scteacherinfosadd.aspx?action=add">
<p>工号 <input name="tenos" /></p>
<p>姓名 <input name="tename" /></p>
<p>描述 <input name="descs" /></p>
<p><input type="submit" value="保存" /> <a href="scteacherinfos.aspx">返回</a></p>
</form>
</body>
</html>
