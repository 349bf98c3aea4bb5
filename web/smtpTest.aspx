<%@ Page Language="C#" AutoEventWireup="true" Inherits="smtpTest" %>
<html>
<head><meta charset="utf-8" /><title>邮件测试</title></head>
<body>
<form method="post" action="smtpTest.aspx?action=send">
FormEmail <input type="text" name="FormEmail" value="<%= HttpUtility.HtmlAttributeEncode(SmtpConfig.FormEmail + "") %>" /><br/>
FromName <input type="text" name="FromName" value="<%= HttpUtility.HtmlAttributeEncode(SmtpConfig.FromName + "") %>" /><br/>
SmtpName <input type="text" name="SmtpName" value="<%= HttpUtility.HtmlAttributeEncode(SmtpConfig.SmtpName + "") %>" /><br/>
SmtpPwd <input type="password" name="SmtpPwd" value="<%= HttpUtility.HtmlAttributeEncode(SmtpConfig.SmtpPwd + "") %>" /><br/>
SmtpHost <input type="text" name="SmtpHost" value="<%= HttpUtility.HtmlAttributeEncode(SmtpConfig.SmtpHost + "") %>" /><br/>
SmtpPort <input type="text" name="SmtpPort" value="<%= SmtpConfig.SmtpPort %>" /><br/>
UseSSL <input type="text" name="UseSSL" value="<%= SmtpConfig.UseSSL %>" /><br/>
SendAsync <input type="text" name="SendAsync" value="<%= SmtpConfig.SendAsync %>" /><br/>
email <input type="text" name="email" value="" /><br/>
<input type="submit" value=" 发送 " />
</form>
</body>
</html>
