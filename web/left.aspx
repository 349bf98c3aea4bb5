<%@ Page Language="C#" AutoEventWireup="true" Inherits="_left" %>
<html>
<head><title>menu</title></head>
<body>
<p><%= u.account %></p>
<!-- Each area keeps its links between its own markers; links open in the main frame. -->
<% if (IsSms == "E") { %>
<h4>SMS</h4>
<!-- area: sms-send -->
<!-- /area -->
<!-- area: tasks-status -->
<!-- /area -->
<!-- area: drafts -->
<!-- /area -->
<% } %>
<% if (IsMms == "E") { %>
<h4>MMS</h4>
<!-- area: mms -->
<!-- /area -->
<% } %>
<% if (IsVms == "E") { %>
<h4>Voice</h4>
<!-- area: vms -->
<!-- /area -->
<% } %>
<h4>Data</h4>
<!-- area: contacts -->
<!-- /area -->
<!-- area: black-white -->
<!-- /area -->
<h4>Accounts</h4>
<!-- area: accounts -->
<!-- /area -->
<!-- area: recharge -->
<!-- /area -->
<h4>Platform</h4>
<!-- area: interfaces -->
<!-- /area -->
<!-- area: numbers -->
<!-- /area -->
<!-- area: statistics -->
<!-- /area -->
<!-- area: news -->
<!-- /area -->
<!-- area: school -->
<!-- /area -->
<!-- area: settings -->
<!-- /area -->
<h4>Me</h4>
<!-- area: me -->
<!-- /area -->
</body>
</html>
