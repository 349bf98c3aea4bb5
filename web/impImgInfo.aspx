<%@ Page Language="C#" AutoEventWireup="true" Inherits="_impImgInfo" %>
<html>
<head><meta charset="utf-8" /><title>上传图片</title>
<script type="text/javascript">
function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<form id="clientForm" runat="server" method="post" action="impImgInfo.aspx?action=upload" enctype="multipart/form-data">
<input type="hidden" name="userid" value="<%: userid %>" />
图片附件 <input type="file" name="file1" id="file1" runat="server" /> <input type="submit" value="上传" /> 类型为jpg,gif,png,bmp，最大2M
</form>
</body>
</html>
