<%@ Page Language="C#" AutoEventWireup="true" Inherits="clientdownload" %>
<html>
<head><meta charset="utf-8" /><title>导出联系人</title></head>
<body>
<form id="clientForm" runat="server" method="get" action="clientdownload.aspx">
<input type="hidden" name="action" value="downloadcustomer" />
分组：<select name="groupid"><%= getGroup() %></select>
名称：<input type="text" name="clientname" value="<%= clientname %>" />
手机：<input type="text" name="mobile" value="<%= mobile %>" />
地址：<input type="text" name="address" value="<%= address %>" />
小区：<input type="text" name="usercommunity" value="<%= usercommunity %>" />
机号：<input type="text" name="usermachinenos" value="<%= usermachinenos %>" /><br/>
导出的列：<br/>
<label><input type="checkbox" name="names" value="mobile" checked="checked" />手机号码</label>
<label><input type="checkbox" name="names" value="clientname" checked="checked" />用户姓名</label>
<label><input type="checkbox" name="names" value="birthday" checked="checked" />用户生日</label>
<label><input type="checkbox" name="names" value="call" checked="checked" />用户称呼</label>
<label><input type="checkbox" name="names" value="qq" checked="checked" />用户QQ</label>
<label><input type="checkbox" name="names" value="address" checked="checked" />联系地址</label>
<label><input type="checkbox" name="names" value="post" checked="checked" />邮政编码</label>
<label><input type="checkbox" name="names" value="company" checked="checked" />公司名称</label>
<label><input type="checkbox" name="names" value="compaymobile" checked="checked" />工作电话</label>
<label><input type="checkbox" name="names" value="email" checked="checked" />电子邮件</label>
<label><input type="checkbox" name="names" value="remark" checked="checked" />备注信息</label>
<label><input type="checkbox" name="names" value="identitysno" checked="checked" />证件号码</label>
<label><input type="checkbox" name="names" value="usertypes" checked="checked" />用户类型</label>
<label><input type="checkbox" name="names" value="userloadsname" checked="checked" />街道路名</label>
<label><input type="checkbox" name="names" value="userloadsno" checked="checked" />街道路号</label>
<label><input type="checkbox" name="names" value="usercommunity" checked="checked" />小区</label>
<label><input type="checkbox" name="names" value="userbuildings" checked="checked" />楼号</label>
<label><input type="checkbox" name="names" value="userunits" checked="checked" />单元</label>
<label><input type="checkbox" name="names" value="userhousenos" checked="checked" />房号</label>
<label><input type="checkbox" name="names" value="usermachinenos" checked="checked" />机号</label>
<label><input type="checkbox" name="names" value="gongnuanstatus" checked="checked" />供暖状态</label>
<br/><input type="submit" value=" 导出 " />
</form>
</body>
</html>
