<%@ Page Language="C#" AutoEventWireup="true" Inherits="interfaceadd" %>
<html>
<head><meta charset="utf-8" /><title>添加通道</title>
<script type="text/javascript">
// getinterfacetemplate.aspx answers with a script that fills #showtemplate and #interfaceRemark.
function loadtemplate(v) {
    var x = new XMLHttpRequest(); x.open('GET', 'getinterfacetemplate.aspx?template=' + v, false); x.send();
    var $ = function (s) { var e = document.getElementById(s.substring(1)); return { html: function (h) { e.innerHTML = h; }, height: function (h) { e.style.height = h + 'px'; }, val: function (t) { e.value = t; } }; };
    eval(x.responseText);
}
</script>
</head>
<body>
<form method="post" action="interfaceadd.aspx">
<input type="hidden" name="action" value="add" />
<table>
<tr><td>通道模板</td><td><select name="template" onchange="loadtemplate(this.value)"><%= getInterface() %></select><div id="showtemplate"></div><textarea id="interfaceRemark" readonly="readonly" cols="60"></textarea></td></tr>
<tr><td>通道名称</td><td><input type="text" name="interfaceName" /></td></tr>
<tr><td>业务</td><td><select name="ismms"><% if (IsSms == "E") { %><option value="0">短信</option><% } %><% if (IsMms == "E") { %><option value="1">彩信</option><% } %><% if (IsVms == "E") { %><option value="2">语音</option><% } %></select></td></tr>
<tr><td>通道类型</td><td><select name="interfacetype"><option value="1">全网</option><option value="2">移动</option><option value="3">联通</option><option value="4">电信CDMA</option><option value="5">电信灵通</option></select></td></tr>
<tr><td>归属</td><td><select name="manageuserid"><%= getUserList() %></select></td></tr>
<tr><td>接入号</td><td><input type="text" name="AccessCode" /></td></tr>
<tr><td>付费方式</td><td><select name="payinfo"><option value="0">预付费</option><option value="1">后付费</option></select></td></tr>
<tr><td>点数</td><td><input type="text" name="point" /></td></tr>
<tr><td>单价</td><td><input type="text" name="price" /></td></tr>
<tr><td>优先级</td><td><input type="text" name="priority" /></td></tr>
<tr><td>每条字数</td><td><input type="text" name="losm" value="70" /></td></tr>
<tr><td>每包最大号码数</td><td><input type="text" name="maximum" value="50" /></td></tr>
<tr><td>阈值</td><td><input type="text" name="Threshold" value="50" /></td></tr>
<tr><td>日限量</td><td><input type="text" name="DailyThreshold" value="0" /></td></tr>
<tr><td>长短信</td><td><select name="islong"><option value="0">不支持</option><option value="1">支持</option></select></td></tr>
<tr><td>上行</td><td><select name="iscall"><option value="0">不支持</option><option value="1">支持</option></select></td></tr>
<tr><td>扩展号</td><td><select name="ExtNoFlag"><option value="0">否</option><option value="1">是</option></select></td></tr>
<tr><td>透传</td><td><select name="Transparentflag"><option value="0">否</option><option value="1">是</option></select></td></tr>
<tr><td>审核</td><td><select name="isauditinf"><option value="0">否</option><option value="1">是</option></select></td></tr>
<tr><td>发送时段</td><td><input type="text" name="amtime" /> - <input type="text" name="pmtime" /></td></tr>
<tr><td>审核地址</td><td><input type="text" name="ApproveUrl" /> 返回 <input type="text" name="ApproveRespone" /></td></tr>
<tr><td>审核结果地址</td><td><input type="text" name="ApproveResponeUrl" /> 返回 <input type="text" name="ApproveResponeUrlRespone" /></td></tr>
<tr><td>号段地区</td><td><textarea name="mobileareas"></textarea> <input type="checkbox" name="isusemobileno" value="1" />启用</td></tr>
<tr><td>最少发送</td><td><input type="text" name="minsendnum" value="0" /> 扣减 <input type="text" name="minsenddedcut" value="0" /> 排序 <input type="text" name="minsendsorts" value="0" /></td></tr>
<tr><td>签名</td><td>转签名<input type="checkbox" name="sendForceSignMove" value="1" /> 强制签名<input type="checkbox" name="sendForceSignAuto" value="1" /> 范围<input type="text" name="sendForceSignLocs" value="0" />
 签名<input type="text" name="setfocussignnos" /> 位置<input type="text" name="setfocussignnolocs" value="1" /> 说明<input type="text" name="setfocussigninfos" /></td></tr>
<tr><td>黑名单序号</td><td><textarea name="blackseqnos"></textarea> <input type="checkbox" name="isuseblackseq" value="1" />启用</td></tr>
<tr><td>备注</td><td><textarea name="remark"></textarea></td></tr>
</table>
<input type="submit" value="添加" /> <a href="interface.aspx">返回</a>
</form>
</body>
</html>
