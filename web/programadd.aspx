<%@ Page Language="C#" AutoEventWireup="true" Inherits="_programadd" %>
<html>
<head><meta charset="utf-8" /><title>添加套餐</title></head>
<body>
<form method="post" action="programadd.aspx">
<input type="hidden" name="action" value="add" />
类型：<select name="packagetype"><option value="0">短信</option><option value="1">彩信</option><option value="2">语音</option></select><br />
套餐：<input type="text" name="package" /><br />
点数：<input type="text" name="point" /><br />
金额：<input type="text" name="money" /><br />
描述：<textarea name="packagedesc"></textarea><br />
<input type="submit" value="添加" /> <a href="program.aspx">返回</a>
</form>
</body>
</html>
