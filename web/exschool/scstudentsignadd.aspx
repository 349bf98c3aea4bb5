<%@ Page Language="C#" AutoEventWireup="true" Inherits="ex_scstudentsignadd" %>
<html>
<head><meta charset="utf-8" /><title>添加签单明细</title>
</head>
<body>
<form method="post" action="scstudentsignadd.aspx?action=add">
<p>类别 <input name="sttype" /></p>
<p>学生姓名 <input name="stname" /></p>
<p>年届 <input name="styears" /></p>
<p>学生编号 <input name="stnos" /></p>
<p>教务老师 <input name="stteacher" /></p>
<p>签单人 <input name="stchats" /></p>
<p>实收课时金额 <input name="stallmoneys" /></p>
<p>课时单价 <input name="stunits" /></p>
<p>总课时数 <input name="stclass" /></p>
<p>上期结余 <input name="stremains" /></p>
<p>校区 <input name="stschools" /></p>
<p>签单时间 <input name="stsigntime" /></p>
<p>描述 <input name="descs" /></p>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
