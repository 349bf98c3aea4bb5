<%@ Page Language="C#" AutoEventWireup="true" Inherits="_useraddFast" %>
<html>
<head><title>快速开户</title></head>
<body>
<form method="post" action="useraddFast.aspx?action=add">
account：<input type="text" name="account" value="" /><br/>
extno：<input type="text" name="extno" value="" /><br/>
password：<input type="text" name="password" value="" /><br/>
realname：<input type="text" name="realname" value="" /><br/>
telephone：<input type="text" name="telephone" value="" /><br/>
mobile：<input type="text" name="mobile" value="" /><br/>
qq：<input type="text" name="qq" value="" /><br/>
email：<input type="text" name="email" value="" /><br/>
valiipaddr：<input type="text" name="valiipaddr" value="0" /><br/>
valiipaddruse：<input type="text" name="valiipaddruse" value="" /><br/>
iscall：<input type="text" name="iscall" value="1" /><br/>
manager：<input type="text" name="manager" value="" /><br/>
address：<input type="text" name="address" value="" /><br/>
issub：<input type="text" name="issub" value="0" /><br/>
isshouwaccount：<input type="text" name="isshouwaccount" value="0" /><br/>
islongsms：<input type="text" name="islongsms" value="0" /><br/>
isdownload：<input type="text" name="isdownload" value="0" /><br/>
isrepeat：<input type="text" name="isrepeat" value="0" /><br/>
smslong：<input type="text" name="smslong" value="70" /><br/>
company：<input type="text" name="company" value="" /><br/>
companyAddr：<input type="text" name="companyAddr" value="" /><br/>
isbtnfilter：<input type="text" name="isbtnfilter" value="0" /><br/>
isbtnsecfilter：<input type="text" name="isbtnsecfilter" value="0" /><br/>
isbtnsame：<input type="text" name="isbtnsame" value="0" /><br/>
isqueryphone：<input type="text" name="isqueryphone" value="0" /><br/>
isqueryvoucher：<input type="text" name="isqueryvoucher" value="0" /><br/>
isresource：<input type="text" name="isresource" value="0" /><br/>
isfileresource：<input type="text" name="isfileresource" value="0" /><br/>
mmsprice：<input type="text" name="mmsprice" value="0" /><br/>
isordersms：<input type="text" name="isordersms" value="0" /><br/>
seeOperater：<input type="text" name="seeOperater" value="0" /><br/>
seeRealname：<input type="text" name="seeRealname" value="0" /><br/>
seeVoucherMark：<input type="text" name="seeVoucherMark" value="0" /><br/>
SeeSubmitRe：<input type="text" name="SeeSubmitRe" value="0" /><br/>
SeeSendRe：<input type="text" name="SeeSendRe" value="0" /><br/>
isstatus：<input type="text" name="isstatus" value="1" /><br/>
charge：<input type="text" name="charge" value="0" /><br/>
isrestore：<input type="text" name="isrestore" value="0" /><br/>
payinfo：<input type="text" name="payinfo" value="0" /><br/>
price：<input type="text" name="price" value="6" /><br/>
ismms：<input type="text" name="ismms" value="0" /><br/>
iscollectwhite：<input type="text" name="iscollectwhite" value="0" /><br/>
isusewhite：<input type="text" name="isusewhite" value="0" /><br/>
useBackSeg：<input type="text" name="useBackSeg" value="0" /><br/>
isresend：<input type="text" name="isresend" value="0" /><br/>
isaudit：<input type="text" name="isaudit" value="0" /><br/>
isshowinterface：<input type="text" name="isshowinterface" value="0" /><br/>
isaccumulate：<input type="text" name="isaccumulate" value="0" /><br/>
accumulate：<input type="text" name="accumulate" value="0" /><br/>
previoustime：<input type="text" name="previoustime" value="0" /><br/>
isreissue：<input type="text" name="isreissue" value="0" /><br/>
subpackage：<input type="text" name="subpackage" value="0" /><br/>
auditnum：<input type="text" name="auditnum" value="0" /><br/>
sendForceSign：<input type="text" name="sendForceSign" value="0" /><br/>
forceSign：<input type="text" name="forceSign" value="" /><br/>
mustSign：<input type="text" name="mustSign" value="0" /><br/>
interfaceGroupId：<input type="text" name="interfaceGroupId" value="" /><br/>
interfaceMMSGroupId：<input type="text" name="interfaceMMSGroupId" value="" /><br/>
custgroupid：<select name="custgroupid"><%= getCustomGroup() %></select><br/>
showupTime：<input type="text" name="showupTime" value="0" /><br/>
priority：<input type="text" name="priority" value="0" /><br/>
useBlack：<input type="text" name="useBlack" value="0" /><br/>
useForceInterface：<input type="text" name="useForceInterface" value="0" /><br/>
useMobileArea：<input type="text" name="useMobileArea" value="0" /><br/>
useForceInterface2：<input type="text" name="useForceInterface2" value="0" /><br/>
getreportmotype：<input type="text" name="getreportmotype" value="0" /><br/>
reporturls：<input type="text" name="reporturls" value="" /><br/>
mourls：<input type="text" name="mourls" value="" /><br/>
sendForceSignLocs：<input type="text" name="sendForceSignLocs" value="0" /><br/>
sendForceSignAuto：<input type="text" name="sendForceSignAuto" value="0" /><br/>
minsendused：<input type="text" name="minsendused" value="0" /><br/>
minsendnum：<input type="text" name="minsendnum" value="0" /><br/>
minsendsorts：<input type="text" name="minsendsorts" value="0" /><br/>
minsendwaits：<input type="text" name="minsendwaits" value="0" /><br/>
minsenddedcut：<input type="text" name="minsenddedcut" value="0" /><br/>
showdedcutes：<input type="text" name="showdedcutes" value="0" /><br/>
dedcutescont：<input type="text" name="dedcutescont" value="0" /><br/>
mobilemaxsend：<input type="text" name="mobilemaxsend" value="0" /><br/>
<input type="submit" value=" 保存 " /> <a href="user.aspx">返回</a>
</form>
</body>
</html>
