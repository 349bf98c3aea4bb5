<%@ Page Language="C#" AutoEventWireup="true" Inherits="_blackFile" %>
<html>
<head><meta charset="utf-8" /><title>黑名单文件</title>
<script type="text/javascript">
function delblack(name){if(confirm('确定删除吗?'))location.href='blackFile.aspx?action=del&FileName='+encodeURIComponent(name);}
</script>
</head>
<body>
<form id="Form1" runat="server" method="post" action="blackFile.aspx" enctype="multipart/form-data">
<input type="hidden" name="action" value="add" />
上传黑名单文件(txt)：<input type="file" id="file1" runat="server" /> <input type="submit" value="上传" />
</form>
<table border="1">
<tr><th>文件</th><th>操作</th></tr>
<%= ViewState["fileList"] %>
</table>
</body>
</html>
