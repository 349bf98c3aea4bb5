<%@ Page Language="C#" AutoEventWireup="true" Inherits="_common_add" %>
<html>
<head><title>添加常用短信</title></head>
<body>
<form method="post" action="add.aspx?action=add">
类型：<%= getsmstype(1, "") %> <span id="subsmstype"></span><br/>
内容：<br/><textarea name="sms" rows="5" cols="40" maxlength="350"></textarea><br/>
<input type="submit" value=" 确定 " /> <a href="common.aspx">返回</a>
</form>
<script type="text/javascript">
function $(s){var e=document.getElementById(s.substring(1));return {html:function(h){e.innerHTML=h;}};}
function change(v){var x=new XMLHttpRequest();x.open('GET','getmodelstemplate.aspx?actions=smscommontypes&levels=2&ptype='+encodeURIComponent(v),true);x.onload=function(){eval(x.responseText);};x.send();}
if(document.getElementById('smstype'))change(document.getElementById('smstype').value);
</script>
</body>
</html>
