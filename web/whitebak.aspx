<%@ Page Language="C#" AutoEventWireup="true" Inherits="_whitebak" %>
<html>
<head><meta charset="utf-8" /><title>白名单</title></head>
<body>
<form method="post" action="whitebak.aspx?action=add">
白名单号码(逗号分开)：<br/>
<textarea name="mobile" rows="12" cols="60"><%= HttpUtility.HtmlEncode(ViewState["blackList"]) %></textarea><br/>
<input type="submit" value="保存" /> <a href="white.aspx">返回</a>
</form>
</body>
</html>
