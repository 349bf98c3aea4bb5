<%@ Page Language="C#" AutoEventWireup="true" Inherits="_userSign" %>
<html>
<head><title>签名设置</title></head>
<body>
<form method="post" action="userSign.aspx?action=config">
签名：<input type="text" name="userSign" value="<%= HttpUtility.HtmlAttributeEncode(u.userSign) %>" /><br/>
使用个人签名：<input type="radio" name="usePersonSign" value="1"<% if (u.UsePersonSign == 1) { %> checked="checked"<% } %> />是
<input type="radio" name="usePersonSign" value="0"<% if (u.UsePersonSign != 1) { %> checked="checked"<% } %> />否<br/>
<input type="submit" value=" 保存 " />
</form>
</body>
</html>
