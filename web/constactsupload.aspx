<%@ Page Language="C#" AutoEventWireup="true" Inherits="constactsupload" %>
<html>
<head><meta charset="utf-8" /><title>导入通讯录</title>
<script type="text/javascript">function sub(){if(document.getElementById("file1").value==""){alert("请选择一个文件");return false;}return true;}</script></head>
<body>
<form id="clientForm" runat="server" method="post" action="constactsupload.aspx?action=upload" enctype="multipart/form-data" onsubmit="return sub();">
分组：<%= getGroup() %><br/>
文件(txt：每行 名称,手机 或 手机；excel：第一列名称，第二列手机)：<input type="file" id="file1" name="upload" runat="server" /><br/>
<input type="submit" value=" 上 传 " />
</form>
</body>
</html>
