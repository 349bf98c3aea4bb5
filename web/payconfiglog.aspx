<%@ Page Language="C#" AutoEventWireup="true" Inherits="_payconfiglog" %>
<html>
<head><meta charset="utf-8" /><title>支付记录</title></head>
<body>
<h3>支付记录</h3>
<form method="post" action="payconfiglog.aspx">
客户账号：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
订单状态：<select name="issend"><option value="">全部</option><option value="1"<%= issend == "1" ? " selected" : "" %>>订单创建</option><option value="2"<%= issend == "2" ? " selected" : "" %>>订单支付成功</option><option value="3"<%= issend == "3" ? " selected" : "" %>>订单支付失败</option><option value="4"<%= issend == "4" ? " selected" : "" %>>其他</option></select><br/>
客户名称：<input type="text" name="company" value="<%= HttpUtility.HtmlAttributeEncode(company) %>" />
起始时间：<input type="text" name="starttime" value="<%= HttpUtility.HtmlAttributeEncode(starttime) %>" />
结束时间：<input type="text" name="endtime" value="<%= HttpUtility.HtmlAttributeEncode(endtime) %>" />
<input type="submit" value="查询" />
</form>
<table border="1">
<tr><th>ID</th><th>客户账号</th><th>客户名称</th><th>联系人</th><th>订单状态</th><th>金额</th><th>点数</th><th>类型</th><th>创建时间</th><th>下载</th><% if (checkright(231) || checkright(232)) { %><th>操作</th><% } %></tr>
<%= ViewState["taskList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
