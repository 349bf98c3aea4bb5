<%@ Page Language="C#" AutoEventWireup="true" Inherits="customergroupusershow" %>
<html>
<head><meta charset="utf-8" /><title>群组客户</title>
<script type="text/javascript">

function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<p><%= client == null ? "" : HttpUtility.HtmlEncode(client.custgroupname) %></p>
<table border="1">
<%= ViewState["groupuser"] %>
</table>
<p><a href="customergroup.aspx">返回</a></p>
</body>
</html>
