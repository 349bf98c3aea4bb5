<%@ Page Language="C#" AutoEventWireup="true" Inherits="userTransSub" %>
<html>
<head><title>转移下级</title></head>
<body>
<form method="post" action="usertranssub.aspx?action=send">
<input type="hidden" name="userid" value="<%= HttpUtility.HtmlAttributeEncode(userid) %>" />
<input type="hidden" name="transType" value="<%= HttpUtility.HtmlAttributeEncode(transType) %>" />
把客户 <%= HttpUtility.HtmlEncode(userid) %> 的下级转移给账号：<input type="text" name="account" />
<input type="submit" value=" 转移 " />
</form>
</body>
</html>
