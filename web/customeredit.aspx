<%@ Page Language="C#" AutoEventWireup="true" Inherits="_customeredit" %>
<html>
<head><meta charset="utf-8" /><title>编辑联系人</title>
<script type="text/javascript">function locationhref(u){location.href=u;}</script></head>
<body>
<form method="post" action="customeredit.aspx?action=editcustomer" id="clientForm" runat="server">
<input type="hidden" name="clientid" value="<%= client.clientid %>" />
分组：<select name="groupid"><option value="">不归属组</option><%= getGroup() %></select><br/>
名称：<input type="text" name="clientname" value="<%= HttpUtility.HtmlEncode(client.clientname) %>" /><br/>
手机：<input type="text" name="mobile" value="<%= HttpUtility.HtmlEncode(client.mobile) %>" /><br/>
生日(月.日)：<input type="text" name="birthday" value="<%= bt %>" /><br/>
称呼：<input type="text" name="call" value="<%= HttpUtility.HtmlEncode(client.call) %>" /><br/>
QQ：<input type="text" name="qq" value="<%= HttpUtility.HtmlEncode(client.qq) %>" /><br/>
邮箱：<input type="text" name="email" value="<%= HttpUtility.HtmlEncode(client.email) %>" /><br/>
职务：<input type="text" name="post" value="<%= HttpUtility.HtmlEncode(client.post) %>" /><br/>
公司：<input type="text" name="company" value="<%= HttpUtility.HtmlEncode(client.company) %>" /><br/>
公司电话：<input type="text" name="compaymobile" value="<%= HttpUtility.HtmlEncode(client.compaymobile) %>" /><br/>
地址：<input type="text" name="address" value="<%= HttpUtility.HtmlEncode(client.address) %>" /><br/>
备注：<input type="text" name="remark" value="<%= HttpUtility.HtmlEncode(client.remark) %>" /><br/>
身份证号：<input type="text" name="identitysno" value="<%= HttpUtility.HtmlEncode(client.identitysno) %>" /><br/>
用户类型：<input type="text" name="usertypes" value="<%= HttpUtility.HtmlEncode(client.usertypes) %>" /><br/>
区域：<input type="text" name="userloadsname" value="<%= HttpUtility.HtmlEncode(client.userloadsname) %>" /><br/>
区域编号：<input type="text" name="userloadsno" value="<%= HttpUtility.HtmlEncode(client.userloadsno) %>" /><br/>
小区：<input type="text" name="usercommunity" value="<%= HttpUtility.HtmlEncode(client.usercommunity) %>" /><br/>
楼号：<input type="text" name="userbuildings" value="<%= HttpUtility.HtmlEncode(client.userbuildings) %>" /><br/>
单元：<input type="text" name="userunits" value="<%= HttpUtility.HtmlEncode(client.userunits) %>" /><br/>
房号：<input type="text" name="userhousenos" value="<%= HttpUtility.HtmlEncode(client.userhousenos) %>" /><br/>
机号：<input type="text" name="usermachinenos" value="<%= HttpUtility.HtmlEncode(client.usermachinenos) %>" /><br/>
供暖状态：<input type="text" name="gongnuanstatus" value="<%= HttpUtility.HtmlEncode(client.gongnuanstatus) %>" /><br/>
<input type="submit" value=" 保存 " /> <a href="customer.aspx">返回</a>
</form>
</body>
</html>
