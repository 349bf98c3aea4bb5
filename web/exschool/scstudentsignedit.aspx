<%@ Page Language="C#" AutoEventWireup="true" Inherits="ex_scstudentsignedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑签单明细</title>
</head>
<body>
<form method="post" action="scstudentsignedit.aspx?action=edit&amp;id=<%= models.id %>">
<p>类别 <input name="sttype" value="<%: models.sttype %>" /></p>
<p>学生姓名 <input name="stname" value="<%: models.stname %>" /></p>
<p>年届 <input name="styears" value="<%: models.styears %>" /></p>
<p>学生编号 <input name="stnos" value="<%: models.stnos %>" /></p>
<p>教务老师 <input name="stteacher" value="<%: models.stteacher %>" /></p>
<p>签单人 <input name="stchats" value="<%: models.stchats %>" /></p>
<p>实收课时金额 <input name="stallmoneys" value="<%: models.stallmoneys %>" /></p>
<p>课时单价 <input name="stunits" value="<%: models.stunits %>" /></p>
<p>总课时数 <input name="stclass" value="<%: models.stclass %>" /></p>
<p>上期结余 <input name="stremains" value="<%: models.stremains %>" /></p>
<p>校区 <input name="stschools" value="<%: models.stschools %>" /></p>
<p>签单时间 <input name="stsigntime" value="<%: models.stsigntime %>" /></p>
<p>描述 <input name="descs" value="<%: models.descs %>" /></p>
<p><input type="submit" value="保存" /></p>
</form>
</body>
</html>
