<%@ Page Language="C#" AutoEventWireup="true" Inherits="_config" %>
<html>
<head><meta charset="utf-8" /><title>系统设置</title></head>
<body>
<form method="post" action="config.aspx?action=config">
status <input type="text" name="status" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.status + "") %>" /><br/>
dfAuditType <input type="text" name="dfAuditType" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.dfAuditType + "") %>" /><br/>
auditType <input type="text" name="auditType" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.auditType + "") %>" /><br/>
isAlarmSmsSendOnce <input type="text" name="isAlarmSmsSendOnce" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.isAlarmSmsSendOnce + "") %>" /><br/>
stoptaskTypes <input type="text" name="stoptaskTypes" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.stoptaskTypes + "") %>" /><br/>
isusewhite <input type="text" name="isusewhite" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.isusewhite + "") %>" /><br/>
iscollectwhite <input type="text" name="iscollectwhite" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.iscollectwhite + "") %>" /><br/>
maxWhiteNum <input type="text" name="maxWhiteNum" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.MaxWhiteNum + "") %>" /><br/>
isCollectTimesWhite <input type="text" name="isCollectTimesWhite" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.IsCollectTimesWhite + "") %>" /><br/>
timesWhiteStartNum <input type="text" name="timesWhiteStartNum" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.TimesWhiteStartNum + "") %>" /><br/>
<% if (Ismms == "E") { %>
mmsSizes <input type="text" name="mmsSizes" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.MmsSizes + "") %>" /><br/>
<% } else { %>
<input type="hidden" name="mmsSizes" value="<%= configInfo.MmsSizes %>" />
<% } %>
smslongs <input type="text" name="smslongs" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.smslongs + "") %>" /><br/>
mustSign <input type="text" name="mustSign" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.MustSign + "") %>" /><br/>
sendForceSignLocs <input type="text" name="sendForceSignLocs" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.sendForceSignLocs + "") %>" /><br/>
sendForceSignAuto <input type="text" name="sendForceSignAuto" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.sendForceSignAuto + "") %>" /><br/>
showPU <input type="text" name="showPU" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.ShowPU + "") %>" /><br/>
showBU <input type="text" name="showBU" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.ShowBU + "") %>" /><br/>
useMinMax <input type="text" name="useMinMax" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.UseMinMax + "") %>" /><br/>
minNum <input type="text" name="minNum" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.MinNum + "") %>" /><br/>
maxNum <input type="text" name="maxNum" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.MaxNum + "") %>" /><br/>
priorityKeyword<br/><textarea name="priorityKeyword" rows="4" cols="40"><%= HttpUtility.HtmlEncode(configInfo.PriorityKeyword + "") %></textarea><br/>
blackKeyword<br/><textarea name="blackKeyword" rows="4" cols="40"><%= HttpUtility.HtmlEncode(configInfo.BlackKeyword + "") %></textarea><br/>
whiteKeyword<br/><textarea name="whiteKeyword" rows="4" cols="40"><%= HttpUtility.HtmlEncode(configInfo.WhiteKeyword + "") %></textarea><br/>
<% if (checkright(6502)) { %>
setuseagents <input type="text" name="setuseagents" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.setuseagents + "") %>" /><br/>
<% } else { %>
<input type="hidden" name="setuseagents" value="0" />
<% } %>
<% if (checkright(6501)) { %>
setfocussignsort <input type="text" name="setfocussignsort" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.setfocussignsort + "") %>" /><br/>
<% } else { %>
<input type="hidden" name="setfocussignsort" value="0" />
<% } %>
useSplit <input type="text" name="useSplit" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.UseSplit + "") %>" /><br/>
alarmYD <select name="alarmYD"><%= getInterfacefortype(configInfo.AlarmYD + "", 21) %></select><br/>
alarmLT <select name="alarmLT"><%= getInterfacefortype(configInfo.AlarmLT + "", 31) %></select><br/>
alarmDX <select name="alarmDX"><%= getInterfacefortype(configInfo.AlarmDX + "", 41) %></select><br/>
alarmSign <input type="text" name="alarmSign" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.AlarmSign + "") %>" /><br/>
useAlarmTips <input type="text" name="useAlarmTips" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.useAlarmTips + "") %>" /><br/>
useAlarmRing <input type="text" name="useAlarmRing" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.UseAlarmRing + "") %>" /><br/>
useForceInterface <input type="text" name="useForceInterface" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.UseForceInterface + "") %>" /><br/>
forceLong <input type="text" name="forceLong" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.ForceLong + "") %>" /><br/>
forceInterfaceYD <select name="forceInterfaceYD"><%= getInterfacefortype(configInfo.ForceInterfaceYD + "", 21) %></select><br/>
forceInterfaceLT <select name="forceInterfaceLT"><%= getInterfacefortype(configInfo.ForceInterfaceLT + "", 31) %></select><br/>
forceInterfaceDX <select name="forceInterfaceDX"><%= getInterfacefortype(configInfo.ForceInterfaceDX + "", 41) %></select><br/>
useForceInterface2 <input type="text" name="useForceInterface2" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.UseForceInterface2 + "") %>" /><br/>
forceLong2 <input type="text" name="forceLong2" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.ForceLong2 + "") %>" /><br/>
forceInterfaceYD2 <select name="forceInterfaceYD2"><%= getInterfacefortype(configInfo.ForceInterfaceYD2 + "", 21) %></select><br/>
forceInterfaceLT2 <select name="forceInterfaceLT2"><%= getInterfacefortype(configInfo.ForceInterfaceLT2 + "", 31) %></select><br/>
forceInterfaceDX2 <select name="forceInterfaceDX2"><%= getInterfacefortype(configInfo.ForceInterfaceDX2 + "", 41) %></select><br/>
useMobileArea <input type="text" name="useMobileArea" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.UseMobileArea + "") %>" /><br/>
mobilemaxsend <input type="text" name="mobilemaxsend" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.mobilemaxsend + "") %>" /><br/>
MustSendNums <input type="text" name="MustSendNums" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.MustSendNums + "") %>" /><br/>
<% if (checkright(1010901)) { %>
paysconfig <input type="text" name="paysconfig" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.paysconfig + "") %>" /><br/>
<% } else { %>
<input type="hidden" name="paysconfig" value="2" />
<% } %>
<% if (checkright(6503)) { %>
rechargemessageused <input type="text" name="rechargemessageused" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.rechargemessageused + "") %>" /><br/>
rechargemessagetime <input type="text" name="rechargemessagetime" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.rechargemessagetime + "") %>" /><br/>
rechargemessageigroup <select name="rechargemessageigroup"><%= getInterfacegroups(configInfo.rechargemessageigroup) %></select><br/>
rechargemessagetext<br/><textarea name="rechargemessagetext" rows="4" cols="40"><%= HttpUtility.HtmlEncode(configInfo.rechargemessagetext + "") %></textarea><br/>
rechargemessagedates <input type="text" name="rechargemessagedates" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.rechargemessagedates + "") %>" /><br/>
<% } %>
<% if (checkright(6505)) { %>
containstextused <input type="text" name="containstextused" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.containstextused + "") %>" /><br/>
containstextsends <input type="text" name="containstextsends" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.containstextsends + "") %>" /><br/>
containstextusedtext<br/><textarea name="containstextusedtext" rows="4" cols="40"><%= HttpUtility.HtmlEncode(configInfo.containstextusedtext + "") %></textarea><br/>
<% } else { %>
<input type="hidden" name="containstextused" value="0" />
<input type="hidden" name="containstextsends" value="0" />
<input type="hidden" name="containstextusedtext" value="" />
<% } %>
autosorts <input type="text" name="autosorts" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.autosorts + "") %>" /><br/>
sortfirstuser <input type="text" name="sortfirstuser" value="<%= HttpUtility.HtmlAttributeEncode(configInfo.sortfirstuser + "") %>" /><br/>
<input type="submit" value=" 保存 " />
</form>
</body>
</html>
