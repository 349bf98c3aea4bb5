<%@ Page Language="C#" AutoEventWireup="true" Inherits="_newstips" %>
<html>
<head><meta charset="utf-8" /><title>提醒管理</title>
<script type="text/javascript">
function delcs(id) { if (confirm('确定删除？')) location.href = 'newstips.aspx?action=del&newid=' + id; }
function delcheck() {
  var ids = [], boxes = document.getElementsByName('checkbox');
  for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
  if (ids.length > 0 && confirm('确定删除选中的提醒？')) location.href = 'newstips.aspx?action=delcheck&newid=' + ids.join(',');
}
</script>
</head>
<body>
<form method="get" action="newstips.aspx">
<label>发布账号：</label><input id="account" name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" type="text" />
<label>查看账号：</label><input id="seeaccount" name="seeaccount" value="<%= HttpUtility.HtmlAttributeEncode(seeaccount) %>" type="text" />
<input type="submit" value=" 查询 " /> <a href="newstipsadd.aspx">添加提醒</a>
</form>
<table border="1">
<tr><th>标题</th><th>发布人</th><th>类型</th><th>操作</th></tr>
<%= ViewState["newsList"] %>
</table>
<p><input type="button" value="删除选中" onclick="delcheck()" /></p>
<p><%= pageStr %></p>
</body>
</html>
