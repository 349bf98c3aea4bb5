<%@ Page Language="C#" AutoEventWireup="true" Inherits="_payssteptwo" %>
<html>
<head><meta charset="utf-8" /><title>确认充值</title></head>
<body>
<h3>确认充值</h3>
<% if (packages != null) { %>
<p>套餐：<%= HttpUtility.HtmlEncode(packages.packageinfo) %>，<%= packages.point %>条，<%= packages.money %>元</p>
<form method="post" action="payssteptwo.aspx">
<input type="hidden" name="action" value="charges" />
<input type="hidden" name="ids" value="<%= ids %>" />
支付方式：<select name="paystypes"><option value="alipays">支付宝</option></select>
<input type="submit" value="确认支付" />
</form>
<% } %>
<p><a href="paysstepons.aspx">返回</a></p>
</body>
</html>
