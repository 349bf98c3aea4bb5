<%@ Page Language="C#" AutoEventWireup="true" Inherits="dataBak" %>
<html>
<head><title>数据备份</title></head>
<body>
<p><a href="excel/dataBak/excelUser.aspx?action=excel">备份客户表(tbl_user)</a></p>
<p><a href="excel/userexcel.aspx?action=excel">导出客户余额</a></p>
<form method="get" action="downloaddata.aspx">
<input type="hidden" name="action" value="excel" />
充值记录：账号<input type="text" name="account" /> 单位<input type="text" name="company" />
类型<input type="text" name="vouchertype" /> 短信/彩信(ismms)<input type="text" name="ismms" />
开始时间<input type="text" name="starttime" /> 结束时间<input type="text" name="endtime" />
<input type="submit" value="下载" />
</form>
</body>
</html>
