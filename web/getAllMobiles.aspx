<%@ Page Language="C#" AutoEventWireup="true" Inherits="getAllMobiles" %>
<html>
<head><title>全部号码</title></head>
<body>
<form id="clientForm" method="post" action="getMobiles.aspx" runat="server">
<textarea name="mobile" id="mobile" cols="30" rows="15"><%= HttpUtility.HtmlEncode(getMobiles()) %></textarea>
</form>
</body>
</html>
