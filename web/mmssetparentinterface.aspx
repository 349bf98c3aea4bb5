<%@ Page Language="C#" AutoEventWireup="true" Inherits="mmssetparentinterface" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title></title>
</head>
<body>
<form id="clientForm" name="clientForm" method="post" action="mmssetparentinterface.aspx" runat="server">
<table cellSpacing="0" cellPadding="0" width="100%" border="0">
    <input id="taskid"  type="hidden" value="<%: taskid %>" name="taskid" >
    <input type="hidden" name="action" value="set" />
    <tr>
        <td height="35" width="90" align="right">
            通道：
        </td>
        <td valign="middle">
           <%= getInterface() %>
        </td>
    </tr>
</table>
<input type="submit" value="确定" />
</form>
</body>
</html>
