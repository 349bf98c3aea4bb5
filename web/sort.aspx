<%@ Page Language="C#" AutoEventWireup="true" Inherits="_sort" Debug="true" %>
<html>
<head>
    <title>超长短信发送</title>
    <link rel="stylesheet" href="style/css.css" type="text/css">
    <style type="text/css">
        .w,  div span
        {
            cursor: pointer;
        }

            .w, .w div span
            {
                cursor: pointer;
            }

        .addselect p
        {
            line-height: 26px !important;
        }
    </style>
    <link href="style/base.css" rel="stylesheet" type="text/css" media="all" />
    <link href="style/windows.css" rel="stylesheet" type="text/css" media="all"  />
    <!--[if IE 7]><link href="style/naver.css" rel="stylesheet" type="text/css" media="all" /><![endif]-->
    <script type="text/javascript" src="js/jquery1.42.min.js"></script>
    <script type="text/javascript" src="js/table.js"></script>
    <script type="text/javascript" language="javascript">
        var _hmt = _hmt || [];
        (function () {
            var hm = document.createElement("script");
            hm.src = "//hm.baidu.com/hm.js?YOUR_SITE_ID";
            var s = document.getElementsByTagName("script")[0];
            s.parentNode.insertBefore(hm, s);
        })();
    </script>
