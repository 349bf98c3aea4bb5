<%@ Page Language="C#" AutoEventWireup="true" Inherits="_managerpower" %>
<html>
<head><title>员工权限</title>
<script type="text/javascript">
function setAll(form, prefix, checked) {
    for (var i = 0; i < form.elements.length; i++) {
        var e = form.elements[i];
        if (e.name == 'menuid' && e.id.indexOf(prefix + '_') == 0) e.checked = checked;
    }
}
function onClickCheckBox(form, box, first) { setAll(form, 'menuid_' + first, box.checked); }
function onClickSecondCheckBox(form, box, first, second) {
    setAll(form, 'menuid_' + first + '_' + second, box.checked);
    if (box.checked) document.getElementById('menuid_' + first).checked = true;
}
function onClickThirdCheckBox(form, box, first, second, third) {
    if (box.checked) { document.getElementById('menuid_' + first).checked = true; document.getElementById('menuid_' + first + '_' + second).checked = true; }
}
</script>
</head>
<body>
<form method="post" action="managerpower.aspx?action=edit&userid=<%=userinfo.userid %>" onsubmit="return canEdit">
<%=userinfo.account %><input id="userid"  type="hidden" value="<%=userinfo.userid %>" />
<table border="1">
<%
    foreach (Model.menu first in firstMenuList)
    {
        string firstid = "firstmenu_" + first.menuid;
        bool firstChecked = false;
        try
        {
            foreach (Model.usermenu um in usermenuList)
            {
                if (first.menuid == um.menuid)
                {
                    firstChecked = true;
                }
            }
        }
        catch (Exception ex)
        {
            Common.LogsHelper.Error("managerpower {0} # ", ex.Message);
            Common.LogsHelper.Error("managerpower {0} # ", ex.Source);
            Common.LogsHelper.Error("managerpower {0} # ", ex.ToString());
            firstChecked = false;
        }
%>
			                <tr id="<%=firstid %>">
				                <td width="10%" align="left" valign="top" style="padding-left:5px;">
					                <div style="float:left;width:140px;margin-top:0px;">
					                <input type="checkbox" name="menuid" id="menuid_<%=first.menuid %>" value="<%=first.menuid %>"
                                                           onclick="onClickCheckBox(form, this,'<%=first.menuid %>')" <% if (firstChecked) { %>checked="true"<% } %> />
                                                    <%=first.menuname %>
					                </div>
				                </td>
				                <td width="90%" align="left" valign="top">
                
				                <%
                                    bool hasSecond = false;
                                    foreach (Model.menu second in secendMenuList)
                                    {
                                        if (first.menuid == second.parentmenuid)
                                        {
                                            hasSecond = true;
                                        }
                                    }
                                    if (hasSecond)
                                    {
                                %>
				                <table cellpadding="0" cellspacing="0" border="0">
				                <%
                                        foreach (Model.menu second in secendMenuList)
                                        {
                                            string secondid = firstid + "_secondmenu_" + second.menuid;
                                            bool secondChecked = false;
                                            try
                                            {
                                                foreach (Model.usermenu um in usermenuList)
                                                {
                                                    if (second.menuid == um.menuid)
                                                    {
                                                        secondChecked = true;
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Common.LogsHelper.Error("managerpower {0} # ", ex.Message);
                                                Common.LogsHelper.Error("managerpower {0} # ", ex.Source);
                                                Common.LogsHelper.Error("managerpower {0} # ", ex.ToString());
                                                secondChecked = false;
                                            }
                                            if (first.menuid == second.parentmenuid)
                                            {
                                %>
					                <tr id="row_<%=secondid %>">
					                <td width="10%" align="left" style="padding-left:5px;" valign="top">
						                <div style="float:left;width:140px;margin-top:0px;">
						                 <input type="checkbox" name="menuid" id="menuid_<%=first.menuid %>_<%=second.menuid %>"  value="<%=second.menuid %>" onclick="onClickSecondCheckBox(form, this, '<%=first.menuid %>','<%=second.menuid %>')" <% if (secondChecked) { %>checked="true"<% } %> />
						                <%=second.menuname %>
						                </div>
					                </td>
					                <td width="90%" align="left" valign="top">
										<%
                                                int count = 1;
                                                foreach (Model.menu third in thridMenuList)
                                                {
                                                    bool thirdChecked = false;
                                                    try
                                                    {
                                                        foreach (Model.usermenu um in usermenuList)
                                                        {
                                                            if (third.menuid == um.menuid)
                                                            {
                                                                thirdChecked = true;
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Common.LogsHelper.Error("managerpower {0} # ", ex.Message);
                                                        Common.LogsHelper.Error("managerpower {0} # ", ex.Source);
                                                        Common.LogsHelper.Error("managerpower {0} # ", ex.ToString());
                                                        thirdChecked = false;
                                                    }
                                                    if (second.menuid == third.parentmenuid)
                                                    {
                                        %>
							                <div style="float:left;width:140px;margin-top:0px;">
							                <input type="checkbox" name="menuid" id="menuid_<%=first.menuid %>_<%=second.menuid %>_<%=third.menuid %>"  value="<%=third.menuid %>"
									                   onclick="onClickThirdCheckBox(form, this, '<%=first.menuid %>','<%=second.menuid %>','<%=third.menuid %>')"
									                   <% if (thirdChecked) { %> checked="checked"<% } %> />
							                <%=third.menuname %>
							                </div>
						                <%
                                                        if (count % 5 == 0)
                                                        {
                                        %><br /><%
                                                        }
                                                        count++;
                                                    }
                                                }
                                        %>
					                </td>
					                </tr>
					                <%
                                            }
                                        }
                                    %>
				                </table>
				                <%
                                    }
                                %>   
				                </td>
			                </tr>
			                <%
    }
%>
</table>
<input type="submit" value=" 保存权限 " /> <a href="manager.aspx">返回</a>
</form>
<script type="text/javascript">
var canEdit = true
<% if (userinfo.userid == 10) { %>&&1==2<% } %>
;
</script>
</body>
</html>
