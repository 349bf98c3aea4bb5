<%@ Page Language="C#" AutoEventWireup="true" Inherits="_manageradd" %>
<html>
<head><title>添加员工</title></head>
<body>
<form method="post" action="manageradd.aspx?action=add">
账号：<input type="text" name="account" /><br/>
密码：<input type="text" name="password" /><br/>
账户类型：<select name="usertype"><option value="0">管理员</option><option value="6">客户经理</option><option value="1">业务员</option><option value="2">客服</option><option value="3">财务</option></select><br/>
付费方式：<input type="radio" name="payinfo" value="0" checked="checked" />预付费 <input type="radio" name="payinfo" value="1" />后付费<br/>
<% if (checkright(416)) { %>客户扣量百分比：<input type="text" name="deduct" value="0" /> 客户扣量初始值：<input type="text" name="deductstart" value="50" /><br/><% } %>
姓名：<input type="text" name="realname" /><br/>
电话：<input type="text" name="telephone" /><br/>
手机：<input type="text" name="mobile" /><br/>
QQ：<input type="text" name="qq" /><br/>
邮箱：<input type="text" name="email" /><br/>
<input type="submit" value=" 添加 " /> <a href="manager.aspx">返回</a>
</form>
</body>
</html>
