<%@ Page Language="C#" AutoEventWireup="true" Inherits="_setstopall" %>
<html>
<head><title>全部终止任务</title></head>
<body>
<h3>全部终止任务</h3>
<form method="post" action="setstopall.aspx">
<input type="hidden" name="action" value="set" />
<input type="hidden" name="dealpage" value="<%= Request["dealpage"] ?? "0" %>" />
<input type="hidden" name="maiyuanstr" value="<%= (Request["cylaniastr"] ?? "").Replace("lornenix", "mykj") %>" />
客户账号 <input name="account" />
发送内容 <input name="scontent" />
<input type="submit" value="终止任务" />
</form>
</body>
</html>
