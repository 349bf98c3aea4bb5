<%@ Page Language="C#" AutoEventWireup="true" Inherits="_whiteContentedit" Debug="true" validateRequest="true"  enableEventValidation="false" %>
<html>
<head runat="server">
    <title>免审报备内容</title>
    <link rel="stylesheet" href="css/Style.css" type="text/css">
    <script src="js/ajax.js" type="text/javascript"></script>

    <script language="javascript">
        var isIe = (document.all) ? true : false;

        var isW3C = (!isIe) && ((document.getElementById) ? true : false);
        var winleft;
        var wintop;
        function Get(id) {
            return document.getElementById(id);
        }
        function drag_start(event, id) {
            var winobj = Get("winreset_" + id);

            var evt = isIe ? event : event;

            if (isIe) {
                document.body.setCapture();


                pos = new Array(winobj.style.posLeft, winobj.style.posTop);

                winobj.onmousemove = drag;

                winobj.onmouseup = drag_stop

            } else {

                pos = new Array(parseInt(winobj.style.left), parseInt(winobj.style.top));

                document.addEventListener("mousemove", drag, true);

                document.addEventListener("mouseup", drag_stop, true);

                evt.preventDefault();

            }

            disX = evt.clientX;

            disY = evt.clientY;
            winleft = disX;
            wintop = disY;
        }
        function drag(event) {
            var winobj = Get("winreset_" + document.getElementById("bgdiv").title);
            var evt = isIe ? event : event;



            if (isIe) {

                var x = pos[0] + evt.clientX - disX;

                var y = pos[1] + evt.clientY - disY;

                winobj.style.posLeft = x;

                winobj.style.posTop = y;



            } else {

                var x = pos[0] + evt.clientX - disX;

                var y = pos[1] + evt.clientY - disY;

                winobj.style.left = x + "px";

                winobj.style.top = y + "px";

                evt.preventDefault();

            }

        }
        function drag_stop() {
            var winobj = Get("winreset_" + document.getElementById("bgdiv").title);
            if (isIe) {

                document.body.releaseCapture();

                winobj.onmousemove = null;

                winobj.onmouseup = null;

            } else {

                document.removeEventListener("mousemove", drag, true);

                document.removeEventListener("mouseup", drag_stop, true);

            }
        }
        var bgdiv;
        function showlayer(obj, aa, id) {


            Get("bgdiv").style.display = aa;


            if (aa == "block") {
                var obj1 = Get("winreset_" + id);
                var cHeightt = document.documentElement.clientHeight;
                var sTopp = document.documentElement.scrollTop;
                var div_t = sTopp + (cHeightt - obj1.offsetHeight) / 2;
                if (div_t < 0)
                    div_t = 0;
                obj1.style.top = div_t + "px";
                obj1.style.left = (document.body.offsetWidth - obj1.offsetWidth) / 2 + "px";

                bgdiv = Get("bgdiv");
                document.getElementById("bgdiv").title = id;
                bgdiv.style.width = document.body.offsetWidth;
                bgdiv.style.height = document.body.scrollHeight;

                if (parent.document.getElementById("main")) parent.document.getElementById("main").style.overflow = "hidden";
            }
            Get("winreset_" + id).style.display = aa;
        }
    </script>
</head>
    <body onload="body_OnLoad()" leftMargin="0" topMargin="0" marginheight="0" marginwidth="0">
    <div id="bgdiv" title="" style="position:absolute; height:100%; left:0px; top:0px;width:100%; z-index:1;display:none;  background:#000000;filter:alpha(opacity=50); -moz-opacity: 0.5;">
	</div>

	<div id="winreset_1" style="display:none; z-index:2; width:885px;position: absolute;">
    <form id="rForm" name="rForm" method="post" action="" >
    <input type="hidden" name="action" value="edit" />
     <table width="885px" border="0" cellspacing="1" cellpadding="0" bgcolor="#c0d3e0">
	<tr>
	    <td width="47" height="28" align="center" bgcolor="#f7f8f9" class="white_bold" onMouseDown="drag_start(event,1)" style="CURSOR: move">
	    编辑免审报备内容
	    </td>
	    <td width="832" bgcolor="#f7f8f9" onMouseDown="drag_start(event,1)" style="CURSOR:hand"><div align="right">&nbsp;</div></td>


	</tr>
	<tr>
        <td colspan="2" bgcolor="#f7f8f9">    
        <table width="98%" border="0" align="center" cellpadding="0" cellspacing="0" bgcolor="#f4f5f6">
        <div id="divmsg" style="display:none;">
          <tr>
            <td height="28" colspan="5" align="center"><div method="post" name="regform" id="regform">

            <div id="msg" style="float:left; height:16px; line-height:16px; width:300px; font-size:12px; font-weight:bold; color:#FF0000;"></div>
          </div></td>
          </tr>
          </div>
          <tr bgcolor="#FFFFFF">
            <td width="19%" height="24" align="right" class="defcolor"> 报备内容：</td>
            <td width="81%" align="left" class="Noneclass"><input name="mobile" type="text" class="textinput" id="mobile" value="<%=Server.HtmlEncode(_white.WhiteContent)%>"/>
                <font color='red'><strong>(两个报备内容用#(井号)分开，如：'验证码是,动态密码是')</strong></font>        </td>
            </tr>
    <tr>
            <td width="19%" height="24" align="right" class="defcolor"> 移动通道：</td>
            <td width="81%" align="left" class="Noneclass">
                   <select id="forceInterfaceYD" name="forceInterfaceYD" class="h_select">
                   <option value="-1">--不限制--</option>
                    <%=getInterface(_white.ForceInterfaceYD+"", 2)%>
                    </select>   </td>
            </tr>
          <tr>
            <td width="19%" height="24" align="right" class="defcolor"> 联通通道：</td>
            <td width="81%" align="left" class="Noneclass"><select id="forceInterfaceLT" name="forceInterfaceLT" class="h_select">
                   <option value="-1">--不限制--</option>
                    <%=getInterface(_white.ForceInterfaceLT+"", 3)%>
                    </select></td>
            </tr>
          <tr>
            <td width="19%" height="24" align="right" class="defcolor"> 电信通道：</td>
            <td width="81%" align="left" class="Noneclass"><select id="forceInterfaceDX" name="forceInterfaceDX" class="h_select">
                   <option value="-1">--不限制--</option>
                    <%=getInterface(_white.ForceInterfaceDX+"", 4)%>
                    </select></td>
            </tr>
            <tr align="center">
            <td height="25" colspan="2" bgcolor="#FFFFFF"  style="padding:0px; padding-left:40px;">
          <div style="float:left; width:360px;">  <input type="submit"  onClick="return savecheck('<%=_white.Id%>');return false;" value="提交" class="conButton" />
            <input type="reset" name="Submit2" value="取消" class="conButton" onclick="javascript:history.go(-1);" />   

            </div>    
    </td>
                      
          </tr>
        </table>        </td>
	</tr>
</table>
    </form>
</div>
   <script language="javascript" type="text/javascript">
       function savecheck(id) {
           if (Get("mobile").value == "") {
               Get("mobile").focus();
               Get("msg").innerHTML = "报备内容不能为空";
               return false;
           }
           return true;
       }
   </script>
 <script language="javascript" type="text/javascript">
    function body_OnLoad() {
        showlayer('winreset_1', 'block', '1', '<%=_white.Id%>', 360, 80, true, true, true);
    }
</script>
</BODY>
</html>
