<%@ Page Language="C#" AutoEventWireup="true" Inherits="_vipuser" %>
<html>
<head><title>VIP客户</title>
<script type="text/javascript">
function send(title, payinfo, parentpayinfo, remainpoint, subremainpoint, userid, parentuserid, url) {
    frames['dlg'].location = url + '?payinfo=' + payinfo + '&parentpayinfo=' + parentpayinfo + '&remainpoint=' + remainpoint
        + '&subremainpoint=' + subremainpoint + '&userid=' + userid + '&parentuserid=' + parentuserid;
}
function locationframehref(url) { location.href = url; }
</script>
</head>
<body>
<form method="get" action="vipuser.aspx">
手机：<input type="text" name="mobile" value="<%= HttpUtility.HtmlAttributeEncode(mobile) %>" />
客户名称：<input type="text" name="company" value="<%= HttpUtility.HtmlAttributeEncode(company) %>" />
联系人：<input type="text" name="realname" value="<%= HttpUtility.HtmlAttributeEncode(realname) %>" />
<input type="submit" value="查询" />
</form>
<table border="1">
<tr><th>ID</th><th>客户名称</th><th>账号</th><th>联系人</th><th>短信</th><th>彩信</th><th>手机</th><th>操作</th></tr>
<%= ViewState["userList"] %>
</table>
<p><%= pageStr %></p>
<iframe name="dlg" width="600" height="200" frameborder="0"></iframe>
</body>
</html>
