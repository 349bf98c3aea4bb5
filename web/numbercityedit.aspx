<%@ Page Language="C#" AutoEventWireup="true" Inherits="numbercityedit" %>
<html>
<head><meta charset="utf-8" /><title>修改地区</title></head>
<body>
<form method="post" action="numbercityedit.aspx">
<input type="hidden" name="action" value="save" />
<input type="hidden" name="id" value="<%= CurrentNumberCity.Id %>" />
名称：<input type="text" name="Name" value="<%= HttpUtility.HtmlAttributeEncode(CurrentNumberCity.Name) %>" /><br/>
上级地区ID(0为顶级)：<input type="text" name="ParentId" value="<%= CurrentNumberCity.ParentId %>" /><br/>
<input type="submit" value=" 确定 " /> <a href="numbercity.aspx">返回</a>
</form>
</body>
</html>
