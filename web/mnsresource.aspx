<%@ Page Language="C#" AutoEventWireup="true" Inherits="mnsresource" %>
<html>
<head><meta charset="utf-8" /><title>手机报资源</title>
<script type="text/javascript">
function delmnss(id){if(confirm('确定删除？'))location.href='mnsresource.aspx?action=del&mmsid='+id;}
function showmmsinfos(name,id){location.href='mnssend.aspx?act=importmms&mmsid='+id;}
</script>
</head>
<body>
<p><a href="mnsresourceadd.aspx">添加手机报</a></p>
<table border="1">
<%= ViewState["smsList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
