<%@ Page Language="C#" AutoEventWireup="true" Inherits="_guestbook" %>
<html>
<head><meta charset="utf-8" /><title>留言/建议/意见</title>
<script type="text/javascript">
function callmsg(id) { var t = document.getElementById(id); t.style.display = t.style.display == 'none' ? '' : 'none'; }
</script>
</head>
<body>
<form method="post" action="guestbook.aspx">
<input type="hidden" name="action" value="add" />
留言/建议/意见：<br/><textarea name="problem" rows="4" cols="60"></textarea><br/>
<input type="submit" value=" 提 交 " />
</form>
<table>
<%= ViewState["GuestbookList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
