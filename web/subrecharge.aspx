<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="subrecharge" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml" >
<head>
    <title>充值</title>
    <script type="text/javascript" src="js/jquery.js"></script>
</head>
<script type="text/javascript" language="javascript">
    function locationChargePackage(){
        var _packageage = $("#clientForm select[id='select']").val().split("|");
        if(_packageage != "")
        {
            $("#clientForm input[id='point']").val(_packageage[0]);
            $("#clientForm input[id='money']").val(_packageage[1]);
        }
        else
        {
            $("#clientForm input[id='point']").val("0");
            $("#clientForm input[id='money']").val("0");
        }
   }
   function checkform(){
        if($("#clientForm input[id='point']").val()=="0"||$("#clientForm input[id='point']").val()==""){
         alert("请填写充值点数！");
         $("#clientForm input[id='point']").focus();
         return false;
        }
        if(parseInt($("#clientForm input[id='point']").val())<0&&$("#clientForm input[id='remark']").val()==""){
         alert("扣除点数必须填写备注！");
         $("#clientForm input[id='remark']").focus();
         return false;
        }
        if($("#clientForm input[id='money']").val()=="0"||$("#clientForm input[id='money']").val()==""){
         alert("请填写充值金额！");
         $("#clientForm input[id='money']").focus();
         return false;
        }
        if(parseInt($("#clientForm input[id='point']").val())>parseInt($("#clientForm input[id='remainpoint']").val())&&$("#clientForm input[id='parentpayinfo']").val()=="0"){
         alert("充值点数大于账户余额！");
         $("#clientForm input[id='point']").focus();
         return false;
        }
        if(parseInt($("#clientForm input[id='point']").val())<0&&parseInt($("#clientForm input[id='point']").val())>parseInt($("#clientForm input[id='subremainpoint']").val())){
         alert("扣除点数大于客户账户余额！");
         $("#clientForm input[id='point']").focus();
         return false;
        }
   }
   // 添加记录
   function addVoucher(){
       if(checkform()==false){
         return;
        }
        $("#clientForm input[id='action']").val("charge");
        $("#clientForm").submit();
   }
</script>
<body>
    <form id="clientForm" name="clientForm" method="post" action="subrecharge.aspx" runat="server">
    <table cellspacing="0" cellpadding="0" width="100%" border="0">
        <input id="userid"  type="hidden" value="<%=userid %>" name="userid">
        <input id="parentuserid"  type="hidden" value="<%=parentuserid %>" name="parentuserid">
        <input id="remainpoint"  type="hidden" value="<%=remainpoint %>" name="remainpoint">
        <input id="parentpayinfo"  type="hidden" value="<%=parentpayinfo %>" name="parentpayinfo">
        <input id="subremainpoint"  type="hidden" value="<%=subremainpoint %>" name="subremainpoint">
        <input id="cylaniastr"  type="hidden" value="<%=Request["cylaniastr"]%>" name="cylaniastr">
        <tr>
            <td colspan="4" align="center" height="15"><%=u.account %>短信余额：<%=u.point - u.isusedpoint%>条</td>
        </tr>
        <tr>
            <td width="20%" align="right" height="27">
                点数：
            </td>
            <td width="30%">
                &nbsp;<input id="point" type="text" name="point" value="0">
                <input type="hidden" id="action" name="action" value="" />
                <input type="hidden" name="remark" value="短信充值" />
            </td>
            <td width="20%" align="right">
                一级客户：
            </td>
            <td width="30%">
                &nbsp;
                <select name="chargeType">
                    <option value="充值">充值</option>
                    <option value="返还" selected="selected">返还</option>
                    <option value="扣除">扣除</option>
                    <option value="失败返还">失败返还</option>
                </select>
            </td>
        </tr>
        <tr>
            <td align="right" height="27">
                金额：
            </td>
            <td>
                &nbsp;<input id="money" type="text" name="money" value="0">
            </td>
            <td align="right">
                是否充值密码：
            </td>
            <td>
                <select name="sendpass">
                    <option value="false">否</option>
                    <option value="true">是</option>
                </select>
            </td>
        </tr>
        <tr>
            <td align="right" height="27">
                单价：
            </td>
            <td colspan="3">
                &nbsp;<input id="price" type="text" name="price" value="0">
            </td>
        </tr>
        <tr>
            <td align="right" height="27">
                充值套餐：
            </td>
            <td colspan="3">
                &nbsp;<select id="select" name="cordersc" onchange="javascript:locationChargePackage()">
                    <%=getCharge()%>
                </select>
            </td>
        </tr>
        <tr>
            <td colspan="4" align="center" height="30">
                <input type="button" name="addvoucher" value="添 加" onclick="javascript:addVoucher();">
            </td>
        </tr>
    </table>
    </form>
</body>
</html>
