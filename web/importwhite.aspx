<%@ Page Language="C#" AutoEventWireup="true" Inherits="importwhite" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title></title>
</head>
<body>
<form id="clientForm" name="clientForm" method="post" action="" enctype="multipart/form-data" runat="server">
<table cellSpacing="0" cellPadding="0" width="100%" border="0">
    <tr>
        <td height="25" style="width:70px;" align="right">
			上传号码：
		</td>
		<td>
		    <input id="file1" name="upload" type="file" style="width:200px" runat="server" />
		    &nbsp;每行一个号码
		</td>
    </tr>
</table>
</form>
<script language="javascript" type="text/javascript">
    function Ok() {
        document.forms[0].action = "importwhite.aspx?action=upload&id=<%= id %>";
        document.getElementById("clientForm").submit();
    }
</script>
</body>
</html>
