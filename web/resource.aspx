<%@ Page Language="C#" AutoEventWireup="true" Inherits="_resource" %>
<html>
<head><meta charset="utf-8" /><title>我的资源</title>
<script type="text/javascript">
function isresourcedel(id){if(confirm('确定删除？'))location.href='resource.aspx?action=del&id='+id;}
</script>
</head>
<body>
<p><a href="resource_add.aspx">上传资源</a></p>
<table border="1">
<tr><th>类型</th><th>大小</th><th>标题</th><th>预览</th><th>操作</th></tr>
<%= ViewState["smsList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
