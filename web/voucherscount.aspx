<%@ Page Language="C#" AutoEventWireup="true" Inherits="_voucherscount" %>
<html>
<head><meta charset="utf-8" /><title>消费统计</title></head>
<body>
<h3>消费统计</h3>
<form method="post" action="voucherscount.aspx">
客户账号：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
操作账号：<input type="text" name="operaccount" value="<%= HttpUtility.HtmlAttributeEncode(operaccount) %>" />
客户名称：<input type="text" name="company" value="<%= HttpUtility.HtmlAttributeEncode(company) %>" />
类型：<input type="text" name="vouchertype" value="<%= HttpUtility.HtmlAttributeEncode(vouchertype) %>" />
<br/>
类别：<select name="ismms"><option value=""<%= ismms == "" ? " selected" : "" %>>全部</option><option value="0"<%= ismms == "0" ? " selected" : "" %>>短信</option><option value="1"<%= ismms == "1" ? " selected" : "" %>>彩信</option><option value="2"<%= ismms == "2" ? " selected" : "" %>>语音</option></select> 开始时间：<input type="text" name="starttime" value="<%= HttpUtility.HtmlAttributeEncode(starttime) %>" />
结束时间：<input type="text" name="endtime" value="<%= HttpUtility.HtmlAttributeEncode(endtime) %>" />
<input type="submit" value="查询" />
<button type="submit" formaction="excel/voucherscountexcel.aspx">导出</button>
</form>
<table border="1">
<tr><th>消费客户</th><% if (IsSms == "E") { %><th>短信充值</th><th>短信消费</th><th>短信扣费</th><th>短信失败返还</th><% } %><% if (IsMms == "E") { %><th>彩信充值</th><th>彩信消费</th><th>彩信扣费</th><th>彩信失败返还</th><% } %><% if (IsVms == "E") { %><th>语音充值</th><th>语音消费</th><th>语音扣费</th><th>语音失败返还</th><% } %></tr>
<%= ViewState["voucherList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
