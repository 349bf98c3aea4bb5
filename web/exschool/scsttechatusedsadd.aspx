<%@ Page Language="C#" AutoEventWireup="true" Inherits="ex_scsttechatusedsadd" %>
<html>
<head><meta charset="utf-8" /><title>添加上月余量</title>
</head>
<body>
<form method="post" action="scsttechatusedsadd.aspx?action=add">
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
<p>当月消耗课时 <input name="stusedclass" /></p>
<p>剩余课时 <input name="stleftclass" /></p>
<p>赠送课时 <input name="stsendclass" /></p>
<p>剩余费用 <input name="stleftmoneys" /></p>
<p>累计消耗课时 <input name="stallusedclass" /></p>
<p>教务提成比 <input name="stterates" /></p>
<p>教务提成 <input name="sttemoneys" /></p>
<p>签单提成比 <input name="stchatsrates" /></p>
<p>签单提成 <input name="stchatsmoneys" /></p>
<p>描述 <input name="descs" /></p>
<p><input type="submit" value="保存" /> <a href="scsttechatuseds.aspx">返回</a></p>
</form>
</body>
</html>
