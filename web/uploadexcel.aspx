<%@ Page Language="C#" AutoEventWireup="true" Inherits="_uploadexcel" Debug="true" clientTarget="UpLevel"%>

<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Text" %>
<%@ Import Namespace="Common" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Diagnostics" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN"
"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml" >
<head>
    <title></title>
    <link href="css/stylesheet.css" type="text/css" rel="stylesheet" />
    <script type="text/javascript" src="js/jquery.js"></script>
    <script type="text/javascript" src="js/ajax.js"></script>
    <script type="text/javascript" src="js/global.js"></script>
    <script type="text/javascript" src="js/prototype.new.js"></script>

    <script type="text/javascript" src="js/jscal2.js"></script>
    <script type="text/javascript" src="js/cn.js"></script>
    <link type="text/css" rel="stylesheet" href="css/jscal2.css" />
    <link type="text/css" rel="stylesheet" href="css/border-radius.css" />
    <link type="text/css" rel="stylesheet" href="css/reduce-spacing.css" />
    <link type="text/css" rel="stylesheet" href="css/steel.css" />


</head>
<body   leftMargin="0" topMargin="0" rightMargin="0">
<form id="clientForm" name="clientForm" method="post" action="uploadexcel.aspx?action=upload" enctype="multipart/form-data" runat="server">
<table cellSpacing="0" cellPadding="0" width="100%" border="0">
    <tr>
        <td height="25" style="width:70px;" align=right>
			上传号码：
            <input type="hidden" name="uploadtypes" ID="uploadtypes" value="<%=HttpUtility.HtmlAttributeEncode(uploadtypes)%>" />
            <input type="hidden" name="retsstatus" ID="retsstatus" value="<%=HttpUtility.HtmlAttributeEncode(retsstatus)%>" />
		</td>
		<td>
		    <input style="width:200px" type="file" id="file1" name="upload" runat="server" />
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
