<%@ Page Language="C#" AutoEventWireup="true" Inherits="_vmssubrecharge" %>
<html>
<head><meta charset="utf-8" /><title>语音充值</title>
<script type="text/javascript">
function pick(sel) {
    var v = sel.value.split('|');
    sel.form.point.value = v.length > 1 ? v[0] : '0';
    sel.form.money.value = v.length > 1 ? v[1] : '0';
}
</script>
</head>
<body>
<form id="clientForm" method="post" action="vmssubrecharge.aspx">
<input type="hidden" name="action" value="charge" />
<input type="hidden" name="userid" value="<%= HttpUtility.HtmlAttributeEncode(userid) %>" />
<input type="hidden" name="parentuserid" value="<%= HttpUtility.HtmlAttributeEncode(parentuserid) %>" />
<input type="hidden" name="remainpoint" value="<%= HttpUtility.HtmlAttributeEncode(remainpoint) %>" />
<input type="hidden" name="parentpayinfo" value="<%= HttpUtility.HtmlAttributeEncode(parentpayinfo) %>" />
<input type="hidden" name="subremainpoint" value="<%= HttpUtility.HtmlAttributeEncode(subremainpoint) %>" />
<input type="hidden" name="cylaniastr" value="<%= HttpUtility.HtmlAttributeEncode(Request["cylaniastr"]) %>" />
<p><%= HttpUtility.HtmlEncode(u.account) %> 语音余额：<%= u.Vmspoint - u.Vmsisusedpoint %>条，客户余额：<%= HttpUtility.HtmlEncode(subremainpoint) %>条</p>
点数：<input type="text" name="point" value="0" />
类型：<select name="chargeType"><option value="充值" selected="selected">充值</option><option value="返还">返还</option><option value="扣除">扣除</option><option value="失败返还">失败返还</option></select><br/>
金额：<input type="text" name="money" value="0" />
单价：<input type="text" name="price" value="0" /><br/>
充值套餐：<select name="cordersc" onchange="pick(this)"><%= getCharge() %></select><br/>
备注：<input type="text" name="remark" value="" /><br/>
<input type="submit" value="添 加" />
</form>
</body>
</html>
