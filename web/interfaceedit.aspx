<%@ Page Language="C#" AutoEventWireup="true" Inherits="interfaceedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑通道</title></head>
<body>
<form method="post" action="interfaceedit.aspx">
<input type="hidden" name="action" value="edit" />
<input type="hidden" name="interfaceid" value="<%= interfaceinfo.interfaceID %>" />
<input type="hidden" name="template" value="<%= interfaceinfo.template %>" />
<table>
<tr><td>通道模板</td><td><%= HttpUtility.HtmlEncode(templateName) %><%= showhtml %><pre><%= HttpUtility.HtmlEncode(templateRemark) %></pre></td></tr>
<tr><td>通道名称</td><td><input type="text" name="interfaceName" value="<%= HttpUtility.HtmlAttributeEncode(interfaceinfo.interfaceName) %>" /></td></tr>
<tr><td>业务</td><td><select name="ismms"><option value="0"<%= interfaceinfo.ismms == 0 ? " selected" : "" %>>短信</option><option value="1"<%= interfaceinfo.ismms == 1 ? " selected" : "" %>>彩信</option><option value="2"<%= interfaceinfo.ismms == 2 ? " selected" : "" %>>语音</option></select></td></tr>
<tr><td>通道类型</td><td><input type="text" name="interfacetype" value="<%= interfaceinfo.interfacetype %>" />(1全网 2移动 3联通 4电信CDMA 5电信灵通)</td></tr>
<tr><td>归属</td><td><select name="manageuserid"><%= getUserList() %></select></td></tr>
<tr><td>接入号</td><td><input type="text" name="AccessCode" value="<%= HttpUtility.HtmlAttributeEncode(interfaceinfo.AccessCode) %>" /></td></tr>
<tr><td>付费方式</td><td><select name="payinfo"><option value="0"<%= interfaceinfo.payinfo == 0 ? " selected" : "" %>>预付费</option><option value="1"<%= interfaceinfo.payinfo == 1 ? " selected" : "" %>>后付费</option></select></td></tr>
<% if (checkright(6112)) { %><tr><td>点数</td><td><input type="text" name="point" value="<%= interfaceinfo.point %>" /> 余额 <input type="text" name="remainpoint" value="<%= interfaceinfo.remainpoint %>" /></td></tr><% } %>
<tr><td>单价</td><td><input type="text" name="price" value="<%= interfaceinfo.price %>" /></td></tr>
<tr><td>优先级</td><td><input type="text" name="priority" value="<%= interfaceinfo.priority %>" /></td></tr>
<tr><td>每条字数</td><td><input type="text" name="losm" value="<%= interfaceinfo.Losm %>" /></td></tr>
<tr><td>每包最大号码数</td><td><input type="text" name="maximum" value="<%= interfaceinfo.maximum %>" /></td></tr>
<tr><td>阈值</td><td><input type="text" name="Threshold" value="<%= interfaceinfo.Threshold %>" /></td></tr>
<tr><td>日限量</td><td><input type="text" name="DailyThreshold" value="<%= interfaceinfo.DailyThreshold %>" /></td></tr>
<tr><td>长短信</td><td><input type="text" name="islong" value="<%= interfaceinfo.islong %>" /> 上行 <input type="text" name="iscall" value="<%= interfaceinfo.iscall %>" /> 扩展号 <input type="text" name="ExtNoFlag" value="<%= interfaceinfo.ExtNoFlag %>" /> 透传 <input type="text" name="Transparentflag" value="<%= interfaceinfo.Transparentflag %>" /> 审核 <input type="text" name="isauditinf" value="<%= interfaceinfo.isauditinf %>" /></td></tr>
<tr><td>发送时段</td><td><input type="text" name="amtime" value="<%= HttpUtility.HtmlAttributeEncode(interfaceinfo.amtime) %>" /> - <input type="text" name="pmtime" value="<%= HttpUtility.HtmlAttributeEncode(interfaceinfo.pmtime) %>" /></td></tr>
<tr><td>审核地址</td><td><input type="text" name="ApproveUrl" value="<%= HttpUtility.HtmlAttributeEncode(interfaceinfo.ApproveUrl) %>" /> 返回 <input type="text" name="ApproveRespone" value="<%= HttpUtility.HtmlAttributeEncode(interfaceinfo.ApproveRespone) %>" /></td></tr>
<tr><td>审核结果地址</td><td><input type="text" name="ApproveResponeUrl" value="<%= HttpUtility.HtmlAttributeEncode(interfaceinfo.ApproveResponeUrl) %>" /> 返回 <input type="text" name="ApproveResponeUrlRespone" value="<%= HttpUtility.HtmlAttributeEncode(interfaceinfo.ApproveResponeUrlRespone) %>" /></td></tr>
<tr><td>号段地区</td><td><textarea name="mobileareas"><%= HttpUtility.HtmlEncode(interfaceinfo.mobileareas) %></textarea> <input type="checkbox" name="isusemobileno" value="1"<%= interfaceinfo.isusemobileno == 1 ? " checked" : "" %> />启用</td></tr>
<tr><td>最少发送</td><td><input type="text" name="minsendnum" value="<%= interfaceinfo.minsendnum %>" /> 扣减 <input type="text" name="minsenddedcut" value="<%= interfaceinfo.minsenddedcut %>" /> 排序 <input type="text" name="minsendsorts" value="<%= interfaceinfo.minsendsorts %>" /></td></tr>
<tr><td>签名</td><td>转签名<input type="text" name="sendForceSignMove" value="<%= interfaceinfo.sendForceSignMove %>" /> 强制签名<input type="text" name="sendForceSignAuto" value="<%= interfaceinfo.sendForceSignAuto %>" /> 范围<input type="text" name="sendForceSignLocs" value="<%= interfaceinfo.sendForceSignLocs %>" />
 签名<input type="text" name="setfocussignnos" value="<%= HttpUtility.HtmlAttributeEncode(interfaceinfo.setfocussignnos) %>" /> 位置<input type="text" name="setfocussignnolocs" value="<%= interfaceinfo.setfocussignnolocs %>" /> 说明<input type="text" name="setfocussigninfos" value="<%= HttpUtility.HtmlAttributeEncode(interfaceinfo.setfocussigninfos) %>" /></td></tr>
<tr><td>黑名单序号</td><td><textarea name="blackseqnos"><%= HttpUtility.HtmlEncode(interfaceinfo.blackseqnos) %></textarea> <input type="checkbox" name="isuseblackseq" value="1"<%= interfaceinfo.isuseblackseq == 1 ? " checked" : "" %> />启用</td></tr>
<tr><td>备注</td><td><textarea name="remark"><%= HttpUtility.HtmlEncode(interfaceinfo.remark) %></textarea></td></tr>
</table>
<input type="submit" value="保存" /> <a href="interface.aspx">返回</a>
</form>
</body>
</html>
