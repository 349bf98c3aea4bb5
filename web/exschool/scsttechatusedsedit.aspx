<%@ Page Language="C#" AutoEventWireup="true" Inherits="ex_scsttechatusedsedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑上月余量</title>
</head>
<body>
<form method="post" action="scsttechatusedsedit.aspx?action=edit&amp;id=<%= models.id %>">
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
<p>当月消耗课时 <input name="stusedclass" value="<%: models.stusedclass %>" /></p>
<p>剩余课时 <input name="stleftclass" value="<%: models.stleftclass %>" /></p>
<p>赠送课时 <input name="stsendclass" value="<%: models.stsendclass %>" /></p>
<p>剩余费用 <input name="stleftmoneys" value="<%: models.stleftmoneys %>" /></p>
<p>累计消耗课时 <input name="stallusedclass" value="<%: models.stallusedclass %>" /></p>
<p>教务提成比 <input name="stterates" value="<%: models.stterates %>" /></p>
<p>教务提成 <input name="sttemoneys" value="<%: models.sttemoneys %>" /></p>
<p>签单提成比 <input name="stchatsrates" value="<%: models.stchatsrates %>" /></p>
<p>签单提成 <input name="stchatsmoneys" value="<%: models.stchatsmoneys %>" /></p>
<p>描述 <input name="descs" value="<%: models.descs %>" /></p>
<p><input type="submit" value="保存" /> <a href="scsttechatuseds.aspx">返回</a></p>
</form>
</body>
</html>
