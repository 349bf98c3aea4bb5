<%@ Page Language="C#" AutoEventWireup="true" Inherits="mmstaskpreviews" %>
<html>
<head><meta charset="utf-8" /><title>彩信任务预览</title>
<script type="text/javascript">
var mmsinfo={};
</script>
</head>
<body>
<p>标题: <%: title %> 帧数: <%= mblock %> 大小: <%= mmssize %>K</p>
<p>号码: <%: ViewState["loadphone"] %></p>
<%= ViewState["loadMmsfile"] %>
<script type="text/javascript"><%= initsize %><%= initsize == "" ? "" : "}" %> try{initmmsinfos();}catch(e){}</script>
</body>
</html>
