<%@ Page Language="C#" AutoEventWireup="true" Inherits="_configsegsorts" %>
<html>
<head><meta charset="utf-8" /><title>号段强制分流</title>
<script type="text/javascript">
function delcheck() {
  var ids = [], boxes = document.getElementsByName('checkbox');
  for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
  if (ids.length > 0 && confirm('确定删除选中的号段强制分流？')) location.href = 'configsegsorts.aspx?action=del&ids=' + ids.join(',');
}
</script>
</head>
<body>
<% if (checkright(601801)) { %><a href="configsegsortsadd.aspx?action=adconfigsegsorts">添加号段强制分流</a><% } %>
<form method="post" action="configsegsorts.aspx">
<label>号码：</label><input name="whiteContent" value="<%= HttpUtility.HtmlAttributeEncode(whiteContent) %>" />
<label>客户账号：</label><input name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" />
<label>公司：</label><input name="company" value="<%= HttpUtility.HtmlAttributeEncode(Company) %>" />
<input type="submit" value=" 搜索 " />
</form>
<table border="1">
<tr><th>下发通道--强制分流通道(电信/联通)</th><th>客户白名单</th><th>数量</th><th>操作</th></tr>
<%= ViewState["smsList"] %>
</table>
<p><input type="button" value="删除选中" onclick="delcheck()" /></p>
<p><%= pageStr %></p>
</body>
</html>
