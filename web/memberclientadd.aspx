<%@ Page Language="C#" AutoEventWireup="true" Inherits="memberclientadd" %>
<html>
<head><meta charset="utf-8" /><title>添加会员客户</title>
<script type="text/javascript">

function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<form method="post" action="memberclientadd.aspx?action=add">
群组：<select name="groupid"><%= getGroup() %></select><br/>
名称：<input type="text" name="clientname" /><br/>
生日：<input type="text" name="birthday" /><br/>
手机：<input type="text" name="mobile" /><br/>
QQ：<input type="text" name="qq" /><br/>
邮箱：<input type="text" name="email" /><br/>
地址：<input type="text" name="address" /><br/>
区域：<input type="text" name="userloadsname" /><br/>
<input type="submit" value=" 添加 " /> <a href="memberclient.aspx">返回</a>
</form>
</body>
</html>
