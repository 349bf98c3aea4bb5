<%@ Page Language="C#" AutoEventWireup="true" Inherits="importkeyword" %>
<html>
<head>
    <title></title>
</head>
<body>
<form id="clientForm" name="clientForm" method="post" action="importkeyword.aspx?action=upload" enctype="multipart/form-data" runat="server">
<table cellSpacing="0" cellPadding="0" width="100%" border="0">
    <tr>
        <td height="25" style="width:70px;" align="right">
			上传：
		</td>
		<td>
		    <input type="file" id="file1" name="upload" style="width:200px" runat="server" />
		    &nbsp;每行一个屏蔽词
		</td>
    </tr>
</table>
</form>
<script language="javascript" type="text/javascript">
    function Ok() {
        document.getElementById("clientForm").submit();
    }
</script>
</body>
</html>
