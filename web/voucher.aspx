<%@ Page Language="C#" AutoEventWireup="true" Inherits="_voucher" %>
<html>
<head><meta charset="utf-8" /><title>我的消费记录</title></head>
<body>
<h3>我的消费记录</h3>
<form method="post" action="voucher.aspx">
类别：<select name="ismms"><option value=""<%= ismms == "" ? " selected" : "" %>>全部</option><option value="0"<%= ismms == "0" ? " selected" : "" %>>短信</option><option value="1"<%= ismms == "1" ? " selected" : "" %>>彩信</option><option value="2"<%= ismms == "2" ? " selected" : "" %>>语音</option></select> 范围：<select name="vtype"><option value=""<%= Request["vtype"] == "" ? " selected" : "" %>>全部</option><option value="0"<%= Request["vtype"] == "0" ? " selected" : "" %>>充值</option><option value="1"<%= Request["vtype"] == "1" ? " selected" : "" %>>消费</option></select>
类型：<input type="text" name="vouchertype" value="<%= HttpUtility.HtmlAttributeEncode(vouchertype) %>" />
开始时间：<input type="text" name="starttime" value="<%= HttpUtility.HtmlAttributeEncode(starttime) %>" />
结束时间：<input type="text" name="endtime" value="<%= HttpUtility.HtmlAttributeEncode(endtime) %>" />
<input type="submit" value="查询" />
<button type="submit" formaction="excel/vouchermecountexcel.aspx">导出统计</button>
</form>
<table border="1">
<tr><th>账号</th><th>操作账号</th><th>点数</th><th>余额</th><th>时间</th><th>类别</th><th>类型</th></tr>
<%= ViewState["voucherList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
