<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default" %>
<html>
<head><meta charset="utf-8" /><title>首页</title></head>
<body>
<p><%= Session["userTips"] %></p>
<h4>最新公告</h4>
<%= getList() %>
<h4>提醒</h4>
<ul><%= getList2() %></ul>
<a href="Default_Blank.aspx">平台门户</a>
</body>
</html>
