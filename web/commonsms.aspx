<%@ Page Language="C#" AutoEventWireup="true" Inherits="_commonsms" %>
<html>
<head><title>常用短信</title></head>
<body>
<table border="1">
<%= ViewState["smsList"] %>
</table>
<p>共 <%= RecordCount %> 条</p>
<script type="text/javascript">var JqueryDialog={Close:function(){}};</script>
</body>
</html>
