<%@ Page Language="C#" AutoEventWireup="true" Inherits="_agentsedit" %>
<html>
<head><title>编辑代理商</title></head>
<body>
<form method="post" action="agentsedit.aspx?action=edit">
<input type="hidden" name="clientid" value="<%= userinfo.clientid %>" />
名称：<input type="text" name="clientname" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.clientname) %>" /><br/>
手机：<input type="text" name="mobile" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.mobile) %>" /><br/>
平台地址：<input type="text" name="clientip" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.clientip) %>" /><br/>
账号：<input type="text" name="clientaccount" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.clientaccount) %>" /><br/>
密码：<input type="text" name="clientpwd" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.clientpwd) %>" /><br/>
生日：<input type="text" name="birthday" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.birthday) %>" /><br/>
电话：<input type="text" name="call" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.call) %>" /><br/>
QQ：<input type="text" name="qq" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.qq) %>" /><br/>
地址：<input type="text" name="address" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.address) %>" /><br/>
邮编：<input type="text" name="post" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.post) %>" /><br/>
公司：<input type="text" name="company" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.company) %>" /><br/>
公司电话：<input type="text" name="compaymobile" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.compaymobile) %>" /><br/>
邮箱：<input type="text" name="email" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.email) %>" /><br/>
备注：<textarea name="remark"><%= HttpUtility.HtmlEncode(userinfo.remark) %></textarea><br/>
<input type="submit" value=" 保存 " /> <a href="agents.aspx">返回</a>
</form>
</body>
</html>
