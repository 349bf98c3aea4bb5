<%@ Page Language="C#" AutoEventWireup="true" Inherits="keywordview" %>
<html>
<head><meta charset="utf-8" /><title>查看屏蔽词</title></head>
<body>
通道：<%= ViewState["interfacename"] %><br/>
屏蔽词：<br/><textarea rows="8" cols="60" readonly="readonly"><%= HttpUtility.HtmlEncode(ViewState["keyword"]) %></textarea><br/>
正则屏蔽词：<br/><textarea rows="4" cols="60" readonly="readonly"><%= HttpUtility.HtmlEncode(ViewState["keywordz"]) %></textarea><br/>
<a href="keyword.aspx">返回</a>
</body>
</html>
