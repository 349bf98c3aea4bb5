<%@ Page Language="C#" AutoEventWireup="true" Inherits="_programgroupedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑套餐组</title></head>
<body>
<form method="post" action="programgroupedit.aspx">
<input type="hidden" name="action" value="edit" />
<input type="hidden" name="packageGroupId" value="<%= interfaceGroup.packageGroupId %>" />
<input type="hidden" name="cylaniastr" value="<%= HttpUtility.HtmlAttributeEncode(Request["cylaniastr"] ?? "") %>" />
套餐组名称：<input type="text" name="packageGroupName" value="<%= HttpUtility.HtmlAttributeEncode(interfaceGroup.packageGroupName) %>" /><br />
备注：<input type="text" name="remark" value="<%= HttpUtility.HtmlAttributeEncode(interfaceGroup.remark) %>" /><br />
描述(客户可见)：<textarea name="userTips"><%= HttpUtility.HtmlEncode(interfaceGroup.userTips) %></textarea><br />
<input type="submit" value="保存" /> <a href="programgroup.aspx">返回</a>
</form>
</body>
</html>
