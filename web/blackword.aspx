<%@ Page Language="C#" AutoEventWireup="true" Inherits="_blackword" %>
<html>
<head><meta charset="utf-8" /><title>回复关键词加黑</title></head>
<body>
<form method="post" action="blackword.aspx?action=add">
<input type="hidden" name="edituserid" value="<%= edituserid %>" />
<input type="hidden" name="id" value="<%= id %>" />
回复关键词(每行一个)：<br/>
<textarea name="blackkeyword" rows="10" cols="60"><%= HttpUtility.HtmlEncode(ViewState["blackList"]) %></textarea><br/>
<label><input type="radio" name="isalls" value="0" <%= blackwords == null || blackwords.isalls == 0 ? "checked" : "" %> />本账号</label>
<label><input type="radio" name="isalls" value="1" <%= blackwords != null && blackwords.isalls == 1 ? "checked" : "" %> />所有账号</label><br/>
<input type="submit" value="保存" />
</form>
</body>
</html>
