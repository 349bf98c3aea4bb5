<%@ Page Language="C#" AutoEventWireup="true" Inherits="_programgroup" %>
<html>
<head><meta charset="utf-8" /><title>套餐组管理</title>
<script type="text/javascript">
function optRelationUrl(title, u) { frames['dlg'].location = u; }
function opttranstoRelationUrl(title, u) { frames['dlg'].location = u; }
function showInterface(id) { var e = document.getElementById(id); e.style.display = e.style.display == 'none' ? '' : 'none'; }
function locationframehref(url) { location.href = url; }
function optdel() { var ids = [], c = document.getElementsByName('checkbox'); for (var i = 0; i < c.length; i++) if (c[i].checked) ids.push(c[i].value); location.href = 'programgroup.aspx?action=del&packageGroupId=' + ids.join(','); }
</script>
</head>
<body>
<form method="get" action="programgroup.aspx">
套餐组名称：<input type="text" name="packageGroupName" value="<%= HttpUtility.HtmlAttributeEncode(packageGroupName) %>" />
<input type="submit" value="查询" />
<% if (checkright(300101)) { %><a href="programgroupadd.aspx">新增套餐组</a><% } %>
<input type="button" value="删除选中" onclick="optdel()" />
</form>
<table border="1">
<tr><th>套餐组ID</th><th>套餐组名称</th><th>备注</th><th>描述(客户可见)</th><th>操作</th></tr>
<%= ViewState["PackagegroupList"] %>
</table>
<p><%= pageStr %></p>
<iframe name="dlg" width="700" height="400" frameborder="0"></iframe>
</body>
</html>
