<%@ Page Language="C#" AutoEventWireup="true" Inherits="payconfig" %>
<html>
<head><meta charset="utf-8" /><title>支付配置</title>
<script type="text/javascript">
function locationframehref(url) { location.href = url; }
</script>
</head>
<body>
<h3>支付配置</h3>
<table border="1">
<tr><th>ID</th><th>支付方式</th><th>卖家支付宝帐户</th><th>合作身份者ID</th><th>状态</th><th>操作</th></tr>
<tr><td><%= tblPayalipayConfig.id %></td><td>支付宝</td><td><%= HttpUtility.HtmlEncode(tblPayalipayConfig.selleremail) %></td><td><%= HttpUtility.HtmlEncode(tblPayalipayConfig.partner) %></td>
<td><%= tblPayalipayConfig.isused == 1 ? "启用" : "未启用" %></td>
<td><a href="payconfig.aspx?action=payconfig&amp;id=<%= tblPayalipayConfig.id %>&amp;isused=<%= tblPayalipayConfig.isused == 1 ? 2 : 1 %>"><%= tblPayalipayConfig.isused == 1 ? "停用" : "启用" %></a>
| <a href="payconfigRelation.aspx?id=<%= tblPayalipayConfig.id %>" target="dlg">配置</a></td></tr>
</table>
<p><a href="payconfiglog.aspx">支付记录</a></p>
<iframe name="dlg" width="600" height="200" frameborder="0"></iframe>
</body>
</html>
