<%@ Page Language="C#" AutoEventWireup="true" Inherits="p2pimpexcel3" %>
<html>
<head><meta charset="utf-8" /><title>导入excel</title></head>
<body>
<form id="clientForm" method="post" action="p2pimpexcel3.aspx?action=upload" enctype="multipart/form-data" runat="server">
<input type="file" id="file1" name="upload" runat="server" /> (xls/xlsx)<br/>
号码列(从0起)：<input name="phoneRow" value="0" size="2" /><br/>
短信模板(用 [(A)]、[(B)]… 代入各列)：<br/><textarea name="content" rows="3" cols="50"></textarea>
</form>
<script type="text/javascript">function Ok(){document.getElementById("clientForm").submit();}</script>
</body>
</html>
