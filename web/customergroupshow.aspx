<%@ Page Language="C#" AutoEventWireup="true" Inherits="customergroupshow" %>
<html>
<head><meta charset="utf-8" /><title>客户群组</title>
<script type="text/javascript">

function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<p>ID：<%= custgroupid %></p>
<p>名称：<%= client == null ? "" : HttpUtility.HtmlEncode(client.custgroupname) %></p>
<p>说明：<%= client == null ? "" : HttpUtility.HtmlEncode(client.custgroupdesc) %></p>
<p><a href="customergroup.aspx">返回</a></p>
</body>
</html>
