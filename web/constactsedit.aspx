<%@ Page Language="C#" EnableViewState="false" AutoEventWireup="True" Inherits="_constactsedit" %>
<!DOCTYPE html>
<html lang="en">
    <head id="Head1" runat="server">
        <title>编辑联系人</title>
        <meta http-equiv="X-UA-Compatible" content="IE=edge">
        <meta http-equiv="Content-Type" content="text/html; charset=utf-8"/>
        <meta name="viewport" content="width=device-width, initial-scale=1, minimum-scale=1.0, maximum-scale=1.0, user-scalable=no">
        <meta name="renderer" content="webkit|ie-comp|ie-stand" />
        <meta name="format-detection" content="telephone=no">
        <meta name="apple-mobile-web-app-capable" content="yes">
        <meta name="apple-touch-fullscreen" content="yes">
        <link href="css/editcss.css" rel="stylesheet" type="text/css" />
        <script src="js/jquery-1.11.0.js" type="text/javascript"></script>
        <script src="js/laydate/laydate.js" type="text/javascript"></script>
        <script src="js/oo.validator.js" type="text/javascript"></script>
        <script type="text/javascript">
            function DeleteValue(value) {
                if (value == 3) {
                    document.getElementById('kindrmark').value = '';
                    document.getElementById('kinddesign').value = '';
                    document.getElementById('kindprofile').value = '';
                    document.getElementById('kindphases').value = '';
                }
                if (value == 4) {
                    document.getElementById('kindrmark').value = '';
                    document.getElementById('kinddesign').value = '';
                }
                if (value == 5) {
                    document.getElementById('kindrmark').value = '';
                    document.getElementById('kinddesign').value = '';
                    document.getElementById('kindprofile').value = '';
                    document.getElementById('kindphases').value = '';
                    document.getElementById('kindteam').value = '';
                    document.getElementById('kindnorm').value = '';
                }
            }
        </script>
    </head>
    <body >
        <form id="clientForm" method="post" action="constactsedit.aspx?action=editcustomer" runat="server">
    	
    	<table align="center" cellpadding="0" cellspacing="0">
        <tr>
        <td height="25" colspan="4" class="left">
            <div class="titlecolor">基本信息：</div>
        </td>
        </tr>
        <tr>
        <td height="35px" class="left" align="right">
	        分组：</td>
        <td height="35px" width="35%" align="left">
	        <select id="kindtype" class="left" name="groupid"> 
	            <%=getGroup() %>
	    </select>
        </td>
        <td height="35px" width="15%" class="left" align="right">
		    家庭序号：</td>
	    <td height="35px" width="35%" align="left">
		    <input id="familyid" style="width:236px" type="text" name="familyid"  value="<%=client.familyid%>"  maxlength="11" minLength="11" nullable="false" errMsg="联系手机" valueType="MOBILE"><font color="red">*</font>
	    </td>
        </tr>
       
        <input type="hidden" name="id" value="<%=client.id %>" />
	    
	    <tr>
	    <td height="35px" class="left" align="right">
		    家庭住址：</td>
	    <td height="25" align="left">
		    <input id="familyaddr" style="width:236px" type="text" name="familyaddr" value="<%=client.familyaddr%>" maxlength="100" minLength="2" nullable="true" errMsg="联系地址" valueType="STRING">
	    </td>
        <td height="35px" class="left" align="right">
		    居住属性：</td>
	    <td height="25" align="left">
		    <input id="familycalls" style="width:236px" type="text" name="familycalls" value="<%=client.familycalls%>"  maxlength="100" minLength="2" nullable="true" errMsg="联系地址" valueType="STRING">
	    </td>
	    </tr>
	    
        <% if ((clientrights.contactsused == 1) && (clientrights.contactstype == 1))
           { %>
        
        <tr>
        <td height="35px" class="left" align="right">
	        居住状况：</td>
        <td height="25" align="left">
	        <select name="familylives" id="familylives">
                <option value="租凭" <% if(client.familylives=="租凭"){ %> selected="selected" <%} %> >租凭</option>
		        <option value="常住" <% if(client.familylives=="常住"){ %> selected="selected" <%} %> >常住</option>
	        </select>
        </td>
        <td height="35px" class="left" align="right">
	        家庭生活状况：</td>
        <td height="25" align="left">
	        <select name="familymoney" id="familymoney">
                <option value="低保" <% if(client.familymoney=="低保"){ %> selected="selected" <%} %> >低保</option>
		        <option value="低边" <% if(client.familymoney=="低边"){ %> selected="selected" <%} %> >低边</option>
		        <option value="其它" <% if(client.familymoney=="其它"){ %> selected="selected" <%} %> >其它</option>
            </select>
        </td>
        </tr>
        
        <tr>
        <td height="35px" class="left" align="right">
	        特殊类型：</td>
        <td height="25" align="left">
	        <select name="familyspecial" id="familyspecial">
                <option value="俩参" <% if(client.familyspecial=="俩参"){ %> selected="selected" <%} %> >俩参</option>
		        <option value="伤残军人" <% if(client.familyspecial=="伤残军人"){ %> selected="selected" <%} %> >伤残军人</option>
		        <option value="烈属" <% if(client.familyspecial=="烈属"){ %> selected="selected" <%} %> >烈属</option>
                <option value="复员军人" <% if(client.familyspecial=="复员军人"){ %> selected="selected" <%} %> >复员军人</option>
		        <option value="义务兵" <% if(client.familyspecial=="义务兵"){ %> selected="selected" <%} %> >义务兵</option>
		        <option value="其它" <% if(client.familyspecial=="其它"){ %> selected="selected" <%} %> >其它</option>
            </select>
        </td>
        <td height="35px" class="left" align="right">
	        是否育儿登记：</td>
        <td height="25" align="left">
	        <select name="familycitizens" id="familycitizens">
                <option value="是" <% if(client.familycitizens=="是"){ %> selected="selected" <%} %> >是</option>
		        <option value="否" <% if(client.familycitizens=="否"){ %> selected="selected" <%} %> >否</option>
            </select>
        </td>
        </tr>
        
        <tr>
        <td height="35px" class="left" align="right">
	        是否已婚已育：</td>
        <td height="25" align="left">
	        <select name="familychildbearing" id="familychildbearing">
                <option value="是" <% if(client.familychildbearing=="是"){ %> selected="selected" <%} %> >是</option>
		        <option value="否" <% if(client.familychildbearing=="否"){ %> selected="selected" <%} %> >否</option>
            </select>
        </td>
        <td height="35px" class="left" align="right">
	        是否一个独生：</td>
        <td height="25" align="left">
	        <select name="familyalone" id="familyalone">
                <option value="是" <% if(client.familyalone=="是"){ %> selected="selected" <%} %> >是</option>
		        <option value="否" <% if(client.familyalone=="否"){ %> selected="selected" <%} %> >否</option>
            </select>
        </td>
        </tr>
        
        <tr>
        <td height="35px" class="left" align="right">
	        是否前两胎女：</td>
        <td height="25" align="left">
	        <select name="familyfront" id="familyfront">
                <option value="是" <% if(client.familyfront=="是"){ %> selected="selected" <%} %> >是</option>
		        <option value="否" <% if(client.familyfront=="否"){ %> selected="selected" <%} %> >否</option>
            </select>
        </td>
        <td height="35px" class="left" align="right">
		    接户人名称：</td>
	    <td height="25" align="left">
		    <input id="familyhostname" style="width:236px" type="text" name="familyhostname" value="<%=client.familyhostname%>" maxlength="100" minLength="2" nullable="true" errMsg="接户人名称" valueType="STRING">
	    </td>
        </tr>
	    
	    <tr>
	    <td height="35px" class="left" align="right">
		    接户号：</td>
	    <td height="25" align="left">
		    <input id="familyhostnos" style="width:236px" type="text" name="familyhostnos" value="<%=client.familyhostnos%>" maxlength="11" minLength="11" nullable="true" errMsg="接户电话" valueType="MOBILE">
	    </td>
        <td height="35px" class="left" align="right">
		    联系电话1：</td>
	    <td height="25" align="left">
		    <input id="familymobiles" style="width:236px" type="text" name="familymobiles" value="<%=client.familymobiles%>" maxlength="11" minLength="11" nullable="true" errMsg="联系电话1" valueType="MOBILE">
	    </td>
	    </tr>
	    
	    <tr>
	    <td height="35px" class="left" align="right">
		    备注1：</td>
	    <td height="25" align="left">
		    <input id="familyremark1" style="width:236px" type="text" name="familyremark1" value="<%=client.familyremark1%>" maxlength="100" minLength="2" nullable="true" errMsg="备注1" valueType="STRING">
	    </td>
        <td height="35px" class="left" align="right">
		    其他家庭成员姓名：</td>
	    <td height="25" align="left">
		    <input id="familynames" style="width:236px" type="text" name="familynames" value="<%=client.familynames%>" maxlength="100" minLength="2" nullable="false" errMsg="其他家庭成员姓名" valueType="STRING"><font color="red">*</font>
	    </td>
	    </tr>
	    
	    <tr>
	    <td height="35px" class="left" align="right">
		    关系人：</td>
	    <td height="25" align="left">
            <select name="familyanothernames" id="familyanothernames">
                <option value="夫" <% if(client.familyanothernames=="夫"){ %> selected="selected" <%} %> >夫</option>
		        <option value="妻" <% if(client.familyanothernames=="妻"){ %> selected="selected" <%} %> >妻</option>
		        <option value="女" <% if(client.familyanothernames=="女"){ %> selected="selected" <%} %> >女</option>
		        <option value="子" <% if(client.familyanothernames=="子"){ %> selected="selected" <%} %> >子</option>
		        <option value="父" <% if(client.familyanothernames=="父"){ %> selected="selected" <%} %> >父</option>
		        <option value="母" <% if(client.familyanothernames=="母"){ %> selected="selected" <%} %> >母</option>
		        <option value="其他" <% if(client.familyanothernames=="其他"){ %> selected="selected" <%} %> >其他</option>
            </select>
	    </td>
        <td height="35px" class="left" align="right">
	        性别：</td>
        <td height="25" align="left"> 
	        <select name="familysexs" id="familysexs">
                <option value="男" <% if(client.familysexs=="男"){ %> selected="selected" <%} %> >男</option>
		        <option value="女" <% if(client.familysexs=="女"){ %> selected="selected" <%} %> >女</option>
	        </select>
        </td>
	    </tr>
	    
	    <tr>
	    <td height="35px" class="left" align="right">
		    人口：</td>
	    <td height="25" align="left">
            <select name="familyhousehold" id="familyhousehold">
                <option value="是" <% if(client.familyhousehold=="是"){ %> selected="selected" <%} %> >是</option>
		        <option value="否" <% if(client.familyhousehold=="否"){ %> selected="selected" <%} %> >否</option>
            </select>
	    </td>
        <td height="35px" class="left" align="right">
		    身份证号码：</td>
	    <td height="25" align="left">
		    <input id="familycardnos" style="width:236px" type="text" name="familycardnos" value="<%=client.familycardnos%>" maxlength="18" minLength="18" nullable="false" errMsg="身份证号码" valueType="COMMON"><font color="red">*</font>
	    </td>
	    </tr>
	    
	    <tr>
	    <td height="35px" class="left" align="right">
		    联系电话2：</td>
	    <td height="25" align="left">
		    <input id="familymobiles1" style="width:236px" type="text" name="familymobiles1" value="<%=client.familymobiles1%>" maxlength="11" minLength="11" nullable="true" errMsg="联系电话2" valueType="MOBILE">
	    </td>
        <td height="35px" class="left" align="right">
		    联系电话3：</td>
	    <td height="25" align="left">
		    <input id="familymobiles2" style="width:236px" type="text" name="familymobiles2" value="<%=client.familymobiles2%>" maxlength="11" minLength="11" nullable="true" errMsg="联系电话3" valueType="MOBILE">
	    </td>
	    </tr>
	    
	    <tr>
	    <td height="35px" class="left" align="right">
		    政治面貌：</td>
	    <td height="25" align="left">
            <select name="familypolitics" id="familypolitics">
                <option value="群众" <% if(client.familypolitics=="群众"){ %> selected="selected" <%} %> >群众</option>
		        <option value="党员" <% if(client.familypolitics=="党员"){ %> selected="selected" <%} %> >党员</option>
            </select>
	    </td>
	    <td height="35px" class="left" align="right">
		    是否退休：</td>
	    <td height="25" align="left">
            <select name="familyretire" id="familyretire">
                <option value="是" <% if(client.familyretire=="是"){ %> selected="selected" <%} %> >是</option>
		        <option value="否" <% if(client.familyretire=="否"){ %> selected="selected" <%} %> >否</option>
            </select>
	    </td>
	    </tr>
	    
	    <tr>
	    <td height="35px" class="left" align="right">
		    健康情况：</td>
	    <td height="25" align="left">
		    <select name="familyhealth" id="familyhealth">
                <option value="良好" <% if(client.familyhealth=="良好"){ %> selected="selected" <%} %> >良好</option>
		        <option value="大病" <% if(client.familyhealth=="大病"){ %> selected="selected" <%} %> >大病</option>
                <option value="残疾" <% if(client.familyhealth=="残疾"){ %> selected="selected" <%} %> >残疾</option>
            </select>
	    </td>
        <td height="35px" class="left" align="right">
		    就业情况：</td>
	    <td height="25" align="left">
            <select name="familyemployment" id="familyemployment">
                <option value="就业" <% if(client.familyemployment=="就业"){ %> selected="selected" <%} %> >就业</option>
		        <option value="退休" <% if(client.familyemployment=="退休"){ %> selected="selected" <%} %> >退休</option>
                <option value="失业" <% if(client.familyemployment=="失业"){ %> selected="selected" <%} %> >失业</option>
            </select>
	    </td>
	    </tr>
	    
	    <tr>
	    <td height="35px" class="left" align="right">
		    是否贫困登记：</td>
	    <td height="25" align="left">
            <select name="familycontacts" id="familycontacts">
                <option value="是" <% if(client.familycontacts=="是"){ %> selected="selected" <%} %> >是</option>
		        <option value="否" <% if(client.familycontacts=="否"){ %> selected="selected" <%} %> >否</option>
            </select>
	    </td>
	    </tr>
		
        <tr>
        <td height="25" colspan="4" align="left">
            <textarea placeholder="备注2" style="width: 936px;" rows="4" id="familyremark2" name="familyremark2" maxlength="300" minLength="0" nullable="true" errMsg="备注2" valueType="STRING"><%=client.familyremark2%></textarea>
        </td>
        <td height="35px" class="left" align="right">
            </td>
        <td height="25" align="left">
        </td>
        </tr>
		
        <%} %>
    	
    	<tr>
    	<td height="50px"  align="right"></td>
    	<td height="50px"  align="center"><input type="button" name="btn_submit" value="提交编辑" class="button"/></td>
    	<td height="50px"  align="left"> </td>
    	<td height="50px"  align="left"> </td>
    	</tr>
        </table>
        </form>
        
        <!--日期开始-->
        <script type="text/javascript">
            var options6 = {
                elem: '#choosedate' /*指定元素--占位符*/, /*这里其实就是类似占位符啦，不一定要是一个ID，这里的#也不是必须的。除了这种写法，也可以这种：document.getElementById('test5')*/
                event: 'click' /*触发事件*/

            , format: 'YYYY-MM-DD' /*日期格式*/

            , istime: false /*是否开启时间选择*/

            , isclear: true /*是否显示清空*/

            , istoday: true /*是否显示今天*/



            , choose: function (datas) { }   //回调函数
            };
            laydate(options6);
        </script>
        <script type="text/javascript">
            var options6 = {
                elem: '#penaldate' /*指定元素--占位符*/, /*这里其实就是类似占位符啦，不一定要是一个ID，这里的#也不是必须的。除了这种写法，也可以这种：document.getElementById('test5')*/
                event: 'click' /*触发事件*/

            , format: 'YYYY-MM-DD' /*日期格式*/

            , istime: false /*是否开启时间选择*/

            , isclear: false /*是否显示清空*/

            , istoday: false /*是否显示今天*/



            , choose: function (datas) { }   //回调函数
            };
            laydate(options6);
        </script>
        <script type="text/javascript">
            var options6 = {
                elem: '#arraignmentdate' /*指定元素--占位符*/, /*这里其实就是类似占位符啦，不一定要是一个ID，这里的#也不是必须的。除了这种写法，也可以这种：document.getElementById('test5')*/
                event: 'click' /*触发事件*/

            , format: 'YYYY-MM-DD' /*日期格式*/

            , istime: false /*是否开启时间选择*/

            , isclear: false /*是否显示清空*/

            , istoday: false /*是否显示今天*/



            , choose: function (datas) { }   //回调函数
            };
            laydate(options6);
        </script>
        <script type="text/javascript">
            var options6 = {
                elem: '#sentencedate' /*指定元素--占位符*/, /*这里其实就是类似占位符啦，不一定要是一个ID，这里的#也不是必须的。除了这种写法，也可以这种：document.getElementById('test5')*/
                event: 'click' /*触发事件*/

            , format: 'YYYY-MM-DD' /*日期格式*/

            , istime: false /*是否开启时间选择*/

            , isclear: false /*是否显示清空*/

            , istoday: false /*是否显示今天*/



            , choose: function (datas) { }   //回调函数
            };
            laydate(options6);
        </script>
        <!--日期结束-->
    </body>
</html>
