<%@ Page Language="C#" AutoEventWireup="true" Inherits="_fileresourceadd" %>
<html>
<head><meta charset="utf-8" /><title>添加资源文件</title>
<script type="text/javascript">

function locationhref(u){location.href=u;}
</script>
</head>
<body>
<form method="post" action="fileresourceadd.aspx?action=add">
名称：<input type="text" name="filename" /><br/>
号码(一行一个)：<br/><textarea name="phones" rows="8" cols="30"></textarea><br/>
<input type="submit" value=" 添加 " /> <a href="fileresource.aspx">返回</a>
</form>
</body>
</html>
