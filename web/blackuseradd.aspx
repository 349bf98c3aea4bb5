<%@ Page Language="C#" AutoEventWireup="true" Inherits="blackuseradd" %>
<html>
<head><meta charset="utf-8" /><title>添加客户黑名单</title></head>
<body>
<form method="post" action="blackuseradd.aspx?action=add">
客户：<%= ViewState["useradds"] %><br/>
黑名单号码(每行一个)：<br/>
<textarea name="mobile" rows="12" cols="60"></textarea><br/>
<input type="submit" value="添加" /> <a href="blackuser.aspx">返回</a>
</form>
</body>
</html>
