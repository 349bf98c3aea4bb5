<%@ Page Language="C#" AutoEventWireup="true" Inherits="_smslogrepushsadd" %>
<html>
<head><meta charset="utf-8" /><title>添加手动重推状态</title></head>
<body>
<form method="post" action="smslogrepushsadd.aspx">
<input type="hidden" name="action" value="add" />
通道ID(不填为全部)：<input type="text" name="InterfaceID" /><br/>
用户ID(不填为全部)：<input type="text" name="UserID" /><br/>
任务ID(不填为全部)：<input type="text" name="TaskID" /><br/>
开始时间：<input type="text" name="AddTimeSt" value="<%= HttpUtility.HtmlAttributeEncode(AddTimeSt) %>" /><br/>
结束时间：<input type="text" name="AddTimeEt" value="<%= HttpUtility.HtmlAttributeEncode(AddTimeEt) %>" /><br/>
<input type="submit" value=" 确定 " /> <a href="smslogrepushs.aspx">返回</a>
</form>
</body>
</html>
