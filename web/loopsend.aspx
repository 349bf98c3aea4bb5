<%@ Page Language="C#" AutoEventWireup="true" Inherits="_loopsend" %>
<html>
<head><meta charset="utf-8" /><title>循环短信</title></head>
<body>
<form method="post" action="loopsend.aspx">
<input type="hidden" name="action" value="add" />
周期：<select name="cyctype"><option>每日</option><option>每周</option><option>每月</option><option>每年</option></select>
月 <input name="month" size="2" /> 周 <select name="week"><option>周一</option><option>周二</option><option>周三</option><option>周四</option><option>周五</option><option>周六</option><option>周日</option></select>
日 <input name="day" size="2" /> 时 <input name="hour" size="2" /> 分 <input name="minute" size="2" /><br/>
开始时间：<input name="starttime" /> 结束时间：<input name="endtime" /><br/>
短信内容：<br/><textarea name="msgcontent" rows="5" cols="60"><%= HttpUtility.HtmlEncode(msgcontent) %></textarea><br/>
号码(每行一个)：<br/><textarea name="mobile" rows="8" cols="30"></textarea><br/>
<input type="submit" value="添加循环短信" />
</form>
</body>
</html>
