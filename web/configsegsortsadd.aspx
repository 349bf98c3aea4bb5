<%@ Page Language="C#" AutoEventWireup="true" Inherits="_configsegsortsadd" %>
<html>
<head><meta charset="utf-8" /><title>添加号段强制分流</title></head>
<body>
<p>未设置号段强制分流的客户：<%= useradds() %></p>
<form method="post" action="configsegsortsadd.aspx">
<input type="hidden" name="action" value="add" />
客户账号：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(account) %>" /><br/>
强制分流通道：<select name="forceInterfaceYD"><%= getInterface("", 0) %></select><br/>
号段(每行一个)：<br/><textarea name="mobile" rows="10" cols="40"></textarea><br/>
<input type="submit" value=" 确定 " /> <a href="configsegsorts.aspx">返回</a>
</form>
</body>
</html>
