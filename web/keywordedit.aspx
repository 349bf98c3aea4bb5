<%@ Page Language="C#" AutoEventWireup="true" Inherits="keywordedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑屏蔽词</title></head>
<body>
<form method="post" action="keywordedit.aspx?action=add">
<input type="hidden" name="keywordid" value="<%= keywordid %>" />
<input type="hidden" name="InterfaceID" value="<%= InterfaceID %>" />
通道：<%= ViewState["interfacename"] %><br/>
屏蔽词(逗号或换行分开)：<br/><textarea name="keyword" rows="8" cols="60"><%= HttpUtility.HtmlEncode(ViewState["keyword"]) %></textarea><br/>
正则屏蔽词(每行一个)：<br/><textarea name="keywordz" rows="4" cols="60"><%= HttpUtility.HtmlEncode(ViewState["keywordz"]) %></textarea><br/>
<input type="submit" value="保存" /> <a href="keyword.aspx">返回</a>
</form>
</body>
</html>
