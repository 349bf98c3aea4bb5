<%@ Page Language="C#"  AutoEventWireup="true" Inherits="mmsrepriority" %>
<html>
    <head>
        <link rel="stylesheet" type="text/css" href="css/common.css" />
        <script type="text/javascript" src="js/tdgg.js"></script>

        <style type="text/css">
            input.txt{width:80;}
        </style>
        <script type="text/javascript">

        </script>
    </head>

    <body>
        <form id="clientForm" runat="server">

<table cellspacing="0" cellpadding="0" width="100%" border="0">
    <input id="taskid"  type="hidden" value="<%=HttpUtility.HtmlAttributeEncode(taskid) %>" name="taskid" />
    <input type="hidden" name="action" value="set" />
    <tr>
        <td>
            <table  height="28"  border="0"  cellspacing="0"   cellpadding="0"   width="100%">
                <tr>
		            <td background="images/tab9.jpg"  align="center"  nowrap>
			            <img height="19" src="images/tp3.gif" width="19">&nbsp;<span class="bigbold ">彩信优先级设置</span>
		            </td>
	            </tr>
            </table>

            <table class="tab"  cellspacing="0" cellpadding="0" width="100%"  border="0">
                <tr>
                    <td  colspan="4" align="center">
                        优先级：<input class="txt" type="text" name="priority" />
                        <Button  name="dosubmit"  id="dosubmit"  class="Button52"  value=" ">确定</Button>
                    </td>
                </tr>
            </table>
        </td>
    </tr>
</table>
        </form>
    </body>
</html>
