<%@ Page Language="C#" AutoEventWireup="true" Inherits="memberclientedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑会员客户</title>
<script type="text/javascript">

function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<form method="post" action="memberclientedit.aspx?action=add">
<input type="hidden" name="clientid" value="<%= mclient == null ? "" : mclient.clientid.ToString() %>" />
群组：<select name="groupid"><%= getGroup() %></select><br/>
名称：<input type="text" name="clientname" value="<%= mclient == null ? "" : HttpUtility.HtmlEncode(mclient.clientname) %>" /><br/>
生日：<input type="text" name="birthday" value="<%= mclient == null ? "" : HttpUtility.HtmlEncode(mclient.birthday) %>" /><br/>
手机：<input type="text" name="mobile" value="<%= mclient == null ? "" : HttpUtility.HtmlEncode(mclient.mobile) %>" /><br/>
QQ：<input type="text" name="qq" value="<%= mclient == null ? "" : HttpUtility.HtmlEncode(mclient.qq) %>" /><br/>
邮箱：<input type="text" name="email" value="<%= mclient == null ? "" : HttpUtility.HtmlEncode(mclient.email) %>" /><br/>
地址：<input type="text" name="address" value="<%= mclient == null ? "" : HttpUtility.HtmlEncode(mclient.address) %>" /><br/>
区域：<input type="text" name="userloadsname" value="<%= mclient == null ? "" : HttpUtility.HtmlEncode(mclient.userloadsname) %>" /><br/>
<input type="submit" value=" 保存 " /> <a href="memberclient.aspx">返回</a>
</form>
</body>
</html>
