<%@ Import Namespace="System.Collections.Generic" %>
<%@ Page Language="C#" AutoEventWireup="true" EnableSessionState="True" Inherits="_commonedit" Debug="true" %>
<table height="100%" cellspacing="0" cellpadding="0" width="100%" border="0">
					<form name="smsform" method="post" action="?action=edit">
					<input id="smsid" type="hidden" value="<%=sms.smsid %>" name="smsid" >
					<tbody>
						<tr>
                <td height="25" width="15%" class="left" align="right">
                    类型
                ：</td>
                <td height="25" width="*" align="left">
					<%=getsmstype(1, sms.smstype, "")%>
                    
                    <a id="subsmstype"><%=getsmstype2(2, sms.subsmstype, sms.smstype)%>
                   " 
                    
                </td>
            </tr>
					    <tr>
                <td height="25" align="right">内容：</td>
                <td height="25" align="left">&nbsp;<em></em> </td>
            </tr>
            <tr>
                <td class="left">&nbsp;</td>
                <td style="line-height:30px;" valign="top">
					<textarea name="sms" rows="5" cols="40" maxlength="350" ><%=HttpUtility.HtmlEncode(sms.sms)%></textarea>                  

                </td>
            </tr>
			      <tr>
				<td height="25" align="right" sstyle="display: none">使用人：</td>
				<td height="25" align="left" style="display: none">
					<input name="username" type="hidden" id="username" value="teacher1" size="30" maxlength="6" readonly="">
				</td>
			</tr>
			<tr>
				<td height="25" align="right">&nbsp;</td>
				<td height="25" align="left">
                <input name="Submit"  type="submit" value=" 确定 " >
                
                &nbsp;
                    <input type="button" name="Submit2" onClick="window.history.go(-1)" value=" 取消 "></td>
			</tr>
			</tbody>
		</form></table>
<script type="text/javascript" src="js/jquery.js"></script>
<script type="text/javascript">
function change(v){$.getScript('getmodelstemplate.aspx?actions=smscommontypes&levels=2&ptype='+encodeURIComponent(v));}
</script>
