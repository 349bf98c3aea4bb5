<%@ Page Language="C#" AutoEventWireup="true" Inherits="_segment" %>
<html>
<head><meta charset="utf-8" /><script type="text/javascript" src="jscript/common.js"></script><title>分段发送</title></head>
<body>
<form method="get" action="segment.aspx">
<input type="hidden" name="action" value="resend" />任务号：<input name="taskid" /> 状态(空为全部，0 未知，2 提交失败，20 发送失败)：<input name="status" /> <input type="submit" value="取任务号码" />
</form>
<form method="post" action="submitsms.aspx" onsubmit="return submitSms(this)">
任务名称：<input name="taskName" value="<%= HttpUtility.HtmlAttributeEncode(taskName) %>" /><br/>
定时发送(空为立即发送)：<input name="startTime" value="<%= HttpUtility.HtmlAttributeEncode(startTime) %>" /><br/>
通道：<%= getInterface() %><br/>
短信内容：<br/><textarea name="msgcontent" rows="5" cols="60"><%= HttpUtility.HtmlEncode(sms) %></textarea><br/>
号码(每行一个)：<br/><textarea name="mobile" rows="8" cols="30"><%= HttpUtility.HtmlEncode(tel.TrimStart(',')) %></textarea><br/>
<input type="hidden" name="iscall" value="<%= HttpUtility.HtmlAttributeEncode(iscall) %>" /><input type="hidden" name="checkcontent" value="<%= HttpUtility.HtmlAttributeEncode(checkcontent) %>" />
<input type="submit" value="提交发送" />
</form>
</body>
</html>
