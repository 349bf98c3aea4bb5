<%@ Page Language="C#" AutoEventWireup="true" Inherits="_setBalance" %>
<html>
<head><meta charset="utf-8" /><title>设置余额</title>
<script type="text/javascript">
function locationframehref(url) { location.href = url; }
</script>
</head>
<body>
<h3>设置余额</h3>
<form method="post" action="setBalance.aspx">
<input type="hidden" name="action" value="set" />
账号类型：<select name="usertype"><option value="0">管理员</option><option value="1">业务员</option><option value="2">客服</option><option value="3">财务</option><option value="6">客户经理</option><option value="4">直接客户</option><option value="5">间接客户</option></select>
类型：<select name="smsType"><option value="0">短信</option><option value="1">彩信</option></select>
余额：<input type="text" name="balance" value="" />
<input type="submit" value="设 置" />
</form>
</body>
</html>
