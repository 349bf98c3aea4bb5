<%@ Page Language="C#" AutoEventWireup="true" Inherits="_regmodel" %>
<html>
<head><meta charset="utf-8" /><title>注册模板</title></head>
<body>
<form method="post" action="regmodel.aspx?action=edit">
isopen <input type="text" name="isopen" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isopen + "") %>" /><br/>
usephone <input type="text" name="usephone" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.usephone + "") %>" /><br/>
point <input type="text" name="point" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.point + "") %>" /><br/>
usertype <input type="text" name="usertype" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.usertype + "") %>" /><br/>
payinfo <input type="text" name="payinfo" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.payinfo + "") %>" /><br/>
iscall <input type="text" name="iscall" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.iscall + "") %>" /><br/>
islongsms <input type="text" name="islongsms" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.islongsms + "") %>" /><br/>
issub <input type="text" name="issub" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.issub + "") %>" /><br/>
charge <input type="text" name="charge" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.charge + "") %>" /><br/>
isstatus <input type="text" name="isstatus" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isstatus + "") %>" /><br/>
isdownload <input type="text" name="isdownload" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isdownload + "") %>" /><br/>
price <input type="text" name="price" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.price + "") %>" /><br/>
isauto <input type="text" name="isauto" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isauto + "") %>" /><br/>
deduct <input type="text" name="deduct" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.deduct + "") %>" /><br/>
smslong <input type="text" name="smslong" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.smslong + "") %>" /><br/>
ismms <input type="text" name="ismms" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.ismms + "") %>" /><br/>
isaudit <input type="text" name="isaudit" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isaudit + "") %>" /><br/>
isshowinterface <input type="text" name="isshowinterface" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isshowinterface + "") %>" /><br/>
isbtnfilter <input type="text" name="isbtnfilter" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isbtnfilter + "") %>" /><br/>
isbtnsecfilter <input type="text" name="isbtnsecfilter" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isbtnsecfilter + "") %>" /><br/>
isbtnsame <input type="text" name="isbtnsame" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isbtnsame + "") %>" /><br/>
isqueryphone <input type="text" name="isqueryphone" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isqueryphone + "") %>" /><br/>
isqueryvoucher <input type="text" name="isqueryvoucher" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isqueryvoucher + "") %>" /><br/>
isresource <input type="text" name="isresource" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isresource + "") %>" /><br/>
isfileresource <input type="text" name="isfileresource" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isfileresource + "") %>" /><br/>
mmsprice <input type="text" name="mmsprice" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.mmsprice + "") %>" /><br/>
isordersms <input type="text" name="isordersms" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isordersms + "") %>" /><br/>
conntectsign <input type="text" name="conntectsign" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.conntectsign + "") %>" /><br/>
isrepeat <input type="text" name="isrepeat" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isrepeat + "") %>" /><br/>
isrestore <input type="text" name="isrestore" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isrestore + "") %>" /><br/>
subpackage <input type="text" name="subpackage" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.subpackage + "") %>" /><br/>
isaccumulate <input type="text" name="isaccumulate" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isaccumulate + "") %>" /><br/>
accumulate <input type="text" name="accumulate" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.accumulate + "") %>" /><br/>
previoustime <input type="text" name="previoustime" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.previoustime + "") %>" /><br/>
auditnum <input type="text" name="auditnum" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.auditnum + "") %>" /><br/>
isreissue <input type="text" name="isreissue" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isreissue + "") %>" /><br/>
priority <input type="text" name="priority" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.priority + "") %>" /><br/>
isresend <input type="text" name="isresend" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isresend + "") %>" /><br/>
deductstart <input type="text" name="deductstart" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.deductstart + "") %>" /><br/>
sendForceSign <input type="text" name="sendForceSign" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.sendForceSign + "") %>" /><br/>
forceSign <input type="text" name="forceSign" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.forceSign + "") %>" /><br/>
regmsg <input type="text" name="regmsg" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.regmsg + "") %>" /><br/>
iscollectwhite <input type="text" name="iscollectwhite" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.iscollectwhite + "") %>" /><br/>
isusewhite <input type="text" name="isusewhite" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.isusewhite + "") %>" /><br/>
mobilemaxsend <input type="text" name="mobilemaxsend" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.mobilemaxsend + "") %>" /><br/>
regvalicode <input type="text" name="regvalicode" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.regvalicode + "") %>" /><br/>
sendusedmsg <input type="text" name="sendusedmsg" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.sendusedmsg + "") %>" /><br/>
sendregsmsg <input type="text" name="sendregsmsg" value="<%= HttpUtility.HtmlAttributeEncode(reginfo.sendregsmsg + "") %>" /><br/>
parentuserid <select name="parentuserid"><%= getParentUser(reginfo.parentuserid) %></select><br/>
businessuserid <select name="businessuserid"><%= getUser(1, reginfo.businessuserid) %></select><br/>
financialuserid <select name="financialuserid"><%= getUser(3, reginfo.financialuserid) %></select><br/>
serviceuserid <select name="serviceuserid"><%= getUser(2, reginfo.serviceuserid) %></select><br/>
manageruserid <select name="manageruserid"><%= getUser(6, reginfo.manageruserid) %></select><br/>
interfaceGroupId <%= getInterfaceGroup(reginfo.interfaceGroupId, 0) %><br/>
interfaceMMSGroupId <%= getInterfaceGroup(reginfo.interfaceMMSGroupId, 1) %><br/>
<input type="submit" value="保存" />
</form>
</body>
</html>
