<%@ Page Language="C#" AutoEventWireup="true" Inherits="_importimg" %>
<html>
<head><meta charset="utf-8" /><title>选择图片</title>
</head>
<body>
<form id="clientForm" runat="server" method="post" action="importimg.aspx?action=upload" enctype="multipart/form-data">
<input type="hidden" name="frameid" value="<%: frameid %>" />
<input type="file" name="file1" id="file1" runat="server" /> <input type="submit" value="上传" />
</form>
<ul><%= ViewState["ImgList"] %></ul>
</body>
</html>
