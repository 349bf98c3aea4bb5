<%@ Page Language="C#" AutoEventWireup="true" Inherits="_payssteptws" %>
<html>
<head><meta charset="utf-8" /><title>确认充值</title></head>
<body>
<h3>确认充值</h3>
<p><%= HttpUtility.HtmlEncode(smstypes) %>充值 <%= paynums %>条，单价：<%= HttpUtility.HtmlEncode(userprice) %>，金额：<%= HttpUtility.HtmlEncode(money) %>元</p>
<form method="post" action="payssteptws.aspx">
<input type="hidden" name="action" value="charges" />
<input type="hidden" name="paytypecs" value="<%= HttpUtility.HtmlAttributeEncode(paytypecs) %>" />
<input type="hidden" name="paynums" value="<%= paynums %>" />
<input type="hidden" name="ids" value="<%= ids %>" />
支付方式：<select name="paystypes"><option value="alipays">支付宝</option></select>
<input type="submit" value="确认支付" />
</form>
<p><a href="paysstepons.aspx">返回</a></p>
</body>
</html>
