<%@ Page Language="C#" AutoEventWireup="true" Inherits="customer_add" %>
<html>
<head><meta charset="utf-8" /><title>添加联系人</title>
<script type="text/javascript">function locationhref(u){location.href=u;}</script></head>
<body>
<form method="post" action="customeradd.aspx?action=addcustomer">
分组：<select name="groupid"><option value="">不归属组</option><%= getGroup() %></select><br/>
名称：<input type="text" name="clientname" value="" /><br/>
手机：<input type="text" name="mobile" value="" /><br/>
生日(月.日)：<input type="text" name="birthday" value="" /><br/>
称呼：<input type="text" name="call" value="" /><br/>
QQ：<input type="text" name="qq" value="" /><br/>
邮箱：<input type="text" name="email" value="" /><br/>
职务：<input type="text" name="post" value="" /><br/>
公司：<input type="text" name="company" value="" /><br/>
公司电话：<input type="text" name="compaymobile" value="" /><br/>
地址：<input type="text" name="address" value="" /><br/>
备注：<input type="text" name="remark" value="" /><br/>
身份证号：<input type="text" name="identitysno" value="" /><br/>
用户类型：<input type="text" name="usertypes" value="" /><br/>
区域：<input type="text" name="userloadsname" value="" /><br/>
区域编号：<input type="text" name="userloadsno" value="" /><br/>
小区：<input type="text" name="usercommunity" value="" /><br/>
楼号：<input type="text" name="userbuildings" value="" /><br/>
单元：<input type="text" name="userunits" value="" /><br/>
房号：<input type="text" name="userhousenos" value="" /><br/>
机号：<input type="text" name="usermachinenos" value="" /><br/>
供暖状态：<input type="text" name="gongnuanstatus" value="" /><br/>
<input type="submit" value=" 添加 " /> <a href="customer.aspx">返回</a>
</form>
</body>
</html>
