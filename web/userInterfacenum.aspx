<%@ Page Language="C#" AutoEventWireup="True" Inherits="userInterfacenum" %>

<html>
<head>
</head>
<body>
<form id="clientForm" name="clientForm" method="post" action="userInterfacenum.aspx" runat="server">
<input type="hidden" name="action" value="edit" />
<table cellSpacing="0" cellPadding="0" width="100%" border="0">
    <input type="hidden" name="account" value="<%=HttpUtility.HtmlEncode(account)%>" />
    <input type="hidden" name="mobile" value="<%=HttpUtility.HtmlEncode(mobile)%>" />
    <input type="hidden" name="realname" value="<%=HttpUtility.HtmlEncode(realname)%>" />
    <input type="hidden" name="company" value="<%=HttpUtility.HtmlEncode(company)%>" />
    <input type="hidden" name="suserid" value="<%=HttpUtility.HtmlEncode(suserid)%>" />
    <input type="hidden" name="sleavepoint" value="<%=HttpUtility.HtmlEncode(sleavepoint)%>" />
    <input type="hidden" name="sleavemmspoint" value="<%=HttpUtility.HtmlEncode(sleavemmspoint)%>" />
    <input type="hidden" name="suisuse" value="<%=HttpUtility.HtmlEncode(suisuse)%>" />
    <input type="hidden" name="businessaccount" value="<%=HttpUtility.HtmlEncode(businessaccount)%>" />
    <input type="hidden" name="smsinterfacegroup" value="<%=HttpUtility.HtmlEncode(smsinterfacegroup)%>" />
    <input type="hidden" name="mmsinterfacegroup" value="<%=HttpUtility.HtmlEncode(mmsinterfacegroup)%>" />
    <input type="hidden" name="usergroupses" value="<%=HttpUtility.HtmlEncode(usergroupses)%>" />
    <input id="cylaniastr"  type="hidden" value="<%=HttpUtility.HtmlEncode(Request["cylaniastr"])%>" name="cylaniastr" />
    短信字数：<input type="text" name="smslong" />
<tr vAlign=top>
<td>
    <FIELDSET class=manageset><LEGEND style="width:71px;">指定用户</LEGEND>
    <textarea name="userlist" cols="80" rows="10">
    <%=HttpUtility.HtmlEncode(Convert.ToString(ViewState["userlist"]))%>
    </textarea>
    </td>
    </tr>
        
</table>
<input type="submit" value="确定" />
</form>
        <!--显示弹出菜单的区域-->
        <div id="menu" style="border:#ccc 1px solid; width:120px; display:none; position:absolute;background-color:#f2f2f2;onclick="menu.style.display='none'">
        <table width='100%' id="data_table">
          <tr><td align="center" class="tablelefttd"><a href="javascript:void(0); "  >修改用户</a></td></tr>
        </table>
        </div>
        <!--隐藏层-->
        <div id="hideDiv" style="position:absolute; z-index:1; width:100%; height:28px; display: none;background-color:#f2f2f2;background-repeat: repeat-x;"> </div>
</body>
</html>
