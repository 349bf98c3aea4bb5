<%@ Page Language="C#" AutoEventWireup="true" Inherits="_webreg" %>
<html>
<head><meta charset="utf-8" /><title>注册</title></head>
<body>
<% if (Session["SmsCode"] != null) { %>
<form method="post" action="reg.aspx?action=regsecd">
短信验证码 <input type="text" name="SmsCode" /><br/>
<input type="submit" value="注册" /> <a href="reg.aspx?action=re">重新注册</a>
</form>
<% } else { %>
<form method="post" action="reg.aspx?action=reg">
帐号 <input type="text" name="account" /><br/>
密码 <input type="password" name="password" /><br/>
姓名 <input type="text" name="realname" /><br/>
公司 <input type="text" name="company" /><br/>
手机 <input type="text" name="mobile" /><br/>
QQ <input type="text" name="qq" /><br/>
邮箱 <input type="text" name="email" /><br/>
验证码 <input type="text" name="code" /> <img src="code.aspx" alt="" /><br/>
<input type="submit" value="注册" />
</form>
<% } %>
<a href="login.aspx">登录</a>
</body>
</html>
