<%@ Page Language="C#" AutoEventWireup="true" Inherits="_programgroupadd" %>
<html>
<head><meta charset="utf-8" /><title>新增套餐组</title></head>
<body>
<form method="post" action="programgroupadd.aspx">
<input type="hidden" name="action" value="add" />
套餐组名称：<input type="text" name="packageGroupName" /><br />
备注：<input type="text" name="remark" /><br />
描述(客户可见)：<textarea name="userTips"></textarea><br />
<input type="submit" value="添加" /> <a href="programgroup.aspx">返回</a>
</form>
</body>
</html>
