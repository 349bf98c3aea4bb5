<%@ Page Language="C#" AutoEventWireup="true" Inherits="send" %>
<html>
<head><meta charset="utf-8" /><title>短信发送</title>
<script type="text/javascript" src="jscript/common.js"></script>
<script type="text/javascript">
function setPhone(p){var m=document.getElementById('mobile');m.value=(m.value?m.value+'\r\n':'')+p.replace(/,/g,'\r\n');}
function lines(id){return encodeURIComponent(document.getElementById(id).value.replace(/\r?\n/g,'\r\n'));}
function checkMobile(){post('checkMobile.aspx','mobiles='+lines('mobile')+'&errmobile='+lines('errmobile'),function(t){eval(t);});}
function checkCount(){post('checkvalidate.aspx','checkmobile='+lines('mobile'),function(t){document.getElementById('mobiletip').innerHTML=t;document.getElementById('mobiletip').style.display='';});}
</script>
</head>
<body>
<form method="get" action="send.aspx">
<input type="hidden" name="action" value="selgroup" />通讯录组号(逗号分隔，-2 为全部)：<input name="selgroup" /> <input type="submit" value="取组内号码" />
</form>
<form method="post" action="submitsms.aspx" onsubmit="return submitSms(this)">
任务名称：<input name="taskName" value="<%= HttpUtility.HtmlAttributeEncode(taskName) %>" /><br/>
定时发送(空为立即发送)：<input name="startTime" value="<%= HttpUtility.HtmlAttributeEncode(startTime) %>" /><br/>
通道：<%= getInterface() %><br/>
短信内容(最多 <%= msgLength %> 字)：<br/><textarea name="msgcontent" rows="5" cols="60"><%= HttpUtility.HtmlEncode(sms) %></textarea><br/>
签名：<%= SignSelect %> <input type="checkbox" name="useUserSign" value="1" />加签名 <input name="usign" /> <%= ForceSelect %><br/>
号码(每行一个)：<br/><textarea name="mobile" id="mobile" rows="8" cols="30"><%= HttpUtility.HtmlEncode(string.Join(",", Array.FindAll(tel.Split(','), n => n != "" && n != "as"))) %></textarea>
<input type="button" value="检查号码" onclick="checkMobile()" /> <input type="button" value="统计号码" onclick="checkCount()" />
<span id="mobiletip" style="display:none"></span>
<span id="showerrmobile" style="display:none">错误号码：<textarea id="errmobile" name="errmobile" rows="3" cols="30"></textarea></span><br/>
固话号码数：<input name="telephonenumber" value="0" /> <input type="hidden" name="mobilenumber" /><input type="hidden" name="countnumber" />
<input type="hidden" name="iscall" value="<%= HttpUtility.HtmlAttributeEncode(iscall) %>" /><input type="hidden" name="checkcontent" value="<%= HttpUtility.HtmlAttributeEncode(checkcontent) %>" /><br/>
<input type="submit" value="提交发送" />
</form>
<p>从文件导入号码：</p>
TXT：<iframe name="ut" src="uploadtxt.aspx?uploadtypes=1&amp;retsstatus=1" width="400" height="40"></iframe><input type="button" value="导入" onclick="frames['ut'].Ok()" /><br/>
Excel：<iframe name="ue" src="uploadexcel.aspx?uploadtypes=1&amp;retsstatus=1" width="400" height="40"></iframe><input type="button" value="导入" onclick="frames['ue'].Ok()" /><br/>
TXT(不检查号码)：<iframe name="up" src="upload.aspx" width="400" height="40"></iframe><input type="button" value="导入" onclick="frames['up'].Ok()" /><br/>
Excel 2003：<iframe name="ie" src="impexcel.aspx" width="400" height="40"></iframe><input type="button" value="导入" onclick="frames['ie'].Ok()" /><br/>
<iframe src="import.aspx" width="500" height="120"></iframe><br/>
<iframe src="importdata.aspx" width="500" height="40"></iframe>
</body>
</html>
