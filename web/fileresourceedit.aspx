<%@ Page Language="C#" AutoEventWireup="true" Inherits="_fileresourceedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑资源文件</title>
<script type="text/javascript">

function locationhref(u){location.href=u;}
</script>
</head>
<body>
<form method="post" action="fileresourceedit.aspx?action=edit">
<input type="hidden" name="id" value="<%= fileresource == null ? "" : fileresource.id.ToString() %>" />
名称：<input type="text" name="filename" value="<%= fileresource == null ? "" : HttpUtility.HtmlEncode(fileresource.filename) %>" /><br/>
号码：<br/><textarea name="phones" rows="8" cols="30"><%= fileresource == null ? "" : HttpUtility.HtmlEncode(fileresource.phones) %></textarea><br/>
<input type="submit" value=" 保存 " /> <a href="fileresource.aspx">返回</a>
</form>
</body>
</html>
