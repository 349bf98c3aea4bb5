<%@ Page Language="C#" AutoEventWireup="true" Inherits="mmsdraftedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑彩信草稿</title>
<script type="text/javascript" src="js/mms.js"></script>
</head>
<body>
<form method="post" action="mmsdraftedit.aspx" onsubmit="bytes()">
<input type="hidden" name="act" id="act" value="draft" />
<input type="hidden" name="mmsid" value="<%: mmsid %>" />
<p>标题 <input name="title" id="mmstitle" value="<%: title %>" /> 大小(K) <input id="mmssize" value="<%: mmssize %>" /><input type="hidden" name="mmssize" id="hmmssize" />
帧数 <input name="framenum" id="framenum" value="1" size="2" /><input type="hidden" name="mblock" id="mblock" value="1" /><input type="hidden" name="mblockalls" id="mblockalls" value="1" /></p>
<p>号码 <textarea name="mobile" id="mobile"></textarea> 定时 <input name="startTime" id="startTime" /></p>
<% for (int i = 1; i <= 3; i++) { %>
<p>第<%= i %>帧: 图片 <input name="img<%= i %>" id="img<%= i %>" value="" /> 声音 <input name="aud<%= i %>" id="aud<%= i %>" value="" />
文字 <input name="txt<%= i %>" id="txt<%= i %>" value="" /> 时长(秒) <input name="time<%= i %>" id="time<%= i %>" value="3" size="3" />
<img id="yl<%= i %>" width="50" /> <span id="txtyl<%= i %>"></span> <embed id="audyl<%= i %>" style="display:none" /> <input id="fream<%= i %>" size="3" /><input type="hidden" id="hfream<%= i %>" /></p>
<% } %>

<p><input type="submit" value="保存草稿" onclick="document.getElementById('mblockalls').value=document.getElementById('framenum').value;document.getElementById('act').value='draft'" />
<input type="submit" value="保存并去发送" onclick="document.getElementById('mblock').value=document.getElementById('framenum').value;document.getElementById('act').value='gosendmms'" />
<input type="submit" value="发送" onclick="document.getElementById('act').value='save'" /></p>
</form>
<p><a href="resource.aspx">我的资源</a> | <a href="resource_add.aspx">上传资源</a></p>
<iframe src="importimg.aspx?frameid=1" width="600" height="200"></iframe>
<iframe src="importaud.aspx?frameid=1" width="600" height="200"></iframe>
<script type="text/javascript"><%= loadmmsinfos %></script>
</body>
</html>
