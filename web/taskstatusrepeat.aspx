<%@ Page Language="C#" AutoEventWireup="true" Inherits="_taskstatusrepeat" %>
<html>
<head><title>状态补发设置</title></head>
<body>
<h3>任务 <%= taskid %> 状态补发设置</h3>
<p><%= content %></p>
<form method="post" action="taskstatusrepeat.aspx">
<input type="hidden" name="action" value="config" />
<input type="hidden" name="taskid" value="<%= taskid %>" />
<input type="hidden" name="cylaniastr" value="<%= Request["cylaniastr"] %>" />
<input type="hidden" name="UserID" value="" />
成功(%) <input name="Delivered" value="0" /> 状态 <input name="DeliveredStr" value="DELIVRD" /><br/>
失败(%) <input name="UNDelivered" value="0" /> 状态 <input name="UNDeliveredStr" value="UNDELIV" /><br/>
提交失败(%) <input name="SUDelivered" value="0" /> 状态 <input name="SUDeliveredStr" value="" /><br/>
无状态(%) <input name="NOStatus" value="0" /><br/>
截取 <input name="iscuts" value="0" />
通道 <select name="InterfaceID"><option value=""></option><%= getInterface("") %></select>
时间类型 <input name="timetypes" value="0" /> 时长 <input name="timelongs" value="20" />
<input type="submit" value="设置" />
</form>
</body>
</html>
