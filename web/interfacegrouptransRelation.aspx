<%@ Page Language="C#" Inherits="interfacegrouptransRelation" %>
<%@ Import Namespace="Common" %>
<%@ Import Namespace="Model" %>

<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Text" %>
 

<form name="clientForm" id="clientForm" method="post" action="interfacegrouptransRelation.aspx" runat="server">
<input type="hidden" name="action" value="edit" />
<table cellSpacing="0" cellPadding="0" width="100%" border="0">
    <input type="hidden" name="IsMms" value="<%=IsMms %>" />
    <input id="interfaceGroupId"  type="hidden" value="<%=interfaceGroupId %>" name="interfaceGroupId" >
    <input id="cylaniastr"  type="hidden" value="<%=HttpUtility.HtmlAttributeEncode(Request["cylaniastr"]) %>" name="cylaniastr" >
     <tr>
    <td style="padding-left:5px;line-height:20px;" width="180" align="right">当前通道组：</td>
    <td align="left"><%=interfacename %></td>
    </tr>
    <tr>
    <td style="padding-left:5px;line-height:20px;" width="180"align="right">替换通道组：</td>
    <td align="left"><%=ViewState["otherinter"] %></td>
    </tr>
    <tr>
    <td style="padding-left:5px;line-height:20px;" width="180"align="right">替换的通道用户：</td>
    <td align="left">
    <textarea name="userares" rows="8"><%=ViewState["userlist"]  %>
    </textarea>
    </td>
    </tr>
        
</table>
<input type="submit" value="替换" />
</form>
