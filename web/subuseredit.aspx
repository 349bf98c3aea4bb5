<%@ Page Language="C#" AutoEventWireup="true" Inherits="_subuseredit" %>
<html>
<head><title>编辑下级客户</title></head>
<body>
<form method="post" action="subuseredit.aspx?action=edit">
<input type="hidden" name="userid" value="<%= userinfo.userid %>" />
password：<input type="text" name="password" value="" /><br/>
extno：<input type="text" name="extno" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.extno)) %>" /><br/>
deduct：<input type="text" name="deduct" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.deduct)) %>" /><br/>
deductstart：<input type="text" name="deductstart" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.deductstart)) %>" /><br/>
isaudit：<input type="text" name="isaudit" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isaudit)) %>" /><br/>
auditnum：<input type="text" name="auditnum" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.auditnum)) %>" /><br/>
isaccumulate：<input type="text" name="isaccumulate" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isaccumulate)) %>" /><br/>
accumulate：<input type="text" name="accumulate" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.accumulate)) %>" /><br/>
previoustime：<input type="text" name="previoustime" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.previoustime)) %>" /><br/>
custgroupid：<select name="custgroupid"><%= getCustomGroup(userinfo.custgroupid) %></select><br/>
subpackage：<input type="text" name="subpackage" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.subpackage)) %>" /><br/>
smslong：<input type="text" name="smslong" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.smslong)) %>" /><br/>
sendForceSign：<input type="text" name="sendForceSign" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.sendForceSign)) %>" /><br/>
forceSign：<input type="text" name="forceSign" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.forceSign)) %>" /><br/>
remark：<input type="text" name="remark" value="" /><br/>
interfaceGroupId：<input type="text" name="interfaceGroupId" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.interfaceGroupId)) %>" /><br/>
interfaceMMSGroupId：<input type="text" name="interfaceMMSGroupId" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.interfaceMMSGroupId)) %>" /><br/>
valiipaddr：<input type="text" name="valiipaddr" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.valiipaddr)) %>" /><br/>
valiipaddruse：<input type="text" name="valiipaddruse" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.valiipaddruse)) %>" /><br/>
iscollectwhite：<input type="text" name="iscollectwhite" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.iscollectwhite)) %>" /><br/>
isusewhite：<input type="text" name="isusewhite" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isusewhite)) %>" /><br/>
priority：<input type="text" name="priority" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.Priority)) %>" /><br/>
useBlack：<input type="text" name="useBlack" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.UseBlack)) %>" /><br/>
useForceInterface：<input type="text" name="useForceInterface" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.UseForceInterface)) %>" /><br/>
useForceInterface2：<input type="text" name="useForceInterface2" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.UseForceInterface2)) %>" /><br/>
getreportmotype：<input type="text" name="getreportmotype" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.getreportmotype)) %>" /><br/>
reporturls：<input type="text" name="reporturls" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.reporturls)) %>" /><br/>
mourls：<input type="text" name="mourls" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.mourls)) %>" /><br/>
sendForceSignLocs：<input type="text" name="sendForceSignLocs" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.sendForceSignLocs)) %>" /><br/>
sendForceSignAuto：<input type="text" name="sendForceSignAuto" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.sendForceSignAuto)) %>" /><br/>
minsendused：<input type="text" name="minsendused" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.minsendused)) %>" /><br/>
minsendnum：<input type="text" name="minsendnum" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.minsendnum)) %>" /><br/>
minsendsorts：<input type="text" name="minsendsorts" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.minsendsorts)) %>" /><br/>
minsendwaits：<input type="text" name="minsendwaits" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.minsendwaits)) %>" /><br/>
minsenddedcut：<input type="text" name="minsenddedcut" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.minsenddedcut)) %>" /><br/>
showdedcutes：<input type="text" name="showdedcutes" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.showdedcutes)) %>" /><br/>
dedcutescont：<input type="text" name="dedcutescont" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.dedcutescont)) %>" /><br/>
mobilemaxsend：<input type="text" name="mobilemaxsend" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.mobilemaxsend)) %>" /><br/>
packageGroupId：<input type="text" name="packageGroupId" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.packageGroupId)) %>" /><br/>
interfaceSmsWhiteGroupId：<input type="text" name="interfaceSmsWhiteGroupId" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.interfaceSmsWhiteGroupId)) %>" /><br/>
interfaceMmsWhiteGroupId：<input type="text" name="interfaceMmsWhiteGroupId" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.interfaceMmsWhiteGroupId)) %>" /><br/>
interfaceVmsWhiteGroupId：<input type="text" name="interfaceVmsWhiteGroupId" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.interfaceVmsWhiteGroupId)) %>" /><br/>
setfocussignsort：<input type="text" name="setfocussignsort" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.setfocussignsort)) %>" /><br/>
rechargemessageused：<input type="text" name="rechargemessageused" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.rechargemessageused)) %>" /><br/>
rechargemessage：<input type="text" name="rechargemessage" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.rechargemessage)) %>" /><br/>
containstextused：<input type="text" name="containstextused" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.containstextused)) %>" /><br/>
userdefinetype：<input type="text" name="userdefinetype" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.userdefinetype)) %>" /><br/>
<label><input type="checkbox" name="isSetChild" value="1" />isSetChild</label><br/>
<label><input type="checkbox" name="ispackageGroupIdSetChild" value="1" />ispackageGroupIdSetChild</label><br/>
<label><input type="checkbox" name="isSetChildextno" value="1" />isSetChildextno</label><br/>
<label><input type="checkbox" name="isinterfaceSmsWhiteGroupId" value="1" />isinterfaceSmsWhiteGroupId</label><br/>
<label><input type="checkbox" name="isinterfaceMmsWhiteGroupId" value="1" />isinterfaceMmsWhiteGroupId</label><br/>
<label><input type="checkbox" name="isinterfaceVmsWhiteGroupId" value="1" />isinterfaceVmsWhiteGroupId</label><br/>
<label><input type="checkbox" name="usedallsrechargemessage" value="1" />usedallsrechargemessage</label><br/>
<label><input type="checkbox" name="usedallscontainstextused" value="1" />usedallscontainstextused</label><br/>
<label><input type="checkbox" name="usedalls_userdefinetype" value="1" />usedalls_userdefinetype</label><br/>
<label><input type="checkbox" name="isSetsendForceSignLocs" value="1" />isSetsendForceSignLocs</label><br/>
<label><input type="checkbox" name="isSetshowdedcutes" value="1" />isSetshowdedcutes</label><br/>
<label><input type="checkbox" name="isSetdedcutescont" value="1" />isSetdedcutescont</label><br/>
<label><input type="checkbox" name="isSetChildcuts" value="1" />isSetChildcuts</label><br/>
<label><input type="checkbox" name="isSetsendForceSignAuto" value="1" />isSetsendForceSignAuto</label><br/>
<label><input type="checkbox" name="isSetmobilemaxsend" value="1" />isSetmobilemaxsend</label><br/>
<label><input type="checkbox" name="usedallssetfocussignsort" value="1" />usedallssetfocussignsort</label><br/>
<label><input type="checkbox" name="isSetChildwhite" value="1" />isSetChildwhite</label><br/>
<label><input type="checkbox" name="isSetChildCustgroupid" value="1" />isSetChildCustgroupid</label><br/>
<label><input type="checkbox" name="isSetChildisaudit" value="1" />isSetChildisaudit</label><br/>
<label><input type="checkbox" name="isSetsendForceSign" value="1" />isSetsendForceSign</label><br/>
<label><input type="checkbox" name="isSetforceSign" value="1" />isSetforceSign</label><br/>
<label><input type="checkbox" name="isSetChildPriority" value="1" />isSetChildPriority</label><br/>
<label><input type="checkbox" name="isSetChildUseBlack" value="1" />isSetChildUseBlack</label><br/>
<label><input type="checkbox" name="isSetChildUseForceInterface" value="1" />isSetChildUseForceInterface</label><br/>
<label><input type="checkbox" name="isSetChildUseForceInterface2" value="1" />isSetChildUseForceInterface2</label><br/>
<input type="submit" value=" 保存 " /> <a href="subuser.aspx">返回</a>
</form>
</body>
</html>
