<%@ Page Language="C#" AutoEventWireup="true" Inherits="p2pupload" %>
<html>
<head><meta charset="utf-8" /><title>导入个性短信</title></head>
<body>
<form id="clientForm" method="post" action="p2pupload.aspx?action=upload" enctype="multipart/form-data" runat="server">
<input type="file" id="file1" name="upload" runat="server" /> 每行一个号码，一条短信内容，中间用空格或,(半角逗号)或制表符(Tab)分隔
</form>
<script type="text/javascript">function Ok(){document.getElementById("clientForm").submit();}</script>
</body>
</html>
