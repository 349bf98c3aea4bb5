<%@ Page Language="C#" AutoEventWireup="true" Inherits="_repeatmobiles" %>
<html>
<head><title>重复号码</title></head>
<body>
<h3>重复号码</h3>
<form method="post" action="repeatmobiles.aspx">
account <input name="account" value="<%= account %>" />
company <input name="company" value="<%= company %>" />
textdesc <input name="textdesc" value="<%= textdesc %>" />
starttime <input name="starttime" value="<%= starttime %>" />
endtime <input name="endtime" value="<%= endtime %>" />
repeatst <input name="repeatst" value="<%= repeatst %>" />
repeatet <input name="repeatet" value="<%= repeatet %>" />
<input type="hidden" name="action" value="repeatsub" />
<input type="submit" value="查询" />
</form>
<form method="post" action="repeatmobiles.aspx" id="wf"><input type="hidden" name="action" value="addwhite" /><input type="hidden" name="mobiles" id="wm" /><input type="hidden" name="userids" id="wu" /></form>
<script type="text/javascript">function insertwhites(id,userids){document.getElementById('wm').value=document.getElementById(id).value;document.getElementById('wu').value=userids;document.getElementById('wf').submit();}</script>
<table border="1">
<%= ViewState["countList"] %>
</table>
</body>
</html>
