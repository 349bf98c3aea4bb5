<%@ Page Language="C#" AutoEventWireup="true" Inherits="_resource_add" %>
<html>
<head><meta charset="utf-8" /><title>上传资源</title>
</head>
<body>
<form id="clientForm" runat="server" method="post" action="resource_add.aspx?action=upload" enctype="multipart/form-data">
<p>类型 <select name="type"><option value="0">图片</option><option value="1">声音</option><option value="2">图像</option></select></p>
<p>标题 <input type="text" name="upfilenames" id="upfilenames" runat="server" /></p>
<p>文件 <input type="file" name="file1" id="file1" runat="server" /></p>
<p><input type="submit" value="上传" /></p>
</form>
<p><a href="resource.aspx">我的资源</a></p>
</body>
</html>
