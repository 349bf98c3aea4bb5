<%@ Page Language="C#" AutoEventWireup="true" Inherits="p2pimpexcel" %>
<html>
<head><meta charset="utf-8" /><title>导入excel</title></head>
<body>
<form id="clientForm" method="post" action="p2pimpexcel.aspx?action=upload" enctype="multipart/form-data" runat="server">
<input type="file" id="file1" name="upload" runat="server" /> (xls/xlsx：第一列号码，第二列内容)
</form>
<script type="text/javascript">function Ok(){document.getElementById("clientForm").submit();}</script>
</body>
</html>
