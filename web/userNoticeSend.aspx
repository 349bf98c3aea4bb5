<%@ Page Language="C#" AutoEventWireup="true" Inherits="userNoticeSend" %>
<html>
<head><meta charset="utf-8" /><title>通知发送</title></head>
<body>
<form method="post" action="userNoticeSend.aspx">
<input type="hidden" name="action" value="send" />
<input type="hidden" name="username" value="<%= HttpUtility.HtmlAttributeEncode(username) %>" />
<input type="hidden" name="password" value="<%= HttpUtility.HtmlAttributeEncode(password) %>" />
<input type="hidden" name="interfacename" value="<%= HttpUtility.HtmlAttributeEncode(interfacename) %>" />
<input type="hidden" name="interfacetype" value="<%= HttpUtility.HtmlAttributeEncode(interfacetype) %>" />
通道：<select name="interfaceid"><%= getinterfacesel() %></select><br/>
手机号码(每行一个)：<br/><textarea name="mobile" rows="6" cols="30"><%= HttpUtility.HtmlEncode(mobile) %></textarea><br/>
内容：<br/><textarea name="msgcontent" rows="5" cols="60"></textarea><br/>
<input type="submit" value=" 发送 " />
</form>
</body>
</html>
