<%@ Page Language="C#" AutoEventWireup="true" Inherits="_interface" %>
<html>
<head><meta charset="utf-8" /><title>通道管理</title>
<script type="text/javascript">
function deleteinterface(id) { if (confirm('确定删除通道' + id + '?')) location.href = 'interface.aspx?action=del&interfaceid=' + id; }
function setpriority(title, id) { frames['dlg'].location = 'setinterfacepriority.aspx?interfaceid=' + id; }
function send(title, id, name, account, password, status, type) {
    frames['dlg'].location = 'testSend.aspx?interfaceid=' + id + '&interfacename=' + encodeURIComponent(name) + '&username=' + encodeURIComponent(account)
        + '&password=' + encodeURIComponent(password) + '&interfacetype=' + type;
}
function stused(v) {
    var ids = [], c = document.getElementsByName('interfaceID');
    for (var i = 0; i < c.length; i++) if (c[i].checked) ids.push(c[i].value.split('|')[0]);
    location.href = 'interface.aspx?action=stused&stused=' + v + '&interfaceIDes=' + ids.join(',');
}
function locationframehref(url) { location.href = url; }
</script>
</head>
<body>
<form method="get" action="interface.aspx">
通道ID：<input type="text" name="interfaceIDs" value="<%= HttpUtility.HtmlAttributeEncode(interfaceIDs) %>" />
通道名称：<input type="text" name="interfaceName" value="<%= HttpUtility.HtmlAttributeEncode(interfaceName) %>" />
类型：<select name="interfaceType"><option value="">全部</option><option value="1">全网</option><option value="2">移动</option><option value="3">联通</option><option value="4">电信CDMA</option><option value="5">电信灵通</option></select>
业务：<select name="isMMS"><option value="">全部</option><option value="0">短信</option><option value="1">彩信</option><option value="2">语音</option></select>
状态：<select name="Statuse"><option value="">全部</option><option value="1">启用</option><option value="2">停用</option></select>
归属：<select name="manageuserid"><%= getUserselectList() %></select>
<input type="submit" value="查询" />
<% if (checkright(611)) { %><a href="interfaceadd.aspx">添加通道</a><% } %>
<% if (checkright(612)) { %><input type="button" value="启用选中" onclick="stused(1)" /> <input type="button" value="停用选中" onclick="stused(2)" /><% } %>
</form>
<table border="1">
<tr><th>ID</th><th>通道名称</th><% if (checkright(6111)) { %><th>余额</th><% } %><% if (checkright(6101)) { %><th>归属</th><% } %><th>最大</th><th>阈值</th><th>业务</th><th>类型</th><th>日限量</th><th>状态</th><th>错误码</th><th>优先级</th><th>上行</th><th>长短信</th><th>操作</th></tr>
<%= ViewState["interfaceList"] %>
</table>
<p><%= pageStr %></p>
<iframe name="dlg" width="600" height="300" frameborder="0"></iframe>
</body>
</html>
