<%@ Page Language="C#" AutoEventWireup="true" Inherits="_alarmConfig" %>
<html>
<head><meta charset="utf-8" /><title>告警设置</title></head>
<body>
<form method="post" action="alarmConfig.aspx">
IsUse <input type="text" name="IsUse" value="<%= SmtpConfig.IsUse %>" /><br/>
FormEmail <input type="text" name="FormEmail" value="<%= HttpUtility.HtmlAttributeEncode(SmtpConfig.FormEmail + "") %>" /><br/>
FromName <input type="text" name="FromName" value="<%= HttpUtility.HtmlAttributeEncode(SmtpConfig.FromName + "") %>" /><br/>
SmtpName <input type="text" name="SmtpName" value="<%= HttpUtility.HtmlAttributeEncode(SmtpConfig.SmtpName + "") %>" /><br/>
SmtpPwd <input type="password" name="SmtpPwd" value="<%= HttpUtility.HtmlAttributeEncode(SmtpConfig.SmtpPwd + "") %>" /><br/>
SmtpHost <input type="text" name="SmtpHost" value="<%= HttpUtility.HtmlAttributeEncode(SmtpConfig.SmtpHost + "") %>" /><br/>
SmtpPort <input type="text" name="SmtpPort" value="<%= SmtpConfig.SmtpPort %>" /><br/>
UseSSL <input type="text" name="UseSSL" value="<%= SmtpConfig.UseSSL %>" /><br/>
SendAsync <input type="text" name="SendAsync" value="<%= SmtpConfig.SendAsync %>" /><br/>
mobile <input type="text" name="mobile" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.alarmMobile + "") %>" /><br/>
email <input type="text" name="email" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.alarmEmail + "") %>" /><br/>
<button type="submit" name="action" value="config">保存</button>
<button type="submit" name="action" value="send" formaction="smtpTest.aspx">测试邮件</button>
</form>
<p><%= HttpUtility.HtmlEncode(SmtpConfig.ErrorMsg + "") %></p>
</body>
</html>
