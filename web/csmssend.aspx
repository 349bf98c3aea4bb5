<%@ Page Language="C#" AutoEventWireup="true" Inherits="csmssend" %>
<html>
<head><meta charset="utf-8" /><title>快速发送</title></head>
<body>
<form method="post" action="csmssend.aspx">
<input type="hidden" name="action" value="send" />
任务名称：<input name="taskName" value="<%= HttpUtility.HtmlAttributeEncode(taskName) %>" /><br/>
定时发送(空为立即发送)：<input name="startTime" value="<%= HttpUtility.HtmlAttributeEncode(startTime) %>" /><br/>
短信内容：<br/><textarea name="msgcontent" rows="5" cols="60"><%= HttpUtility.HtmlEncode(msgcontent) %></textarea><br/>
号码(每行一个)：<br/><textarea name="mobile" rows="8" cols="30"><%= HttpUtility.HtmlEncode(tel) %></textarea><br/>
<input type="hidden" name="iscall" value="<%= HttpUtility.HtmlAttributeEncode(iscall) %>" /><input type="hidden" name="checkcontent" value="<%= HttpUtility.HtmlAttributeEncode(checkcontent) %>" />
<input type="submit" value="提交发送" />
</form>
</body>
</html>
