<%@ Page Language="C#" AutoEventWireup="true" Inherits="_blackuseredit" %>
<html>
<head><meta charset="utf-8" /><title>编辑客户黑名单</title></head>
<body>
<form method="post" action="blackuseredit.aspx?action=edit&amp;id=<%= _Blackuser.id %>">
账号：<%= HttpUtility.HtmlEncode(_Blackuser.account) %><br/>
黑名单号码(每行一个)：<br/>
<textarea name="mobile" rows="12" cols="60"><%= HttpUtility.HtmlEncode(_Blackuser.mobile) %></textarea><br/>
<input type="submit" value="保存" /> <a href="blackuser.aspx">返回</a>
</form>
</body>
</html>
