<%@ Page Language="C#" AutoEventWireup="true" Inherits="commonmns" %>
<html>
<head><title>常用手机报</title></head>
<body>
<table border="1">
<tr><th>名称</th><th>大小</th><th>创建时间</th><th>操作</th></tr>
<%= ViewState["smsList"] %>
</table>
<script type="text/javascript">function loadingimport(id){location.href='mnssend.aspx?act=importmms&mmsid='+id;}</script>
</body>
</html>
