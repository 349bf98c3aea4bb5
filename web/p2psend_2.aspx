<%@ Page Language="C#" AutoEventWireup="true" Inherits="p2psend_2" %>
<html>
<head><meta charset="utf-8" /><script type="text/javascript" src="jscript/common.js"></script><title>个性短信</title>
<script type="text/javascript">
function setChildMsg(content,mobileNum,smscount,phonetemp,usedfilename,flag){
document.getElementById('uploadsfilesnames').value=usedfilename;
document.getElementById('p2ptip').innerHTML='号码：'+mobileNum+'，短信条数：'+smscount;
document.getElementById('p2pcontent').value=decodeURIComponent(phonetemp.replace(/\+/g,' '));}
</script>
</head>
<body>
<p>每条短信最多 <%= msgLength %> 字。</p>
TXT(号码,内容 每行一条)：<iframe name="pu" src="p2pupload.aspx" width="400" height="40"></iframe><input type="button" value="导入" onclick="frames['pu'].Ok()" /><br/>
Excel(第一列号码，第二列内容)：<iframe name="pe" src="p2pimpexcel.aspx" width="400" height="40"></iframe><input type="button" value="导入" onclick="frames['pe'].Ok()" /><br/>
Excel(第一行列名，指定号码列)：<iframe name="pe2" src="p2pimpexcel2.aspx" width="500" height="60"></iframe><input type="button" value="导入" onclick="frames['pe2'].Ok()" /><br/>
Excel(模板)：<iframe name="pe3" src="p2pimpexcel3.aspx" width="500" height="100"></iframe><input type="button" value="导入" onclick="frames['pe3'].Ok()" /><br/>
<span id="p2ptip"></span><br/>
<textarea id="p2pcontent" rows="8" cols="60" readonly="readonly"></textarea>
<form method="post" action="p2psubmit2sms.aspx" onsubmit="return submitSms(this, '提交成功，短信条数：')">
任务名称：<input name="taskName" /><br/>
定时发送(空为立即发送)：<input name="startTime" /><br/>
<input type="hidden" name="uploadsfilesnames" id="uploadsfilesnames" />
<input type="submit" value="提交发送" />
</form>
</body>
</html>
