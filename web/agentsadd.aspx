<%@ Page Language="C#" AutoEventWireup="true" Inherits="_agentsadd" %>
<html>
<head><title>添加代理商</title></head>
<body>
<form method="post" action="agentsadd.aspx?action=add">
名称：<input type="text" name="clientname" /><br/>
手机：<input type="text" name="mobile" /><br/>
平台地址：<input type="text" name="clientip" /><br/>
账号：<input type="text" name="clientaccount" /><br/>
密码：<input type="text" name="clientpwd" /><br/>
生日：<input type="text" name="birthday" /><br/>
电话：<input type="text" name="call" /><br/>
QQ：<input type="text" name="qq" /><br/>
地址：<input type="text" name="address" /><br/>
邮编：<input type="text" name="post" /><br/>
公司：<input type="text" name="company" /><br/>
公司电话：<input type="text" name="compaymobile" /><br/>
邮箱：<input type="text" name="email" /><br/>
备注：<textarea name="remark"></textarea><br/>
<input type="submit" value=" 添加 " /> <a href="agents.aspx">返回</a>
</form>
</body>
</html>
