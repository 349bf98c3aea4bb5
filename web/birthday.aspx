<%@ Page Language="C#" AutoEventWireup="true" Inherits="_birthday" %>
<html>
<head><meta charset="utf-8" /><title>生日祝福</title></head>
<body>
<form method="post" action="birthday.aspx?action=config">
自动发送：<select name="isauto"><option value="0"<%= u != null && u.isauto == 0 ? " selected" : "" %>>否</option><option value="1"<%= u != null && u.isauto == 1 ? " selected" : "" %>>是</option></select><br/>
祝福内容：<br/><textarea name="birthcontent" rows="4" cols="40"><%= u == null ? "" : HttpUtility.HtmlEncode(u.birthcontent) %></textarea><br/>
发送时间：<input type="text" name="birthtime" value="<%= u == null ? "" : u.birthtime %>" /><br/>
<input type="submit" value=" 保存 " />
</form>
</body>
</html>
