<%@ Page Language="C#" AutoEventWireup="true" Inherits="interfacegroupRelationshow" %>
<html>
<head>
    <title></title>
</head>
<body>
<form id="clientForm" name="clientForm" method="post" action="interfacegroupRelationshow.aspx" runat="server">
<table cellSpacing="0" cellPadding="0" width="100%" border="0">
    <input type="hidden" name="IsMms" value="<%=IsMms %>" />
    <input id="interfaceGroupId"  type="hidden" value="<%=interfaceGroupId %>" name="interfaceGroupId" >

     <tr>
    <td style="padding-left:5px;line-height:20px;" width="80" align="right">全网：</td>
    <td align="left"><%=getInterface(1, IsMms) %></td>
    </tr>
    <tr>
    <td style="padding-left:5px;line-height:20px;" width="80"align="right">电信灵通：</td>
    <td align="left"><%=getInterface(5, IsMms) %></td>
    </tr>
    <tr>
    <td style="padding-left:5px;line-height:20px;" width="80"align="right">电信CDMA：</td>
    <td align="left"><%=getInterface(4, IsMms) %></td>
    </tr>
    <tr>
    <td style="padding-left:5px;line-height:20px;" width="80"align="right">移动：</td>
    <td align="left"><%=getInterface(2, IsMms) %></td>
    </tr>
    <tr>
    <td style="padding-left:5px;line-height:20px;" width="80"align="right">联通：</td>
    <td align="left"><%=getInterface(3, IsMms) %></td>
    </tr>
    
</table>
</form>
</body>
</html>
