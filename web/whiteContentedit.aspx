<%@ Page Language="C#" AutoEventWireup="true" Inherits="_whiteContentedit" %>
<html>
<head><meta charset="utf-8" /><title>编辑免审报备内容</title></head>
<body>
<form id="rForm" name="rForm" method="post" action="whiteContentedit.aspx?id=<%=_white.Id%>">
<input type="hidden" name="action" value="edit" />
报备内容：<input name="mobile" type="text" id="mobile" value="<%=Server.HtmlEncode(_white.WhiteContent)%>"/>
(两个报备内容用#(井号)分开，如：'验证码是,动态密码是')<br/>
移动通道：<select id="forceInterfaceYD" name="forceInterfaceYD"><option value="-1">--不限制--</option><%=getInterface(_white.ForceInterfaceYD+"", 2)%></select><br/>
联通通道：<select id="forceInterfaceLT" name="forceInterfaceLT"><option value="-1">--不限制--</option><%=getInterface(_white.ForceInterfaceLT+"", 3)%></select><br/>
电信通道：<select id="forceInterfaceDX" name="forceInterfaceDX"><option value="-1">--不限制--</option><%=getInterface(_white.ForceInterfaceDX+"", 4)%></select><br/>
<input type="submit" value="提交" /> <input type="button" value="取消" onclick="history.go(-1);" />
</form>
</body>
</html>
