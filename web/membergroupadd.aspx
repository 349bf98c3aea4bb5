<%@ Page Language="C#" AutoEventWireup="true" Inherits="membergroupadd" %>
<html>
<head><meta charset="utf-8" /><title>添加会员群组</title>
<script type="text/javascript">

function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<form id="clientForm" runat="server" method="post" action="membergroupadd.aspx?action=add">
名称：<input type="text" name="custgroupname" /><br/>
说明：<input type="text" name="custgroupdesc" /><br/>
<input type="submit" value=" 添加 " /> <a href="membergroup.aspx">返回</a>
</form>
</body>
</html>
