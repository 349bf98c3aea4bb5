<%@ Page Language="C#" Debug="true" AutoEventWireup="true" Inherits="_programgrouptransRelation" %>
<form id="clientForm" name="clientForm" method="post" action="programgrouptransRelation.aspx" runat="server">
<input type="hidden" name="action" value="edit" />
<table cellSpacing="0" cellPadding="0" width="100%" border="0">
    <input id="packageGroupId"  type="hidden" value="<%=packageGroupId%>" name="packageGroupId" >
    <input id="cylaniastr"  type="hidden" value="<%=HttpUtility.HtmlEncode(Request["cylaniastr"])%>" name="cylaniastr" >
     <tr>
    <td style="padding-left:5px;line-height:20px;" width="180" align="right">当前通道组：</td>
    <td align="left"><%=HttpUtility.HtmlEncode(packageGroupName) %></td>
    </tr>
    <tr>
    <td style="padding-left:5px;line-height:20px;" width="180"align="right">替换通道组：</td>
    <td align="left"><%=this.ViewState["otherinter"]%></td>
    </tr>
    <tr>
    <td style="padding-left:5px;line-height:20px;" width="180"align="right">替换的通道用户：</td>
    <td align="left">
    <textarea name="userares" rows="8"><%=HttpUtility.HtmlEncode(this.ViewState["userlist"])%>
    </textarea>
    </td>
    </tr>
        
</table>
<input type="submit" value="替换" />
</form>
