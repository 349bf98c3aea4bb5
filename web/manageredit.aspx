<%@ Page Language="C#" AutoEventWireup="true" Inherits="_manageredit" %>
<html>
<head><title>编辑员工</title></head>
<body>
<form method="post" action="manageredit.aspx?action=edit">
<input type="hidden" name="userid" value="<%= userinfo.userid %>" />
账号：<input type="text" name="account" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.account) %>" readonly="readonly" /><br/>
密码：<input type="text" name="password" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.password) %>" /><br/>
<% if (userinfo.usertype != 0) { %>
账户类型：<select name="usertype">
<option value="0">管理员</option>
<option value="6"<% if (userinfo.usertype == 6) { %> selected="selected"<% } %>>客户经理</option>
<option value="1"<% if (userinfo.usertype == 1) { %> selected="selected"<% } %>>业务员</option>
<option value="2"<% if (userinfo.usertype == 2) { %> selected="selected"<% } %>>客服</option>
<option value="3"<% if (userinfo.usertype == 3) { %> selected="selected"<% } %>>财务</option>
</select><br/>
<% } else { %><input type="hidden" name="usertype" value="<%= userinfo.usertype %>" /><% } %>
付费方式：<input type="radio" name="payinfo" value="0"<% if (userinfo.payinfo == 0) { %> checked="checked"<% } %> />预付费
<input type="radio" name="payinfo" value="1"<% if (userinfo.payinfo == 1) { %> checked="checked"<% } %> />后付费<br/>
<% if (checkright(416)) { %>客户扣量百分比：<input type="text" name="deduct" value="<%= userinfo.deduct %>" /> 客户扣量初始值：<input type="text" name="deductstart" value="<%= userinfo.deductstart %>" /><br/>
<% } else { %><input type="hidden" name="deduct" value="0" /><input type="hidden" name="deductstart" value="50" /><% } %>
姓名：<input type="text" name="realname" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.realname) %>" /><br/>
电话：<input type="text" name="telephone" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.telephone) %>" /><br/>
手机：<input type="text" name="mobile" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.mobile) %>" /><br/>
QQ：<input type="text" name="qq" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.qq) %>" /><br/>
邮箱：<input type="text" name="email" value="<%= HttpUtility.HtmlAttributeEncode(userinfo.email) %>" /><br/>
<input type="submit" value=" 保存 " /> <a href="manager.aspx">返回</a>
</form>
</body>
</html>
