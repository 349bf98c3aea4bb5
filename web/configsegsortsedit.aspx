<%@ Page Language="C#" AutoEventWireup="true" Inherits="_configsegsortsedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑号段强制分流</title></head>
<body>
<form method="post" action="configsegsortsedit.aspx">
<input type="hidden" name="action" value="edit" />
<input type="hidden" name="id" value="<%= _white.id %>" />
强制分流通道：<select name="forceInterfaceYD"><%= getInterface(_white.forceInterfaceYD.ToString(), 0) %></select><br/>
号段(每行一个)：<br/><textarea name="mobile" rows="10" cols="40"><%= HttpUtility.HtmlEncode((_white.whiteContent ?? "").Replace(",", "\n")) %></textarea><br/>
<input type="submit" value=" 确定 " /> <a href="configsegsorts.aspx">返回</a>
</form>
</body>
</html>
