<%@ Page Language="C#" AutoEventWireup="true" Inherits="memberclientimpexcel" %>
<html>
<head><meta charset="utf-8" /><title>导入会员客户</title>
<script type="text/javascript">

function locationframehref(u){location.href=u;}
</script>
</head>
<body>
<form id="clientForm" runat="server" method="post" action="memberclientimpexcel.aspx?action=upload" enctype="multipart/form-data">
群组：<select name="groupid"><%= getGroup() %></select><br/>
Excel文件(列：名称,生日,手机,QQ,邮箱,地址,区域)：<input type="file" id="file1" runat="server" /><br/>
<input type="submit" value=" 导入 " /> <a href="memberclient.aspx">返回</a>
</form>
</body>
</html>
