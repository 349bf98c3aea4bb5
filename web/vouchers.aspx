<%@ Page Language="C#" AutoEventWireup="true" Inherits="_vouchers" %>
<html>
<head><meta charset="utf-8" /><title>充值消费记录</title></head>
<body>
<h3>充值消费记录</h3>
<form method="post" action="vouchers.aspx">
客户账号：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
操作账号：<input type="text" name="operaccount" value="<%= HttpUtility.HtmlAttributeEncode(operaccount) %>" />
客户名称：<input type="text" name="company" value="<%= HttpUtility.HtmlAttributeEncode(company) %>" />
类型：<input type="text" name="vouchertype" value="<%= HttpUtility.HtmlAttributeEncode(vouchertype) %>" />
<br/>
类别：<select name="ismms"><option value=""<%= ismms == "" ? " selected" : "" %>>全部</option><option value="0"<%= ismms == "0" ? " selected" : "" %>>短信</option><option value="1"<%= ismms == "1" ? " selected" : "" %>>彩信</option><option value="2"<%= ismms == "2" ? " selected" : "" %>>语音</option></select> 范围：<select name="vtype"><option value=""<%= Request["vtype"] == "" ? " selected" : "" %>>全部</option><option value="0"<%= Request["vtype"] == "0" ? " selected" : "" %>>充值消费</option><option value="1"<%= Request["vtype"] == "1" ? " selected" : "" %>>其他</option></select>
开始时间：<input type="text" name="starttime" value="<%= HttpUtility.HtmlAttributeEncode(starttime) %>" />
结束时间：<input type="text" name="endtime" value="<%= HttpUtility.HtmlAttributeEncode(endtime) %>" />
<input type="submit" value="查询" />
<button type="submit" formaction="excel/vouchersexcel.aspx">导出</button>
</form>
<table border="1">
<tr><th>客户账号</th><th>操作账号</th><th>实际操作账号</th><th>点数</th><th>余额</th><th>时间</th><th>类别</th><th>类型</th><th>备注</th></tr>
<%= ViewState["voucherList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
