<%@ Page Language="C#" AutoEventWireup="true" Inherits="customergroupadd" %>
<html>
<head><meta charset="utf-8" /><title>客户分组添加</title>
<script type="text/javascript">function locationframehref(u){location.href=u;}</script></head>
<body>
<form id="clientForm" runat="server" method="post" action="customergroupadd.aspx?action=add">
分组名：<input type="text" name="custgroupname" /><br/>
分组描述：<br/><textarea name="custgroupdesc" rows="3" cols="40"></textarea><br/>
<input type="submit" value=" 创 建 " /> <a href="customergroup.aspx">返回</a>
</form>
</body>
</html>
