<%@ Page Language="C#" AutoEventWireup="true" Inherits="_black" %>
<html>
<head><meta charset="utf-8" /><title>黑名单</title>
<script type="text/javascript">
function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<form method="post" action="black.aspx?action=add">
<input type="hidden" name="edituserid" value="<%= edituserid %>" />
黑名单号码(每行一个或用逗号分开)：<br/>
<textarea name="mobile" rows="12" cols="60"><%= HttpUtility.HtmlEncode(ViewState["blackList"]) %></textarea><br/>
<input type="submit" value="保存" />
</form>
<form method="post" action="black.aspx?action=moredel">
删除号码(逗号分开)：<input type="text" name="myarray" /> <input type="submit" value="删除" />
</form>
<p>导入黑名单：<iframe name="ib" src="importblank.aspx" width="500" height="40"></iframe></p>
</body>
</html>
