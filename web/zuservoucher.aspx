<%@ Page Language="C#" AutoEventWireup="true" Inherits="_zuservoucher" %>
<html>
<head><meta charset="utf-8" /><title>号码下载量充值</title>
<script type="text/javascript">
function send(title, userid, url) { frames['dlg'].location = url + '?userid=' + userid; }
function locationframehref(url) { location.href = url; }
</script>
</head>
<body>
<h3>号码下载量充值</h3>
<form method="post" action="zuservoucher.aspx">
客户ID：<input type="text" name="suserid" value="<%= HttpUtility.HtmlAttributeEncode(suserid) %>" />
客户账号：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
联系人：<input type="text" name="realname" value="<%= HttpUtility.HtmlAttributeEncode(realname) %>" />
手机：<input type="text" name="mobile" value="<%= HttpUtility.HtmlAttributeEncode(mobile) %>" />
客户名称：<input type="text" name="company" value="<%= HttpUtility.HtmlAttributeEncode(company) %>" />
<input type="submit" value="查询" />
</form>
<table border="1">
<tr><th>客户ID</th><th>客户账号</th><th>客户名称</th><th>客户类型</th><th>下载量(总/剩余)</th><th>状态</th><th>手机</th><th>操作</th></tr>
<%= ViewState["userList"] %>
</table>
<p><%= pageStr %></p>
<iframe name="dlg" width="600" height="200" frameborder="0"></iframe>
</body>
</html>
