<%@ Page Language="C#" AutoEventWireup="true" Inherits="p2pimpexcel2" %>
<html>
<head><meta charset="utf-8" /><title>导入excel</title></head>
<body>
<form id="clientForm" method="post" action="p2pimpexcel2.aspx?action=upload" enctype="multipart/form-data" runat="server">
<input type="file" id="file1" name="upload" runat="server" /><br/>
号码列(从0起)：<input name="phoneRow" value="0" size="2" /> 列间分隔符：<input name="splitStr" value="," size="2" />
</form>
<script type="text/javascript">function Ok(){document.getElementById("clientForm").submit();}</script>
</body>
</html>
