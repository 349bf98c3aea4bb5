<%@ Page Language="C#" AutoEventWireup="true" Inherits="checkPhone" %>
<html>
<head><meta charset="utf-8" /><title>号码检查</title>
<script type="text/javascript">
function checkMobile(){var x=new XMLHttpRequest();x.open('POST','checkMobile.aspx',true);x.setRequestHeader('Content-Type','application/x-www-form-urlencoded');x.onload=function(){eval(x.responseText);};x.send('mobiles='+encodeURIComponent(document.getElementById('mobile').value)+'&errmobile='+encodeURIComponent(document.getElementById('errmobile').value));}
</script>
</head>
<body>
号码(每行一个)：<br/><textarea id="mobile" name="mobile" rows="10" cols="40"></textarea><br/>
<input type="button" value="检查号码" onclick="checkMobile()" />
<span id="mobiletip" style="display:none"></span>
<span id="showerrmobile" style="display:none">错误号码：<textarea id="errmobile" name="errmobile" rows="3" cols="30"></textarea></span>
</body>
</html>
