<%@ Page Language="C#"   EnableViewState="true" AutoEventWireup="true" Inherits="userInterfaceGroup"%>
<form name="clientForm" method="post" action="userInterfaceGroup.aspx" id="clientForm" runat="server">
<input type="hidden" name="action" value="edit" />
<table cellSpacing="0" cellPadding="0" width="100%" border="0">
    <input type="hidden" name="account" value="<%=HttpUtility.HtmlAttributeEncode(account) %>" />
    <input type="hidden" name="mobile" value="<%=HttpUtility.HtmlAttributeEncode(mobile) %>" />
    <input type="hidden" name="realname" value="<%=HttpUtility.HtmlAttributeEncode(realname) %>" />
    <input type="hidden" name="company" value="<%=HttpUtility.HtmlAttributeEncode(company) %>" />
    <input type="hidden" name="suserid" value="<%=HttpUtility.HtmlAttributeEncode(suserid) %>" />
    <input type="hidden" name="sleavepoint" value="<%= HttpUtility.HtmlAttributeEncode(sleavepoint)%>" />
    <input type="hidden" name="sleavemmspoint" value="<%= HttpUtility.HtmlAttributeEncode(sleavemmspoint) %>" />
    <input type="hidden" name="suisuse" value="<%=HttpUtility.HtmlAttributeEncode(suisuse) %>" />
    <input type="hidden" name="businessaccount" value="<%=HttpUtility.HtmlAttributeEncode(businessaccount) %>" />
    <input type="hidden" name="smsinterfacegroup" value="<%=HttpUtility.HtmlAttributeEncode(smsinterfacegroup) %>" />
    <input type="hidden" name="mmsinterfacegroup" value="<%=HttpUtility.HtmlAttributeEncode(mmsinterfacegroup) %>" />
    <input type="hidden" name="usergroupses" value="<%=HttpUtility.HtmlAttributeEncode(usergroupses) %>" />
    <input id="cylaniastr"  type="hidden" value="<%=HttpUtility.HtmlAttributeEncode(Request["cylaniastr"]) %>" name="cylaniastr" >
    <% if (IsSms == "E")
       { %>
    <tr>
    <td style="padding-left:5px;line-height:20px;" width="230"align="right">替换短信通道为：</td>
    <td align="left"><%=this.ViewState["smsinterface"]%></td>
    </tr>
    <% } %>
    <% if (IsMms == "E")
       { %>
    <tr>
    <td style="padding-left:5px;line-height:20px;" width="230"align="right">替换彩信通道为：</td>
    <td align="left"><%=this.ViewState["mmsinterface"]%></td>
    </tr>
    <% } %>
    <% if (IsVms == "E")
       { %>
    <tr>
    <td style="padding-left:5px;line-height:20px;" width="230"align="right">替换语音通道为：</td>
    <td align="left"><%=this.ViewState["vmsinterface"]%></td>
    </tr>
    <% } %>
    <tr>
    <td style="padding-left:5px;line-height:20px;" width="230"align="right">替换的通道用户(包含所有子帐号)：</td>
    <td align="left">
    <textarea name="userares" rows="15"><%=this.ViewState["userlist"]%>
    </textarea>
    </td>
    </tr>
    <tr>
        <td style="padding-left:5px;line-height:20px;" width="230"align="right">修改范围：</td>
        <td align="left">
        <% if (IsSms == "E")
           { %>
        <input type="radio" name="onlysms" value="0" checked />仅短信
        <% } %>
        <% if (IsMms == "E")
           { %>
        <input type="radio" name="onlysms" value="1" />仅彩信
        <% } %>
        <% if (IsVms == "E")
           { %>
        <input type="radio" name="onlysms" value="2" />仅语音
        <% } %>
        <% if (IsSms == "E" && IsMms == "E" && IsVms == "E")
           { %>
        <input type="radio" name="onlysms" value="9" />彩信、短信、语音
        <% } %>
        </td>
    </tr>
        
</table>
<input type="submit" value="确定" />
</form>
