<%@ Page Language="C#" AutoEventWireup="true" Inherits="_getMMSMobiles" %>
<html>
<head>
</head>
<body>
<form id="clientForm" name="clientForm" method="post" action="getMMSMobiles.aspx" runat="server">
<table cellSpacing="0" cellPadding="0" width="100%" border="0">
    <tr>
        <td colspan="2" valign="middle">
            <textarea name="mobile" style="border:1px solid #6E9FDE;width:250px;height:220px;" id="mobile"cols="30" ><%= Server.HtmlEncode(getmobile()) %></textarea>
        </td>
    </tr>
</table>
</form>
</body>
</html>
