<%@ Page Language="C#" AutoEventWireup="true" Inherits="numberdepository" %>
<html>
<head><meta charset="utf-8" /><title>号码库</title>
<script type="text/javascript">
function del(id) { if (confirm('确定删除？')) location.href = 'numberdepository.aspx?action=del&id=' + id; }
function areas(city, target) {
  var x = new XMLHttpRequest();
  x.open('GET', 'numberdepository.aspx?action=area&city=' + city, true);
  x.onload = function () {
    var s = document.getElementsByName(target)[0], list = JSON.parse(x.responseText);
    s.options.length = 1;
    for (var i = 0; i < list.length; i++) s.options.add(new Option(list[i].Name, list[i].Id));
  };
  x.send();
}
</script>
</head>
<body onload="areas(0, 'city')">
<form method="get" action="numberdepository.aspx">
城市：<select name="city" onchange="areas(this.value, 'area')"><option value="0">全部</option></select>
区域：<select name="area" onchange="areas(this.value, 'park')"><option value="0">全部</option></select>
商圈：<select name="park"><option value="0">全部</option></select><br/>
年龄：<input name="age1" size="4" />-<input name="age2" size="4" />
消费：<input name="amount1" size="6" />-<input name="amount2" size="6" />
运营商：<select name="isp"><option value="0">全部</option><option value="1">移动</option><option value="2">联通</option><option value="3">电信</option></select>
性别：<select name="sex"><option value="0">全部</option><option value="1">男性</option><option value="2">女性</option></select><br/>
字段：<input name="columnName" size="10" /> 包含：<input name="keyword" />
<input type="submit" value=" 查询 " />
</form>
<table border="1">
<tr><th>号码</th><th>城市</th><th>区域</th><th>商圈</th><th>消费</th><th>运营商</th><th>地址</th><th>性别</th><th>年龄</th><th>号段</th><th>扩展字段/操作</th></tr>
<%= ViewState["list"] %>
</table>
<p><%= PageStr %></p>
<p><a href="numberdepository.aspx?action=truncateData" onclick="return confirm('确定清空号码库？')">清空号码库</a>
<a href="numberdepository.aspx?action=truncateArea" onclick="return confirm('确定清空地区？')">清空地区</a></p>
</body>
</html>
