<%@ page language="C#" autoeventwireup="true" enableSessionState="True" inherits="impexcel" %>
<!DOCTYPE html>
<html>
<head>
    <title></title>
	<link href="css/style.css" media="all" type="text/css" rel="stylesheet" />
    <style type="text/css">
        body {
            background:#FFF;
        }
    </style>
</head>
<body>
    <form id="clientForm" enctype="multipart/form-data" method="post" action="impexcel.aspx?action=upload"  runat="server" name="clientForm">
        <table cellSpacing="0" cellPadding="0" width="100%" border="0">
            <tr>
                <td height="25" style="width:70px;" align="right">
			上传号码：
		</td>
		<td>
		    <input name="upload" style="width:200px" id="file1" type="file" runat="server" />
		    &nbsp;每行一个号码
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
