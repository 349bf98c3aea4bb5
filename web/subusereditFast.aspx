<%@ Page Language="C#" AutoEventWireup="true" Inherits="_subusereditFast" %>
<html>
<head><title>编辑下级客户</title></head>
<body>
<form method="post" action="subusereditFast.aspx?action=edit">
<input type="hidden" name="userid" value="<%= userinfo.userid %>" />
account：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.account)) %>" /><br/>
password：<input type="text" name="password" value="" /><br/>
realname：<input type="text" name="realname" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.realname)) %>" /><br/>
telephone：<input type="text" name="telephone" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.telephone)) %>" /><br/>
mobile：<input type="text" name="mobile" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.mobile)) %>" /><br/>
qq：<input type="text" name="qq" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.qq)) %>" /><br/>
email：<input type="text" name="email" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.email)) %>" /><br/>
manager：<input type="text" name="manager" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.manager)) %>" /><br/>
address：<input type="text" name="address" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.address)) %>" /><br/>
iscall：<input type="text" name="iscall" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.iscall)) %>" /><br/>
islongsms：<input type="text" name="islongsms" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.islongsms)) %>" /><br/>
issub：<input type="text" name="issub" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.issub)) %>" /><br/>
ismms：<input type="text" name="ismms" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.ismms)) %>" /><br/>
company：<input type="text" name="company" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.company)) %>" /><br/>
companyAddr：<input type="text" name="companyAddr" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.companyAddr)) %>" /><br/>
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
SeeSubmitRe：<input type="text" name="SeeSubmitRe" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.SeeSubmitRe)) %>" /><br/>
SeeSendRe：<input type="text" name="SeeSendRe" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.SeeSendRe)) %>" /><br/>
isresend：<input type="text" name="isresend" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isresend)) %>" /><br/>
isreissue：<input type="text" name="isreissue" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isreissue)) %>" /><br/>
<label><input type="checkbox" name="isSetChildCustgroupid" value="1" />isSetChildCustgroupid</label><br/>
<label><input type="checkbox" name="isSetforceSign" value="1" />isSetforceSign</label><br/>
<input type="submit" value=" 保存 " /> <a href="subuser.aspx">返回</a>
</form>
</body>
</html>
