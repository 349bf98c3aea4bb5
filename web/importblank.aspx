<%@ Page Language="C#" AutoEventWireup="true" Inherits="importblank" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title></title>
</head>
<body>
<form id="clientForm" name="clientForm" method="post" action="importblank.aspx?action=upload" enctype="multipart/form-data" runat="server">
<table cellSpacing="0" cellPadding="0" width="100%" border="0">
    <tr>
        <td height="25" style="width:70px;" align="right">
			上传号码：
		</td>
		<td>
		    <input type="file" id="file1" name="upload" style="width:200px" runat="server" />
		    &nbsp;每行一个号码
		    <input type="submit" value="导入" />
		    
		</td>
    </tr>
</table>
</form>
</body>
</html>
