<%@ Page Language="C#" AutoEventWireup="true" Inherits="_subuser" %>
<html>
<head><title>下级客户</title>
<script type="text/javascript">
var query = '<%= HttpUtility.JavaScriptStringEncode(param.Replace("rw10", "=").Replace("lornenix", "&").Replace("cylaniastr=", "")) %>';
function ids() {
    var a = [], boxes = document.getElementsByName('checkbox');
    for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) a.push(boxes[i].value);
    return a.join(',');
}
function opt(url) { var s = ids(); if (s == '') { alert('请选择客户'); return; } location.href = url + s + '&' + query; }
function optdel(url) { if (confirm('确定删除所选客户吗？')) opt(url); }
function send(title, payinfo, parentpayinfo, remainpoint, subremainpoint, userid, parentuserid, url) {
    frames['dlg'].location = url + '?payinfo=' + payinfo + '&parentpayinfo=' + parentpayinfo + '&remainpoint=' + remainpoint
        + '&subremainpoint=' + subremainpoint + '&userid=' + userid + '&parentuserid=' + parentuserid + '&<%= HttpUtility.JavaScriptStringEncode(param) %>';
}
function transtips(title, userid) { frames['dlg'].location = 'usertranssub.aspx?transType=2&userid=' + userid; }
function transparenttips(title, userid) { frames['dlg'].location = 'usertransparentsub.aspx?transType=2&userid=' + userid; }
function setchilduserrights(cuserid) {
    if (confirm('你确定要同步该用户权限给他的下级用户吗？')) location.href = 'subuser.aspx?action=setchildrights&cuserid=' + cuserid + '&' + query;
}
function locationframehref(url) { location.href = url; }
</script>
</head>
<body>
<% if (userinfo != null) { %><p>上级客户：<%= HttpUtility.HtmlEncode(userinfo.company) %>—<%= HttpUtility.HtmlEncode(userinfo.account) %> <a href="#" onclick="history.back();return false;">返回</a></p><% } %>
<form method="post" action="subuser.aspx">
<input type="hidden" name="userid" value="<%= HttpUtility.HtmlEncode(userid) %>" />
客户ID：<input name="suserid" value="<%= HttpUtility.HtmlEncode(suserid) %>" />
客户账号：<input name="account" value="<%= HttpUtility.HtmlEncode(account) %>" />
短信余量大等于：<input name="sleavepoint" value="<%= HttpUtility.HtmlEncode(sleavepoint) %>" />
联系人名称：<input name="realname" value="<%= HttpUtility.HtmlEncode(realname) %>" /><br/>
上级账号：<input name="paccount" value="<%= HttpUtility.HtmlEncode(paccount) %>" />
客户名称：<input name="company" value="<%= HttpUtility.HtmlEncode(company) %>" />
彩信余量大等于：<input name="sleavemmspoint" value="<%= HttpUtility.HtmlEncode(sleavemmspoint) %>" />
业务员名称：<input name="businessaccount" value="<%= HttpUtility.HtmlEncode(businessaccount) %>" /><br/>
短信余量小等于：<input name="minsmspoint" value="<%= HttpUtility.HtmlEncode(minsmspoint) %>" />
彩信余量小等于：<input name="minmmspoint" value="<%= HttpUtility.HtmlEncode(minmmspoint) %>" />
客户状态：<select name="suisuse"><option value="">全部</option><option value="0"<%= suisuse == "0" ? " selected" : "" %>>停用</option><option value="1"<%= suisuse == "1" ? " selected" : "" %>>启用</option></select>
是否审核：<select name="isaudit"><option value="">全部</option><option value="0"<%= isaudit == "0" ? " selected" : "" %>>不审核</option><option value="1"<%= isaudit == "1" ? " selected" : "" %>>审核</option></select><br/>
活跃小于时间：<input name="starttime" value="<%= HttpUtility.HtmlEncode(starttime) %>" />
活跃大于时间：<input name="endtime" value="<%= HttpUtility.HtmlEncode(endtime) %>" /><br/>
短信通道组：<select name="smsinterfacegroup"><%= getInterfacegroupList(0) %></select>
彩信通道组：<select name="mmsinterfacegroup"><%= getInterfacegroupList(1) %></select>
客户归属组：<select name="usergroupses"><%= getCustomgroup() %></select>
客户手机：<input name="mobile" value="<%= HttpUtility.HtmlEncode(mobile) %>" />
强制通道：<select name="useForceInterface"><option value="">全部</option><option value="0"<%= useForceInterface == "0" ? " selected" : "" %>>已停用</option><option value="1"<%= useForceInterface == "1" ? " selected" : "" %>>已启用</option></select>
<input type="submit" value="查询" />
<% if (checkright(427)) { %><input type="button" onclick="opt('subuser.aspx?action=use&ids=');" value="启用" /><% } %>
<% if (checkright(429)) { %><input type="button" onclick="optdel('subuser.aspx?action=del&ids=');" value="删除" /><% } %>
<% if (checkright(428)) { %><input type="button" onclick="opt('subuser.aspx?action=nouse&ids=');" value="停用" /><% } %>
</form>
<table border="1">
<tr><th>客户ID</th><th>客户账号</th><th>上级账号</th><th>客户名称</th><th>联系人</th><% if (IsSms == "E") { %><th>短信/剩余/返还</th><% } %><% if (IsMms == "E") { %><th>彩信/剩余/返还</th><% } %><% if (IsVms == "E") { %><th>语音/剩余/返还</th><% } %><th>状态</th><th>归属业务员</th><th>创建时间</th><th>活跃时间</th><th>操作</th></tr>
<%= ViewState["userList"] %>
</table>
<p><%= pageStr %></p>
<iframe name="dlg" width="600" height="200" frameborder="0"></iframe>
</body>
</html>
