<%@ Page Language="C#" AutoEventWireup="true" Inherits="usershowse" %>
<html>
<head><title>客户资料</title></head>
<body>
<form method="post" action="usershowse.aspx?action=edit">
<input type="hidden" name="userid" value="<%= userinfo.userid %>" />
account：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.account)) %>" /><br/>
password：<input type="text" name="password" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.password)) %>" /><br/>
realname：<input type="text" name="realname" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.realname)) %>" /><br/>
telephone：<input type="text" name="telephone" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.telephone)) %>" /><br/>
mobile：<input type="text" name="mobile" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.mobile)) %>" /><br/>
qq：<input type="text" name="qq" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.qq)) %>" /><br/>
email：<input type="text" name="email" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.email)) %>" /><br/>
manager：<input type="text" name="manager" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.manager)) %>" /><br/>
iscall：<input type="text" name="iscall" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.iscall)) %>" /><br/>
charge：<input type="text" name="charge" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.charge)) %>" /><br/>
issub：<input type="text" name="issub" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.issub)) %>" /><br/>
isstatus：<input type="text" name="isstatus" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isstatus)) %>" /><br/>
islongsms：<input type="text" name="islongsms" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.islongsms)) %>" /><br/>
isdownload：<input type="text" name="isdownload" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isdownload)) %>" /><br/>
price：<input type="text" name="price" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.price)) %>" /><br/>
smslong：<input type="text" name="smslong" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.smslong)) %>" /><br/>
company：<input type="text" name="company" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.company)) %>" /><br/>
deduct：<input type="text" name="deduct" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.deduct)) %>" /><br/>
isresend：<input type="text" name="isresend" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isresend)) %>" /><br/>
isrestore：<input type="text" name="isrestore" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isrestore)) %>" /><br/>
isshowinterface：<input type="text" name="isshowinterface" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(userinfo.isshowinterface)) %>" /><br/>
<%= ViewState["interface"] %><br/>
<input type="submit" value=" 保存 " /> <a href="user.aspx">返回</a>
</form>
</body>
</html>
