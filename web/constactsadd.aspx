<%@ Page Language="C#" AutoEventWireup="true" Inherits="_constactsadd" %>
<html>
<head><meta charset="utf-8" /><title>添加社区联系人</title>
<script type="text/javascript">function locationhref(u){location.href=u;}</script></head>
<body>
<form method="post" action="constactsadd.aspx?action=addcustomer">
分组：<select name="groupid"><option value="">请选择</option><%= getGroup() %></select><br/>
联系手机：<input type="text" name="familyid" /><br/>
联系地址：<input type="text" name="familyaddr" /><br/>
联系电话：<input type="text" name="familycalls" /><br/>
居住情况：<input type="text" name="familylives" /><br/>
经济情况：<input type="text" name="familymoney" /><br/>
特殊人群：<input type="text" name="familyspecial" /><br/>
居民：<input type="text" name="familycitizens" /><br/>
育龄：<input type="text" name="familychildbearing" /><br/>
独居：<input type="text" name="familyalone" /><br/>
前线：<input type="text" name="familyfront" /><br/>
户主姓名：<input type="text" name="familyhostname" /><br/>
户主号码：<input type="text" name="familyhostnos" /><br/>
户主手机：<input type="text" name="familymobiles" /><br/>
备注1：<input type="text" name="familyremark1" /><br/>
姓名：<input type="text" name="familynames" /><br/>
关系：<input type="text" name="familyanothernames" /><br/>
性别：<input type="text" name="familysexs" /><br/>
户籍：<input type="text" name="familyhousehold" /><br/>
身份证号：<input type="text" name="familycardnos" /><br/>
手机1：<input type="text" name="familymobiles1" /><br/>
手机2：<input type="text" name="familymobiles2" /><br/>
政治面貌：<input type="text" name="familypolitics" /><br/>
退休：<input type="text" name="familyretire" /><br/>
健康：<input type="text" name="familyhealth" /><br/>
就业：<input type="text" name="familyemployment" /><br/>
联系人：<input type="text" name="familycontacts" /><br/>
备注2：<input type="text" name="familyremark2" /><br/>
<input type="submit" value=" 添加 " /> <a href="constacts.aspx">返回</a>
</form>
</body>
</html>
