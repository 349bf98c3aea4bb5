<%@ Page Language="C#" AutoEventWireup="true" Inherits="_hisuser" %>
<html>
<head><title>已删除客户</title>
<script type="text/javascript">
function opt(url) {
    var a = [], boxes = document.getElementsByName('checkbox');
    for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) a.push(boxes[i].value);
    if (a.length == 0) { alert('请选择客户'); return; }
    location.href = url + a.join(',');
}
</script>
</head>
<body>
<form method="post" action="hisuser.aspx">
客户ID：<input name="suserid" value="<%= HttpUtility.HtmlEncode(suserid) %>" />
客户账号：<input name="account" value="<%= HttpUtility.HtmlEncode(account) %>" />
联系人名称：<input name="realname" value="<%= HttpUtility.HtmlEncode(realname) %>" />
客户手机：<input name="mobile" value="<%= HttpUtility.HtmlEncode(mobile) %>" />
客户名称：<input name="company" value="<%= HttpUtility.HtmlEncode(company) %>" /><br/>
短信余量大等于：<input name="sleavepoint" value="<%= HttpUtility.HtmlEncode(sleavepoint) %>" />
彩信余量大等于：<input name="sleavemmspoint" value="<%= HttpUtility.HtmlEncode(sleavemmspoint) %>" />
业务员名称：<input name="businessaccount" value="<%= HttpUtility.HtmlEncode(businessaccount) %>" />
客户状态：<select name="suisuse"><option value="">全部</option><option value="0"<%= suisuse == "0" ? " selected" : "" %>>停用</option><option value="1"<%= suisuse == "1" ? " selected" : "" %>>启用</option></select>
短信通道组：<input name="smsinterfacegroup" value="<%= HttpUtility.HtmlEncode(smsinterfacegroup) %>" />
彩信通道组：<input name="mmsinterfacegroup" value="<%= HttpUtility.HtmlEncode(mmsinterfacegroup) %>" />
客户归属组：<input name="usergroupses" value="<%= HttpUtility.HtmlEncode(usergroupses) %>" />
<input type="submit" value="查询" />
<input type="button" onclick="opt('hisuser.aspx?action=reset&userid=');" value="恢复" />
<input type="button" onclick="if (confirm('确定彻底删除所选客户吗？')) opt('hisuser.aspx?action=del&userid=');" value="彻底删除" />
</form>
<table border="1">
<tr><th>客户ID</th><th>账号</th><th>客户名称</th><th>上级</th><th>联系人</th><th>付费方式</th><th>计费方式</th><th>短信</th><th>剩余</th><th>电话</th><th>手机</th><th>QQ</th><th>邮箱</th><th>操作</th></tr>
<%= ViewState["userList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
