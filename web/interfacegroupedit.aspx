<%@ Page Language="C#" AutoEventWireup="true" Inherits="_interfacegroupedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑通道组</title></head>
<body>
<form method="post" action="interfacegroupedit.aspx">
<input type="hidden" name="action" value="edit" />
<input type="hidden" name="IsMms" value="<%= IsMms %>" />
<input type="hidden" name="interfaceGroupId" value="<%= interfaceGroup.interfaceGroupID %>" />
<input type="hidden" name="cylaniastr" value="<%= HttpUtility.HtmlAttributeEncode(Request["cylaniastr"] ?? "") %>" />
通道组名称：<input type="text" name="interfaceGroupName" value="<%= HttpUtility.HtmlAttributeEncode(interfaceGroup.interfaceGroupName) %>" /><br />
<% if (IsMms == 0) { %>计费字数：<input type="text" name="smsLength" value="<%= interfaceGroup.SmsLength %>" /> <input type="checkbox" name="goSetsmsLength" value="1" />同时修改使用此通道组的客户<br /><% } %>
备注：<input type="text" name="remark" value="<%= HttpUtility.HtmlAttributeEncode(interfaceGroup.remark) %>" /><br />
描述(客户可见)：<textarea name="UserTips"><%= HttpUtility.HtmlEncode(interfaceGroup.UserTips) %></textarea><br />
<input type="submit" value="保存" /> <a href="interfacegroup.aspx?IsMms=<%= IsMms %>">返回</a>
</form>
</body>
</html>
