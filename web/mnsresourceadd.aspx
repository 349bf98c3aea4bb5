<%@ Page Language="C#" AutoEventWireup="true" Inherits="mnsresourceadd" %>
<html>
<head><meta charset="utf-8" /><title>添加手机报</title>
<script type="text/javascript" src="js/mms.js"></script>
</head>
<body>
<form method="post" action="mnsresourceadd.aspx" onsubmit="bytes()">
<input type="hidden" name="act" value="draft" />
<p>标题 <input name="title" id="mmstitle" value="" /> 大小(K) <input id="mmssize" value="0" /><input type="hidden" name="mmssize" id="hmmssize" /> 帧数 <input name="framenum" id="framenum" value="1" size="2" /></p>
<% foreach (int i in new[] { 1, 2, 3, 16 }) { %>
<p><%= i == 16 ? "末帧" : "第" + i + "帧" %>: 图片 <input name="img<%= i %>" id="img<%= i %>" value="" /> 声音 <input name="aud<%= i %>" id="aud<%= i %>" value="" />
文字 <input name="txt<%= i %>" id="txt<%= i %>" value="" /> 时长(秒) <input name="time<%= i %>" id="time<%= i %>" value="3" size="3" />
<img id="yl<%= i %>" width="50" /> <span id="txtyl<%= i %>"></span> <embed id="audyl<%= i %>" style="display:none" /> <input id="fream<%= i %>" size="3" /><input type="hidden" id="hfream<%= i %>" /></p>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
<iframe src="importimg.aspx?frameid=1" width="600" height="200"></iframe>
<iframe src="importaud.aspx?frameid=1" width="600" height="200"></iframe>
</body>
</html>