</head>
<body>
    <div class="t">
        <div class="m">
            <ul>
                <li class="current"><a href="ztsms.aspx">超长分段短信</a></li>
                <li><a href="task_add.aspx2.aspx">分段短信24小时内返回报告</a></li>
                <li><a href="task_add.aspx3.aspx">分段短信12小时内返回报告</a></li>
                <li><a href="task_add.aspx4.aspx">分段短信6小时内返回报告</a></li>
                <li><a href="task_add.aspx5.aspx">分段短信1-3小时内返回报告</a></li>

            </ul>
        </div>

        <div class="c">
            <div>
                <img src="images/prompt.gif" align="absmiddle">
                如果使用模板内容发送短信，模板内需包含 ［替代变量］字样，且必须使用全角的中括号，标注替代变量，替代变量本身不计算到短信字数，不消耗组合数。
            </div>
            <div class="ct">
                <div class="cd">
                    <div class="mb">超长分段短信</div>

                </div>

                <div class="cc">
                    <table width="98%" align="center" border="0" cellpadding="4" id="">
                        <tr>
                            <td class=" tr">任务名称：</td>
                            <td class="tj">
                                <div class="a2">
                                    <input name="taskName" id="taskName" type="text" size="50" value='' />
                                </div>
                            </td>
                        </tr>
                        <tr>
                            <td class=" tr">计划发送时间：</td>
                            <td class="tj">
                                <div class="a2">
                                    <input readonly id="Text2" value="" name="startTime" type="text" onclick="return Calendar('Text2');" />
                                </div>
                            </td>
                        </tr>
                        <tr>
                            <td class=" tr">使用代理通道：</td>
                            <td class="sj">

                                <ul class=mc>
                                    <li>
                                    </li>
                                </ul>



                            </td>
                        </tr>
                        <tr>
                            <td class=" tr">短信内容：</td>
                            <td class="tj">
                                <div class="a2">下发当前格式化信息条数：<span id="sNum" style="color:red">0</span>，最多下发<span style="color:red"><%=u.smslong %></span>条。<a href="###" onmouseover="document.getElementById('smsHelp').style.display='block';" onmouseout="document.getElementById('smsHelp').style.display='none';" style="color:Blue">详解</a><span id='smsHelp' style="display:none;">长短信解决方案<label style="color:red">的关键</label>在于"<label style="color: blue">协议头信息</label>",它就是一条短信的UDH (<label style="color: blue">User Data Header</label>), 也叫"<label style="color: blue">short message user data head</label>"。此协议头是长短信的标志，供移动设备作重新组合用。短信(单条不满140个字节）内容+<label style="color: blue">协议头信息</label>(6个字节)+"<label style="color: blue">发送端记录</label>"字节数=140个字节;此发送端记录的字节数不固定，要根据被叫号码计算出来。  </span></div>
                                <div>
                                    <textarea name="msgContent" rows="11" class='a3' onchange="go()" id="msgContent" cols="70" onKeyDown="countstr()" onKeyUp="countstr()" onfocus="countstr()" wrap="PHYSICAL"></textarea>
                                </div>
                                <div>
                                    <input type="radio" name="radio" value="radiobutton" checked="checked" onclick="chgSelType(1)" />
                                    <label for="radiobutton">手工输入</label>
                                    <span>
                                        <input type="radio" name="radio" id="radio" value="radiobutton" onclick="chgSelType(2)" />
                                        <label for="radio">选择模板</label>
                                    </span>
                                </div>
                                <div style="left:0;top:0;display:none;" id="section_temp_dom">
                                    <div class="mf"></div>

                                </div>
                            </td>
                        </tr>
                        <tr>
                            <td class=" tr">电话号码：</td>
                            <td class="tj">
                                <div class="a2"><textarea name="telNumber" rows="11" class='a3' id="telNumber" cols="70"></textarea><br />
                                    多个号码之间用逗号或回车区隔，例如：13800000001,13800000002，最多50万。
          <label style="color:red">请规范输入号码</label>,比如不需要添加86-13800000003
          为13800000003</div>
                            </td>
                        </tr>
                        <tr>
                            <td class=" tr">发送亲情号码:</td>
                            <td class="tj">
                                <div class="a2">如果群发成功，下述号码将收到发信成功提醒短信:
		<input name="sms" type="text" id="sms" value="" size="30"> (多个号码之间用逗号“,”隔开,只能输入一个手机号码)
		                <label style="color: red">检查内容去向：</label><input type="radio" name="taskcontentgoto"
                    value="0" checked>亲情号码 <input type="radio" name="taskcontentgoto" value="1">我<input
                        type="hidden" name="checkcontent" id="checkcontent" value=""></div>
                            </td>
                        </tr>
                        <tr style="display: none;">
                            <td class=" tr">来电转发：</td>
                            <td class="tj">
                                <div class="a2">如果收到回复短信，将自动按照指定的发送规则转发到下述任意一个指定手机号码内：
		                        <input name="msg" type="text" id="msg" value="" size="30">(多个号码之间用逗号“,”隔开,只能输入一个手机号码)
		                </div>
                            </td>
                        </tr>
                      <tr style="display:none" >
                    <td class="tableleft">富信：</td>
                       <td>
              <input id ="ifw1"  name="ifw" type="radio" value="0" onclick="bmsg('false')"   checked="checked" /><label for="ifw1">关闭</label>&nbsp; &nbsp;<br />
              <input id ="ifw2"  name="ifw" type="radio" value="1"  onclick="bmsg('true')"  /><label for="ifw2">开启</label> <span >需要通知该任务相关的富信链接点击者，在浏览器打开该任务模板内容<a style="color:blue" href=# onclick='fiwPreview()'>[预览富信内容]</a></span>
                    
                    </td>
                </tr>
             
                    </table>
                 <table width="98%" align="center" border="0" cellpadding="4">
                        <tr id="timelater"  >
                            <td colspan="2" class="tableheader">
                                <input name="radio2" type="radio" value="button" checked="checked" onclick="chkTelNum(1)" />
                                直接提交<span style="color:blue">(每秒提交1500-2000条)</span>
                                 <input name="radio2" id="timelater" type="radio" value="button" onclick="chkTelNum(2)" />
                                定时提交<span style="color:blue">(请选择时间)     
                                <input id="taskdate" type="text" onclick="return Calendar('taskdate');" />  
                                至 
                                <input id="taskdate2" type="text" onclick="return Calendar('taskdate2');" />
                                1点 
                                <input id="endhour" type="text" />
                                2点 
                                 <input id="endhour2" type="text" />
                                 时段内每秒提交500条
                                
                                <br />
                                 <input name="radio2" id="timelater" type="radio" value="button" onclick="chkTelNum(3)" />                
                                 自动分月发送<br />

                                 </span>
                            </td>
                        </tr>
                        <tr>
                            <td colspan="2" class="tableheader" align="center">
                                <input name="send" type="button" class="button" value="发送测试（发送亲情号码）" onclick="seed()" />
                                <input name="send" type="button" class="button" value="检查内容合法性及状态报告率" onclick="checktaskContent()" />
                                <input name="send" type="button" class="button" value="提交超长短信" onclick="addtask()" />
                                <input type="button" value='重写' name="B1" onclick="doReset()"><input name="ReplyType" type="hidden" id="ReplyType" value="1"></td>
                        </tr>
                    </table>
                </div>

            </div>

        </div>
        <!------------------提示-------------------->
        <div id="fade" class="black_overlay"></div>
        <div id="MainBody" class="white_content">
        </div>
    </div>
</body>
</html>
