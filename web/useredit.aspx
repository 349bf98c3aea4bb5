<%@ Page Language="C#" AutoEventWireup="true" Inherits="_useredit" %>
<html>
<head><title>编辑客户</title></head>
<body>
<form method="post" action="useredit.aspx?action=edit">
<input type="hidden" name="userid" value="<%= userinfo.userid %>" />
account：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.account)) %>" /><br/>
password：<input type="text" name="password" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.password)) %>" /><br/>
extno：<input type="text" name="extno" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.extno)) %>" /><br/>
realname：<input type="text" name="realname" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.realname)) %>" /><br/>
telephone：<input type="text" name="telephone" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.telephone)) %>" /><br/>
mobile：<input type="text" name="mobile" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.mobile)) %>" /><br/>
qq：<input type="text" name="qq" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.qq)) %>" /><br/>
email：<input type="text" name="email" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.email)) %>" /><br/>
valiipaddr：<input type="text" name="valiipaddr" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.valiipaddr)) %>" /><br/>
valiipaddruse：<input type="text" name="valiipaddruse" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.valiipaddruse)) %>" /><br/>
iscall：<input type="text" name="iscall" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.iscall)) %>" /><br/>
manager：<input type="text" name="manager" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.manager)) %>" /><br/>
address：<input type="text" name="address" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.address)) %>" /><br/>
remark：<input type="text" name="remark" value="" /><br/>
isstatus：<input type="text" name="isstatus" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isstatus)) %>" /><br/>
islongsms：<input type="text" name="islongsms" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.islongsms)) %>" /><br/>
isshouwaccount：<input type="text" name="isshouwaccount" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isshouwaccount)) %>" /><br/>
issub：<input type="text" name="issub" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.issub)) %>" /><br/>
isdownload：<input type="text" name="isdownload" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isdownload)) %>" /><br/>
ismms：<input type="text" name="ismms" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.ismms)) %>" /><br/>
company：<input type="text" name="company" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.company)) %>" /><br/>
companyAddr：<input type="text" name="companyAddr" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.companyAddr)) %>" /><br/>
charge：<input type="text" name="charge" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.charge)) %>" /><br/>
deduct：<input type="text" name="deduct" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.deduct)) %>" /><br/>
payinfo：<input type="text" name="payinfo" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.payinfo)) %>" /><br/>
smslong：<input type="text" name="smslong" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.smslong)) %>" /><br/>
price：<input type="text" name="price" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.price)) %>" /><br/>
isbtnfilter：<input type="text" name="isbtnfilter" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isbtnfilter)) %>" /><br/>
isbtnsecfilter：<input type="text" name="isbtnsecfilter" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isbtnsecfilter)) %>" /><br/>
isbtnsame：<input type="text" name="isbtnsame" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isbtnsame)) %>" /><br/>
isqueryphone：<input type="text" name="isqueryphone" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isqueryphone)) %>" /><br/>
isqueryvoucher：<input type="text" name="isqueryvoucher" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isqueryvoucher)) %>" /><br/>
isresource：<input type="text" name="isresource" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isresource)) %>" /><br/>
isfileresource：<input type="text" name="isfileresource" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isfileresource)) %>" /><br/>
mmsprice：<input type="text" name="mmsprice" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.mmsprice)) %>" /><br/>
isordersms：<input type="text" name="isordersms" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isordersms)) %>" /><br/>
seeOperater：<input type="text" name="seeOperater" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.SeeOperater)) %>" /><br/>
seeRealname：<input type="text" name="seeRealname" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.SeeRealname)) %>" /><br/>
seeVoucherMark：<input type="text" name="seeVoucherMark" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.SeeVoucherMark)) %>" /><br/>
SeeSubmitRe：<input type="text" name="SeeSubmitRe" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.SeeSubmitRe)) %>" /><br/>
SeeSendRe：<input type="text" name="SeeSendRe" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.SeeSendRe)) %>" /><br/>
minNum：<input type="text" name="minNum" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.MinNum)) %>" /><br/>
maxNum：<input type="text" name="maxNum" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.MaxNum)) %>" /><br/>
showPU：<input type="text" name="showPU" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.ShowPU)) %>" /><br/>
showBU：<input type="text" name="showBU" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.ShowBU)) %>" /><br/>
businessuserid：<select name="businessuserid"><%= getUser(1, userinfo.businessuserid) %></select><br/>
financialuserid：<select name="financialuserid"><%= getUser(3, userinfo.financialuserid) %></select><br/>
serviceuserid：<select name="serviceuserid"><%= getUser(2, userinfo.serviceuserid) %></select><br/>
manageruserid：<select name="manageruserid"><%= getUser(6, userinfo.manageruserid) %></select><br/>
deductstart：<input type="text" name="deductstart" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.deductstart)) %>" /><br/>
isrepeat：<input type="text" name="isrepeat" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isrepeat)) %>" /><br/>
iscollectwhite：<input type="text" name="iscollectwhite" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.iscollectwhite)) %>" /><br/>
isusewhite：<input type="text" name="isusewhite" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isusewhite)) %>" /><br/>
useBackSeg：<input type="text" name="useBackSeg" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.UseBackSeg)) %>" /><br/>
isresend：<input type="text" name="isresend" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isresend)) %>" /><br/>
isaudit：<input type="text" name="isaudit" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isaudit)) %>" /><br/>
isshowinterface：<input type="text" name="isshowinterface" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isshowinterface)) %>" /><br/>
isrestore：<input type="text" name="isrestore" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isrestore)) %>" /><br/>
isaccumulate：<input type="text" name="isaccumulate" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isaccumulate)) %>" /><br/>
isreissue：<input type="text" name="isreissue" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isreissue)) %>" /><br/>
subpackage：<input type="text" name="subpackage" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.subpackage)) %>" /><br/>
auditnum：<input type="text" name="auditnum" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.auditnum)) %>" /><br/>
accumulate：<input type="text" name="accumulate" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.accumulate)) %>" /><br/>
previoustime：<input type="text" name="previoustime" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.previoustime)) %>" /><br/>
sendForceSign：<input type="text" name="sendForceSign" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.sendForceSign)) %>" /><br/>
forceSign：<input type="text" name="forceSign" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.forceSign)) %>" /><br/>
mustSign：<input type="text" name="mustSign" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.MustSign)) %>" /><br/>
interfaceGroupId：<input type="text" name="interfaceGroupId" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.interfaceGroupId)) %>" /><br/>
interfaceMMSGroupId：<input type="text" name="interfaceMMSGroupId" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.interfaceMMSGroupId)) %>" /><br/>
<label><input type="checkbox" name="isSetChild" value="1" />isSetChild</label><br/>
custgroupid：<select name="custgroupid"><%= getCustomGroup(userinfo.custgroupid) %></select><br/>
showupTime：<input type="text" name="showupTime" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.showupTime)) %>" /><br/>
priority：<input type="text" name="priority" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.Priority)) %>" /><br/>
useBlack：<input type="text" name="useBlack" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.UseBlack)) %>" /><br/>
useForceInterface：<input type="text" name="useForceInterface" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.UseForceInterface)) %>" /><br/>
useMobileArea：<input type="text" name="useMobileArea" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.UseMobileArea)) %>" /><br/>
isvms：<input type="text" name="isvms" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.Isvms)) %>" /><br/>
vmsprice：<input type="text" name="vmsprice" value="<%= (int)userinfo.Vmsprice %>" /><br/>
interfaceVMSGroupId：<input type="text" name="interfaceVMSGroupId" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.InterfacevmsGroupId)) %>" /><br/>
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
<label><input type="checkbox" name="ispackageGroupIdSetChild" value="1" />ispackageGroupIdSetChild</label><br/>
<label><input type="checkbox" name="isSetChildextno" value="1" />isSetChildextno</label><br/>
<label><input type="checkbox" name="isinterfaceSmsWhiteGroupId" value="1" />isinterfaceSmsWhiteGroupId</label><br/>
<label><input type="checkbox" name="isinterfaceMmsWhiteGroupId" value="1" />isinterfaceMmsWhiteGroupId</label><br/>
<label><input type="checkbox" name="isinterfaceVmsWhiteGroupId" value="1" />isinterfaceVmsWhiteGroupId</label><br/>
<label><input type="checkbox" name="usedallsrechargemessage" value="1" />usedallsrechargemessage</label><br/>
<label><input type="checkbox" name="usedallscontainstextused" value="1" />usedallscontainstextused</label><br/>
<label><input type="checkbox" name="usedalls_userdefinetype" value="1" />usedalls_userdefinetype</label><br/>
<label><input type="checkbox" name="isSetsendForceSignLocs" value="1" />isSetsendForceSignLocs</label><br/>
<label><input type="checkbox" name="isSetChildcuts" value="1" />isSetChildcuts</label><br/>
<label><input type="checkbox" name="isSetsendForceSignAuto" value="1" />isSetsendForceSignAuto</label><br/>
<label><input type="checkbox" name="isSetmobilemaxsend" value="1" />isSetmobilemaxsend</label><br/>
<label><input type="checkbox" name="isSetshowdedcutes" value="1" />isSetshowdedcutes</label><br/>
<label><input type="checkbox" name="isSetdedcutescont" value="1" />isSetdedcutescont</label><br/>
<label><input type="checkbox" name="usedallssetfocussignsort" value="1" />usedallssetfocussignsort</label><br/>
<label><input type="checkbox" name="isSetChildDeduct" value="1" />isSetChildDeduct</label><br/>
<label><input type="checkbox" name="isSetShowupTime" value="1" />isSetShowupTime</label><br/>
<label><input type="checkbox" name="isSetChildwhite" value="1" />isSetChildwhite</label><br/>
<label><input type="checkbox" name="isSetChildCharge" value="1" />isSetChildCharge</label><br/>
<label><input type="checkbox" name="isSetChildresend" value="1" />isSetChildresend</label><br/>
<label><input type="checkbox" name="isSetChildislongsms" value="1" />isSetChildislongsms</label><br/>
<label><input type="checkbox" name="isSetChildiscall" value="1" />isSetChildiscall</label><br/>
<label><input type="checkbox" name="isSetChildshowinterface" value="1" />isSetChildshowinterface</label><br/>
<label><input type="checkbox" name="isSetsendForceSign" value="1" />isSetsendForceSign</label><br/>
<label><input type="checkbox" name="isSetforceSign" value="1" />isSetforceSign</label><br/>
<label><input type="checkbox" name="isSetChildisaudit" value="1" />isSetChildisaudit</label><br/>
<label><input type="checkbox" name="isSetChildCustgroupid" value="1" />isSetChildCustgroupid</label><br/>
<label><input type="checkbox" name="isSetChildPriority" value="1" />isSetChildPriority</label><br/>
<label><input type="checkbox" name="isSetChildUseBlack" value="1" />isSetChildUseBlack</label><br/>
<label><input type="checkbox" name="isSetChildUseForceInterface" value="1" />isSetChildUseForceInterface</label><br/>
<label><input type="checkbox" name="isSetChildUseMobileArea" value="1" />isSetChildUseMobileArea</label><br/>
<label><input type="checkbox" name="isSetChildUseForceInterface2" value="1" />isSetChildUseForceInterface2</label><br/>
<input type="hidden" name="cylaniastr" value="<%= HttpUtility.HtmlAttributeEncode(Request["cylaniastr"]) %>" />
<input type="submit" value=" 保存 " /> <a href="user.aspx">返回</a>
</form>
</body>
</html>
