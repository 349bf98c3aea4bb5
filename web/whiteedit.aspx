<%@ Page Language="C#" AutoEventWireup="true" Inherits="_whiteedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑客户白名单</title>
<script type="text/javascript">
function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<form method="post" action="whiteedit.aspx?action=edit&amp;id=<%= _white.id %>">
账号：<%= HttpUtility.HtmlEncode(_white.account) %><br/>
白名单号码(每行一个)：<br/>
<textarea name="mobile" rows="12" cols="60"><%= HttpUtility.HtmlEncode(_white.mobile) %></textarea><br/>
<input type="submit" value="保存" /> <a href="white.aspx">返回</a>
</form>
<p>导入白名单：<iframe name="iw" src="importwhite.aspx?id=<%= _white.id %>" width="500" height="40"></iframe><input type="button" value="导入" onclick="frames['iw'].Ok()" /></p>
</body>
</html>
