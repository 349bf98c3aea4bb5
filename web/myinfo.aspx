<%@ Page Language="C#" AutoEventWireup="true" Inherits="_myinfo" %>
<html>
<head><meta charset="utf-8" /><title>我的信息</title></head>
<body>
<table border="1">
<tr><td>帐号</td><td><%= HttpUtility.HtmlEncode(u.account) %></td></tr>
<tr><td>姓名</td><td><%= HttpUtility.HtmlEncode(u.realname) %></td></tr>
<tr><td>公司</td><td><%= HttpUtility.HtmlEncode(u.company) %></td></tr>
<tr><td>手机</td><td><%= HttpUtility.HtmlEncode(u.mobile) %></td></tr>
<tr><td>电话</td><td><%= HttpUtility.HtmlEncode(u.telephone) %></td></tr>
<tr><td>QQ</td><td><%= HttpUtility.HtmlEncode(u.qq) %></td></tr>
<tr><td>邮箱</td><td><%= HttpUtility.HtmlEncode(u.email) %></td></tr>
<tr><td>客户组</td><td><%= HttpUtility.HtmlEncode(GroupName) %></td></tr>
<tr><td>短信余额</td><td><%= u.remainpoint %></td></tr>
<tr><td>单价</td><td><%= u.price %></td></tr>
</table>
<a href="pass.aspx">修改密码</a>
</body>
</html>
