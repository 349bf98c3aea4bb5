<%@ Page Language="C#" AutoEventWireup="true" Inherits="_userclientpower" %>
<html>
<head><title>客户权限</title></head>
<body>
<form method="post" action="userclientpower.aspx?action=edit&userid=<%= userinfo.userid %>&usertype=<%= HttpUtility.UrlEncode(usertype) %>">
<%= HttpUtility.HtmlEncode(userinfo.account) %>
<table border="1">
<% foreach (Model.menuclient first in firstMenuList) { %>
<tr><td valign="top"><input type="checkbox" name="menuid" value="<%= first.menuid %>"<% if (usermenuList.Exists(m => m.menuid == first.menuid)) { %> checked="checked"<% } %> /><%= first.menuname %></td>
<td>
<% foreach (Model.menuclient second in secendMenuList) { if (second.parentmenuid != first.menuid) continue; %>
<input type="checkbox" name="menuid" value="<%= second.menuid %>"<% if (usermenuList.Exists(m => m.menuid == second.menuid)) { %> checked="checked"<% } %> /><%= second.menuname %>:
<% foreach (Model.menuclient third in thridMenuList) { if (third.parentmenuid != second.menuid) continue; %>
<input type="checkbox" name="menuid" value="<%= third.menuid %>"<% if (usermenuList.Exists(m => m.menuid == third.menuid)) { %> checked="checked"<% } %> /><%= third.menuname %>
<% } %><br/>
<% } %>
</td></tr>
<% } %>
</table>
<input type="submit" value=" 保存权限 " /> <a href="<%= usertype == "5" ? "subuser.aspx" : "user.aspx" %>">返回</a>
</form>
</body>
</html>
