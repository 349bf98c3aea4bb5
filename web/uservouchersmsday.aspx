<%@ Page Language="C#" AutoEventWireup="true" Inherits="_uservouchersmsday" %>
<html>
<head><meta charset="utf-8" /><title>短信充值日统计</title></head>
<body>
<h3>短信充值日统计</h3>
<form method="post" action="uservouchersmsday.aspx">
<input type="hidden" name="action" value="search" />
客户类型：<select name="accountType"><option value=""<%= accountType == "" ? " selected" : "" %>>全部客户</option><option value="4"<%= accountType == "4" ? " selected" : "" %>>直接客户</option><option value="5"<%= accountType == "5" ? " selected" : "" %>>间接客户</option></select>
计费方式：<select name="serviceuserid"><option value=""<%= billingtype == "" ? " selected" : "" %>>全部</option><option value="0"<%= billingtype == "0" ? " selected" : "" %>>计费成功</option><option value="1"<%= billingtype == "1" ? " selected" : "" %>>失败返还</option></select>
客户名称：<input type="text" name="company" value="<%= HttpUtility.HtmlAttributeEncode(company) %>" />
客户账号：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
归属客服：<input type="text" name="serviceaccount" value="<%= HttpUtility.HtmlAttributeEncode(serviceaccount) %>" />
<br/>
归属财务：<input type="text" name="financialaccount" value="<%= HttpUtility.HtmlAttributeEncode(financialaccount) %>" />
归属业务：<input type="text" name="businessaccount" value="<%= HttpUtility.HtmlAttributeEncode(businessaccount) %>" />
起始时间：<input type="text" name="starttime" value="<%= HttpUtility.HtmlAttributeEncode(starttime) %>" />
结束时间：<input type="text" name="endtime" value="<%= HttpUtility.HtmlAttributeEncode(endtime) %>" />
显示类型：<select name="statisshowType"><option value=""<%= statisshowType == "" ? " selected" : "" %>>整体充值显示</option><option value="0"<%= statisshowType == "0" ? " selected" : "" %>>单客户充值显示</option></select>
<input type="submit" value="查询" />
<button type="submit" formaction="excel/uservoucherexcel.aspx?action=downsmsday">导出</button>
</form>
<table border="1">
<tr><%= ViewState["getTitle"] %></tr>
<%= ViewState["countList"] %>
</table>
</body>
</html>
