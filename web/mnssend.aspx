<%@ Page Language="C#" AutoEventWireup="true" Inherits="mnssend" %>
<html>
<head><meta charset="utf-8" /><title>手机报发送</title>
<script type="text/javascript">
var mmsinfo={};
</script>
</head>
<body>
<p>手机报: <%: loadmnsname %> (<%: loadmnsfile %>)</p>
<%= ViewState["loadingmmsinfo"] %>
<form method="post" action="mnssend.aspx?act=save">
<input type="hidden" name="mmsid" value="<%: mmsid %>" /><input type="hidden" name="mblock" id="mblock" value="1" />
<p>标题 <input name="title" id="mmstitle" value="<%: loadmnsname %>" /> 大小 <input name="mmssize" id="mmssize" value="<%: mmssize %>" /><input type="hidden" id="hmmssize" /></p>
<p>号码 <textarea name="mobile"></textarea> 定时 <input name="startTime" /></p>
<p><input type="submit" value="发送" /></p>
</form>
<p><a href="mnsresource.aspx">手机报资源</a></p>
</body>
</html>
