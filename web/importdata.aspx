<%@ Page Language="C#" AutoEventWireup="true" Inherits="_importdata" %>
<html>
<head><meta charset="utf-8" /><title>从号码资源导入</title></head>
<body>
<form method="post" action="importdata.aspx?action=imp">
号码资源：<select name="id"><%= getGroup() %></select> <input type="submit" value="导入" />
</form>
</body>
</html>
