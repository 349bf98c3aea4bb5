<%@ Page Language="C#" AutoEventWireup="true" Inherits="_manager" %>
<html>
<head><title>员工管理</title>
<script type="text/javascript">
function delManager(url) { frames['dlg'].location = url; }
function send(title, payinfo, parentpayinfo, remainpoint, subremainpoint, userid, parentuserid, url) {
    frames['dlg'].location = url + '?payinfo=' + payinfo + '&parentpayinfo=' + parentpayinfo + '&remainpoint=' + remainpoint
        + '&subremainpoint=' + subremainpoint + '&userid=' + userid + '&parentuserid=' + parentuserid;
}
function locationframehref(url) { location.href = url; }
</script>
</head>
<body>
<form method="get" action="manager.aspx">
账号：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
姓名：<input type="text" name="realname" value="<%= HttpUtility.HtmlAttributeEncode(realname) %>" />
<input type="submit" value="查询" /> <% if (checkright(601)) { %><a href="manageradd.aspx">添加员工</a><% } %>
</form>
<table border="1">
<tr><th>账号</th><th>姓名</th><th>类型</th><% if (IsSms == "E") { %><th>短信</th><% } %><% if (IsMms == "E") { %><th>彩信</th><% } %><% if (IsVms == "E") { %><th>语音</th><% } %><th>付费方式</th><th>手机</th><th>操作</th></tr>
<%= ViewState["userList"] %>
</table>
<p><%= pageStr %></p>
<iframe name="dlg" width="600" height="200" frameborder="0"></iframe>
</body>
</html>
