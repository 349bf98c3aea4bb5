<%@ Page Language="C#" AutoEventWireup="true" Inherits="_interfacegroupadd" %>
<html>
<head><meta charset="utf-8" /><title>新增通道组</title></head>
<body>
<form method="post" action="interfacegroupadd.aspx">
<input type="hidden" name="action" value="add" />
<input type="hidden" name="IsMms" value="<%= IsMms %>" />
通道组名称：<input type="text" name="interfaceGroupName" /><br />
<% if (IsMms == 0) { %>计费字数：<input type="text" name="smsLength" value="70" /><br /><% } %>
备注：<input type="text" name="remark" /><br />
描述(客户可见)：<textarea name="UserTips"></textarea><br />
<input type="submit" value="添加" /> <a href="interfacegroup.aspx?IsMms=<%= IsMms %>">返回</a>
</form>
</body>
</html>
