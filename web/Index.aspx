<%@ Page Language="C#" AutoEventWireup="true" Inherits="Index" %>
<html>
<head><meta charset="utf-8" /><title><%= cons.sitetitle %></title>
<script type="text/javascript">
// The dialog pages opened from the menu in mainFrame answer parent.locationframehref / parent.locationhref.
function locationframehref(u){frames['mainFrame'].location.href=u;}
function locationhref(u){frames['mainFrame'].location.href=u;}
</script>
</head>
<frameset cols="200,8,*">
<frame src="left.aspx" name="leftFrame" />
<frame src="middle.aspx" name="middle" />
<frame src="Default.aspx" name="mainFrame" />
</frameset>
</html>
