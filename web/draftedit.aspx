<%@ Page Language="C#" AutoEventWireup="true" Inherits="_draftedit" %>
<html>
<head><title>编辑草稿</title></head>
<body>
<form method="post" action="draftedit.aspx?action=edit">
<input type="hidden" name="draftid" value="<%= draft.draftid %>" />
内容：<br/><textarea name="sms" rows="5" cols="40"><%= HttpUtility.HtmlEncode(draft.content) %></textarea><br/>
<input type="submit" value=" 确定 " /> <a href="draft.aspx">返回</a>
</form>
</body>
</html>
