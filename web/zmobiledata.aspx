<%@ Page Language="C#" AutoEventWireup="true" Inherits="_zmobiledata" %>
<html>
<head><meta charset="utf-8" /><title>号码数据</title>
<script type="text/javascript">
function dels(id){if(confirm("确定删除？"))location.href="zmobiledata.aspx?action=del&id="+id;}
function downsm(id){location.href="zmobiledata.aspx?action=downsm&id="+id;}
function locationhref(u){location.href=u;}
</script>
</head>
<body>
<p><a href="zmobiledataadd.aspx">添加数据</a> | <a href="zmobiledatagroup.aspx">数据分组</a></p>
<table border="1">
<tr><th>名称</th><th>号码数量</th><th>下载扣量</th><th>说明</th><th>客户</th><th>操作</th></tr>
<%= ViewState["fileresourceList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
