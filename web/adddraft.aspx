<%@ Page Language="C#" AutoEventWireup="true" Inherits="_adddraft" %>
<html>
<head><title>保存草稿</title></head>
<body>
<form method="post" action="adddraft.aspx?action=add">
内容：<br/><textarea name="content" rows="5" cols="40"></textarea><br/>
<input type="submit" value=" 保存草稿 " /> <a href="draft.aspx">返回</a>
</form>
</body>
</html>
