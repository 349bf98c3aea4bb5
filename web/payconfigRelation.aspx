<%@ Page Language="C#" AutoEventWireup="true" Inherits="_payconfigRelation" %>
<html>
<head><meta charset="utf-8" /><title>支付配置</title></head>
<body>
<form method="post" action="payconfigRelation.aspx">
<input type="hidden" name="action" value="edit" />
<input type="hidden" name="id" value="<%= id %>" />
卖家支付宝帐户：<input type="text" name="selleremail" value="<%= HttpUtility.HtmlAttributeEncode(tblPayalipayConfig.selleremail) %>" /><br/>
合作身份者ID：<input type="text" name="partner" value="<%= HttpUtility.HtmlAttributeEncode(tblPayalipayConfig.partner) %>" /><br/>
安全检验码：<input type="text" name="keys" value="<%= HttpUtility.HtmlAttributeEncode(tblPayalipayConfig.keys) %>" /><br/>
<input type="submit" value="保存" />
</form>
</body>
</html>
