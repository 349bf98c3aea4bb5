<%@ Page Language="C#" AutoEventWireup="true" Inherits="_mtmoconfig" %>
<html>
<head><meta charset="utf-8" /><title>处理参数设置</title></head>
<body>
<form method="post" action="mtmoconfig.aspx">
<input type="hidden" name="action" value="config" />
<input type="hidden" name="id" value="<%= toconfig.id %>" />
启用：<input type="radio" name="IsUsed" value="1" <%= toconfig.IsUsed == 1 ? "checked='checked'" : "" %> />是
<input type="radio" name="IsUsed" value="0" <%= toconfig.IsUsed != 1 ? "checked='checked'" : "" %> />否<br/>
dealsttime：<input name="dealsttime" value="<%= HttpUtility.HtmlAttributeEncode(toconfig.dealsttime) %>" />
dealettime：<input name="dealettime" value="<%= HttpUtility.HtmlAttributeEncode(toconfig.dealettime) %>" /><br/>
reportstarttime：<input name="reportstarttime" value="<%= HttpUtility.HtmlAttributeEncode(toconfig.reportstarttime) %>" />
reportendestime：<input name="reportendestime" value="<%= HttpUtility.HtmlAttributeEncode(toconfig.reportendestime) %>" /><br/>
Delivered：<input name="Delivered" value="<%= toconfig.Delivered %>" />
UNDelivered：<input name="UNDelivered" value="<%= toconfig.UNDelivered %>" />
SUDelivered：<input name="SUDelivered" value="<%= toconfig.SUDelivered %>" />
NOStatus：<input name="NOStatus" value="<%= toconfig.NOStatus %>" /><br/>
DeliveredStr：<input name="DeliveredStr" value="<%= HttpUtility.HtmlAttributeEncode(toconfig.DeliveredStr) %>" />
UNDeliveredStr：<input name="UNDeliveredStr" value="<%= HttpUtility.HtmlAttributeEncode(toconfig.UNDeliveredStr) %>" />
SUDeliveredStr：<input name="SUDeliveredStr" value="<%= HttpUtility.HtmlAttributeEncode(toconfig.SUDeliveredStr) %>" /><br/>
reportsuccess：<input name="reportsuccess" value="<%= toconfig.reportsuccess %>" />
reportfailed：<input name="reportfailed" value="<%= toconfig.reportfailed %>" />
submitfailed：<input name="submitfailed" value="<%= toconfig.submitfailed %>" /><br/>
用户ID：<input name="UserID" value="<%= HttpUtility.HtmlAttributeEncode(toconfig.UserID) %>" />
通道：<select name="InterfaceID"><option value=""></option><%= getInterface(toconfig.InterfaceID) %></select>
任务ID：<input name="TaskID" value="<%= HttpUtility.HtmlAttributeEncode(toconfig.TaskID) %>" /><br/>
<input type="submit" value=" 保存 " />
</form>
</body>
</html>
