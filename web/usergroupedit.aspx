<%@ Page Language="C#" AutoEventWireup="true" Inherits="usergroupedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑通讯录群组</title>
<script type="text/javascript">

function locationhref(u){location.href=u;}
</script>
</head>
<body>
<form id="clientForm" runat="server" method="post" action="usergroupedit.aspx?action=editgroup">
<input type="hidden" name="groupid" value="<%= client == null ? "" : client.groupid.ToString() %>" />
群组名称：<input type="text" name="groupname" value="<%= client == null ? "" : HttpUtility.HtmlEncode(client.groupname) %>" /><br/>
祝福语：<input type="text" name="groupgreet" value="<%= client == null ? "" : HttpUtility.HtmlEncode(client.groupgreet) %>" /><br/>
<input type="submit" value=" 保存 " /> <a href="usergroups.aspx">返回</a>
</form>
</body>
</html>
