<%@ Page Language="C#" AutoEventWireup="true" Inherits="_smslogrepushs" %>
<html>
<head><meta charset="utf-8" /><title>手动重推状态</title></head>
<body>
<a href="smslogrepushsadd.aspx?action=adconfigsegsorts">添加手动重推状态</a>
<input type="button" value=" 删除 " onclick="delcheck()"/>
<table border="1">
<tr><th>通道</th><th>用户ID</th><th>任务ID</th><th>开始时间</th><th>结束时间</th><th>创建人</th><th>创建时间</th><th>已处理</th></tr>
<%= ViewState["smsList"] %>
</table>
<p><%= pageStr %></p>
<script type="text/javascript">
function delcheck() {
  var ids = [], boxes = document.getElementsByName('checkbox');
  for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
  if (ids.length > 0 && confirm('确定删除选中的手动重推状态？')) location.href = 'smslogrepushs.aspx?action=del&ids=' + ids.join(',');
}
</script>
</body>
</html>
