<%@ Page Language="C#" AutoEventWireup="true" Inherits="membergroupedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑会员群组</title>
<script type="text/javascript">

function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<form method="post" action="membergroupedit.aspx?action=edit">
<input type="hidden" name="custgroupid" value="<%= custgroupid %>" />
名称：<input type="text" name="custgroupname" value="<%= client == null ? "" : HttpUtility.HtmlEncode(client.groupname) %>" /><br/>
说明：<input type="text" name="custgroupdesc" value="<%= client == null ? "" : HttpUtility.HtmlEncode(client.groupgreet) %>" /><br/>
<input type="submit" value=" 保存 " /> <a href="membergroup.aspx">返回</a>
</form>
</body>
</html>
