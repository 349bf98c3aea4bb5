<%@ Page Language="C#" AutoEventWireup="true" Inherits="_impImgInfo" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title>上传图片</title>
    <script language="javascript" type="text/javascript">
        function Ok() {
            var form = document.getElementById("clientForm");
            form.action = "?action=upload";
            form.submit();
        }
    </script>
</head>
<body>
<form id="clientForm" name="clientForm" method="post" action="" enctype="multipart/form-data" runat="server">
<input type="hidden" name="userid" value="<%: Request["userid"] %>" />
<table cellSpacing="0" cellPadding="0" width="100%" border="0" style="border-bottom: 1px solid #CEE0EA;">
    <tr>
        <td height="25" style="width:90px;text-align:right;padding-bottom:5px;" align="right">
			图片附件：
		</td>
		<td>
		    <input id="file1" name="upload" type="file" style="width:200px;padding-bottom:5px;" runat="server" /> <input type="button" value="上 传"  class="button" onclick="Ok()" /> 类型为jpg,gif,png,bmp类型，最大允许上传2M
		</td>
    </tr>
</table>
</form>
</body>
</html>
