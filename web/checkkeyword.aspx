<%@ Page Language="C#" AutoEventWireup="true" Inherits="checkkeyword" %>
<html>
<head><meta charset="utf-8" /><title>屏蔽词检查</title></head>
<body>
<form method="post" action="checkkeyword.aspx">
内容：<br/><textarea name="content" rows="6" cols="60"></textarea><br/>
<input type="submit" value="检查" />
</form>
</body>
</html>
