<%@ Page Language="C#" AutoEventWireup="true" Inherits="updateTaskContent" %>
<html>
<head><title>修改内容</title></head>
<body>
<h3>修改任务 <%= ids %> 的内容</h3>
<form method="post" action="updateTaskContent.aspx">
<input type="hidden" name="action" value="set" />
<input type="hidden" name="ids" value="<%= ids %>" />
<input type="hidden" name="dealpage" value="<%= dealpage %>" />
<input type="hidden" name="cylaniastr" value="<%= HttpUtility.HtmlAttributeEncode(Request["cylaniastr"]) %>" />
<textarea name="msgcontent" rows="5" cols="60"><%= getContent() %></textarea>
<input type="submit" value="修改" />
</form>
</body>
</html>
