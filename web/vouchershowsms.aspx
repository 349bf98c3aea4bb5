<%@ Page Language="C#" AutoEventWireup="true" Inherits="vouchershowsms" %>
<html>
<head><meta charset="utf-8" /><title>充值详情</title></head>
<body>
<h3>充值详情</h3>
<p><%= getshowtitles() %> <%= getvocherType() %></p>
<table border="1">
<tr><th>客户账号</th><th>操作账号</th><th>点数</th><th></th><th>单价</th><th>金额</th><th>时间</th><th>类别</th><th>类型</th><th>备注</th></tr>
<%= ViewState["voucherList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
