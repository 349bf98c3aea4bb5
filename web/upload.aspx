<%@ Page Language="C#" AutoEventWireup="true" Inherits="upload" %>
<html>
<head><meta charset="utf-8" /><title>导入号码</title></head>
<body>
<form id="clientForm" method="post" action="upload.aspx?action=upload" enctype="multipart/form-data" runat="server">
<input type="file" id="file1" name="upload" runat="server" /> 每行一个号码
</form>
<script type="text/javascript">function Ok(){document.getElementById("clientForm").submit();}</script>
</body>
</html>
