<%@ Page Language="C#" AutoEventWireup="true" Inherits="_whiteContentadd" %>
<html>
<head><meta charset="utf-8" /><title>添加免审报备客户</title></head>
<body>
<form method="post" action="whiteContentadd.aspx?action=add">
客户账号：<input type="text" name="account" /><br/>
报备内容：<input type="text" name="mobile" /> (两个报备内容用#(井号)分开)<br/>
移动通道：<select name="forceInterfaceYD"><option value="-1">--不限制--</option><%= getInterface("", 2) %></select><br/>
联通通道：<select name="forceInterfaceLT"><option value="-1">--不限制--</option><%= getInterface("", 3) %></select><br/>
电信通道：<select name="forceInterfaceDX"><option value="-1">--不限制--</option><%= getInterface("", 4) %></select><br/>
<input type="submit" value="添加" /> <a href="whiteContent.aspx">返回</a>
</form>
</body>
</html>
