<%@ Page Language="C#" AutoEventWireup="true" Inherits="_paysstepons" %>
<html>
<head><meta charset="utf-8" /><title>在线充值</title></head>
<body>
<h3>在线充值</h3>
<p><%= HttpUtility.HtmlEncode(u.account) %> 短信余额：<%= u.point - u.isusedpoint %>条，单价：<%= u.price %>分</p>
<form method="post" action="payssteptwo.aspx">
套餐充值：<%= getprogrames() %>
<input type="submit" value="下一步" onclick="this.form.ids.value = this.form.groupid.value;" />
<input type="hidden" name="ids" value="" />
</form>
<form method="post" action="payssteptws.aspx">
<input type="hidden" name="paytypecs" value="2" />
按条数充值：<input type="text" name="paynums" value="<%= paynums %>" />条（每100条 <%= money %> 分）
<input type="submit" value="下一步" />
</form>
</body>
</html>
