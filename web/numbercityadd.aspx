<%@ Page Language="C#" AutoEventWireup="true" Inherits="numbercityadd" %>
<html>
<head><meta charset="utf-8" /><title>添加地区</title></head>
<body>
<form method="post" action="numbercityadd.aspx">
<input type="hidden" name="action" value="add" />
名称：<input type="text" name="Name" /><br/>
上级地区ID(0为顶级)：<input type="text" name="ParentId" value="0" /><br/>
<input type="submit" value=" 确定 " /> <a href="numbercity.aspx">返回</a>
</form>
</body>
</html>
