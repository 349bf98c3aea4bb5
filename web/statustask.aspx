<%@ Page Language="C#" AutoEventWireup="true" Inherits="_statustask" %>
<html>
<head><title>短信状态查询</title></head>
<body>
<h3>短信状态查询</h3>
<form method="get" action="statustask.aspx">
account <input name="account" value="<%= account %>" />
company <input name="company" value="<%= company %>" />
taskid <input name="taskid" value="<%= taskid %>" />
mobile <input name="mobile" value="<%= mobile %>" />
状态 <input name="status" value="<%= status %>" />
contentse <input name="contentse" value="<%= contentse %>" />
year <input name="year" value="<%= year %>" />
month <input name="month" value="<%= month %>" />
starttime <input name="starttime" value="<%= starttime %>" />
endtime <input name="endtime" value="<%= endtime %>" />
通道 <%= getInterface() %>
<input type="submit" value="查询" />
</form>
<p><%= ViewState["getstattitle"] %></p>
<form method="get" action="taskstatus.aspx">按任务查看：任务ID <input name="taskid" /> <input type="submit" value="任务状态" formaction="taskstatus.aspx" /> <input type="submit" value="逐号状态" formaction="status.aspx" /> <input type="submit" value="我的任务状态" formaction="mytaskstatus.aspx" /> <input type="submit" value="简要状态" formaction="myjtaskstatus.aspx" /> <input type="submit" value="状态补发设置" formaction="taskstatusrepeat.aspx" /> <input type="submit" value="全部号码" formaction="getAllMobiles.aspx" /> <input type="submit" value="任务处理" formaction="smstaskdeals.aspx" /></form>
<table border="1">
<%= ViewState["taskList"] %>
</table>
<div><%= pageStr %></div>
</body>
</html>
