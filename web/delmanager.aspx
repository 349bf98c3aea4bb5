<%@ Page Language="C#" AutoEventWireup="true" Inherits="delmanager" %>
<html>
<head><title>删除员工</title></head>
<body>
<form method="post" action="delmanager.aspx?action=set">
<input type="hidden" name="userid" value="<%= HttpUtility.HtmlAttributeEncode(userid) %>" />
<input type="hidden" name="usertype" value="<%= HttpUtility.HtmlAttributeEncode(Request["usertype"]) %>" />
删除后其客户转给：<select name="gsuserid"><%= getUser(Request["usertype"]) %></select>
<input type="submit" value=" 确定删除 " />
</form>
</body>
</html>
