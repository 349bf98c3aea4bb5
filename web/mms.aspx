<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonSmsPage" %>
<html>
<head><meta charset="utf-8" /><title>常用短信</title>
</head>
<body>
<table border="1">
<%= ViewState["smsList"] %>
</table>
<p><%= pageStr %></p>
</body>
</html>
