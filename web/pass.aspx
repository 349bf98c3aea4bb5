<%@ Page Language="C#" AutoEventWireup="true" Inherits="_pass" %>
<html>
<head><meta charset="utf-8" /><title>修改密码</title></head>
<body>
<form method="post" action="pass.aspx?action=add">
帐号 <%= HttpUtility.HtmlEncode(u.account) %><br/>
旧密码 <input type="password" name="oldpassword" /><br/>
新密码 <input type="password" name="password" /><br/>
确认密码 <input type="password" name="password1" /><br/>
<input type="submit" value="修改" />
</form>
</body>
</html>
