<%@ Page Language="C#" AutoEventWireup="true" Inherits="userTransParentSub" %>
<html>
<head><title>切换上级</title></head>
<body>
<form id="clientForm" runat="server" method="post" action="usertransparentsub.aspx?action=send">
<input type="hidden" name="userid" value="<%= HttpUtility.HtmlAttributeEncode(userid) %>" />
<input type="hidden" name="transType" value="<%= HttpUtility.HtmlAttributeEncode(transType) %>" />
把客户 <%= HttpUtility.HtmlEncode(userid) %> 的上级切换为账号：<input type="text" name="account" />
<input type="submit" value=" 切换 " />
</form>
</body>
</html>
