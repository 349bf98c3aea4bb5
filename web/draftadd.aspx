<%@ Page Language="C#" AutoEventWireup="true" Inherits="_draftadd" %>
<html>
<head><title>添加草稿</title></head>
<body>
<form method="post" action="draftadd.aspx?action=add">
内容：<br/><textarea name="sms" rows="5" cols="40"></textarea><br/>
<input type="submit" value=" 确定 " /> <a href="draft.aspx">返回</a>
</form>
</body>
</html>
