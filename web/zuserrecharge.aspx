<%@ Page Language="C#" AutoEventWireup="true" Inherits="zuserrecharge" %>
<html>
<head><meta charset="utf-8" /><title>号码充值</title></head>
<body>
<form method="post" action="zuserrecharge.aspx">
<input type="hidden" name="action" value="charge" />
<input type="hidden" name="userid" value="<%= HttpUtility.HtmlAttributeEncode(userid) %>" />
<input type="hidden" name="chargeType" value="充值" />
点数：<input type="text" name="point" value="0" />
金额：<input type="text" name="money" value="0" />
单价：<input type="text" name="price" value="0" /><br/>
备注：<input type="text" name="remark" value="" />
<input type="submit" value="充 值" />
</form>
</body>
</html>
