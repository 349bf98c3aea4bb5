<%@ Page Language="C#" AutoEventWireup="true" Inherits="_newstipsadd" %>
<html>
<head><meta charset="utf-8" /><title>添加提醒</title></head>
<body>
<form method="post" action="newstipsadd.aspx">
<input type="hidden" name="action" value="add" />
标题：<input type="text" name="title" size="50" /><br/>
类型：<input type="radio" name="issees" value="0" checked="checked" />普通公告 <input type="radio" name="issees" value="1" />强制查看<br/>
内容：<br/><textarea name="content" rows="8" cols="60"></textarea><br/>
<input type="submit" value=" 确定 " /> <a href="newstips.aspx">返回</a>
</form>
</body>
</html>
