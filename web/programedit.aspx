<%@ Page Language="C#" AutoEventWireup="true" Inherits="_programedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑套餐</title></head>
<body>
<form method="post" action="programedit.aspx">
<input type="hidden" name="action" value="edit" />
<input type="hidden" name="id" value="<%= program.id %>" />
类型：<select name="packagetype"><option value="0"<%= program.packagetype == 0 ? " selected" : "" %>>短信</option><option value="1"<%= program.packagetype == 1 ? " selected" : "" %>>彩信</option><option value="2"<%= program.packagetype == 2 ? " selected" : "" %>>语音</option></select><br />
套餐：<input type="text" name="package" value="<%= HttpUtility.HtmlAttributeEncode(program.packageinfo) %>" /><br />
点数：<input type="text" name="point" value="<%= program.point %>" /><br />
金额：<input type="text" name="money" value="<%= program.money %>" /><br />
描述：<textarea name="packagedesc"><%= HttpUtility.HtmlEncode(program.packagedesc) %></textarea><br />
<input type="submit" value="保存" /> <a href="program.aspx">返回</a>
</form>
</body>
</html>
