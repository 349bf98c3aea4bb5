<%@ Page Language="C#" AutoEventWireup="true" Inherits="Index" %>
<html>
<head><meta charset="utf-8" /><title><%= cons.sitetitle %></title></head>
<frameset cols="200,8,*">
<frame src="left.aspx" name="leftFrame" />
<frame src="middle.aspx" name="middle" />
<frame src="Default.aspx" name="mainFrame" />
</frameset>
</html>
