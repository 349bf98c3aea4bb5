<%@ Page Language="C#" AutoEventWireup="true" Inherits="customergroupuseredit" %>
<html>
<head><meta charset="utf-8" /><title>修改通道组</title>
<script type="text/javascript">

function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<form method="post" action="customergroupuseredit.aspx?action=edit">
<input type="hidden" name="custgroupid" value="<%= custgroupid %>" />
<p><%= client == null ? "" : HttpUtility.HtmlEncode(client.custgroupname) %></p>
<% if (IsSms == "E") { %>短信通道组：<%= ViewState["smsstr"] %><br/><% } %>
<% if (IsMms == "E") { %>彩信通道组：<%= ViewState["mmsstr"] %><br/><% } %>
<% if (IsVms == "E") { %>语音通道组：<%= ViewState["vmsstr"] %><br/><% } %>
<input type="submit" value=" 保存 " /> <a href="customergroup.aspx">返回</a>
</form>
</body>
</html>
