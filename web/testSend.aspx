<%@ Page Language="C#" AutoEventWireup="true" Inherits="testSend" %>
<html>
<head><meta charset="utf-8" /><title>测试通道</title></head>
<body>
<form id="clientForm" method="post" action="testSend.aspx" runat="server">
<input type="hidden" name="action" value="send" />
<input type="hidden" name="interfaceid" value="<%= HttpUtility.HtmlAttributeEncode(interfaceid) %>" />
<input type="hidden" name="interfacename" value="<%= HttpUtility.HtmlAttributeEncode(interfacename) %>" />
<input type="hidden" name="interfacetype" value="<%= HttpUtility.HtmlAttributeEncode(interfacetype) %>" />
<input type="hidden" name="username" value="<%= HttpUtility.HtmlAttributeEncode(username) %>" />
<input type="hidden" name="password" value="<%= HttpUtility.HtmlAttributeEncode(password) %>" />
<p>通道：<%= HttpUtility.HtmlEncode(interfacename) %></p>
手机号码(每行一个)：<br /><textarea name="mobile" rows="5" cols="30"></textarea><br />
内容：<br /><textarea name="msgcontent" rows="3" cols="30"></textarea><br />
<input type="submit" value="发送测试" />
</form>
</body>
</html>
