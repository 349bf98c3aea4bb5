<%@ Page Language="C#" AutoEventWireup="true" Inherits="_mmsdraft" %>
<html>
<head><meta charset="utf-8" /><title>彩信草稿</title>
<script type="text/javascript">
function isdelmms(id){if(confirm('确定删除？'))location.href='mmsdraft.aspx?action=del&mmsid='+id;}
function showmmsinfos(name,id){location.href='mmssend.aspx?act=importmms&mmsid='+id;}
</script>
</head>
<body>
<p><a href="mmssend.aspx?act=init">新建彩信</a> | <a href="mmsdraftadd.aspx">添加草稿</a></p>
<table border="1">
<tr><th>彩信主题</th><th>彩信大小</th><th>创建时间</th><th>操作</th></tr>
<%= ViewState["smsList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
