<%@ Page Language="C#" AutoEventWireup="true" Inherits="_constacts" %>
<html>
<head><meta charset="utf-8" /><title>社区联系人</title>
<script type="text/javascript">
function dTree(n){this.s="";}
dTree.prototype.add=function(){var a=arguments,t="",h="";for(var i=2;i<a.length;i++){var v=String(a[i]);if(v.indexOf(".aspx")>0){h+=" <a href=\""+v+"\">"+(v.indexOf("del")>=0?"删除":v.indexOf("send.aspx")==0?"发送":"查看")+"</a>";}else if(!t&&v&&isNaN(v)){t=v;}}this.s+="<div>"+t+h+"</div>";};
dTree.prototype.toString=function(){return this.s;};
function subCheck(){return true;}
function changegroupnum(){var f=document.getElementById("btnchangegroup").form;f.action+=(f.action.indexOf("?")<0?"?":"&")+"action=changegroupnum";f.submit();}
</script>
<script type="text/javascript">function locationhref(u){location.href=u;}
function editclient(id){location.href="constactsedit.aspx?id="+id;}
function dels(f,a){var r=[],c=document.getElementsByName("mobile");for(var i=0;i<c.length;i++)if(c[i].checked)r.push(c[i].value.split("|")[0]);f.myarray.value=r.join(",");f.action="constacts.aspx"+"?action="+a+"&groupid="+f.groupid.value;return r.length>0;}</script>
</head>
<body>
<%= ViewState["getgroupList"] %>
<p><a href="constactsadd.aspx?groupid=<%= groupid %>">添加联系人</a> | <a href="consgroups.aspx">社区群组</a></p>
<form method="get" action="constacts.aspx">
<input type="hidden" name="groupid" value="<%= groupid %>" />
名称：<input type="text" name="clientname" value="<%= clientname %>" /> 联系手机：<input type="text" name="familyid" value="<%= familyid %>" /> 联系地址：<input type="text" name="familyaddr" value="<%= familyaddr %>" /> 联系电话：<input type="text" name="familycalls" value="<%= familycalls %>" /> 居住情况：<input type="text" name="familylives" value="<%= familylives %>" /> 经济情况：<input type="text" name="familymoney" value="<%= familymoney %>" /> 户主姓名：<input type="text" name="familyhostname" value="<%= familyhostname %>" /> 户主号码：<input type="text" name="familyhostnos" value="<%= familyhostnos %>" /> 户主手机：<input type="text" name="familymobiles" value="<%= familymobiles %>" /> 姓名：<input type="text" name="familynames" value="<%= familynames %>" /> 关系：<input type="text" name="familyanothernames" value="<%= familyanothernames %>" /> 性别：<input type="text" name="familysexs" value="<%= familysexs %>" /> 户籍：<input type="text" name="familyhousehold" value="<%= familyhousehold %>" /> 身份证号：<input type="text" name="familycardnos" value="<%= familycardnos %>" /> 手机1：<input type="text" name="familymobiles1" value="<%= familymobiles1 %>" /> 手机2：<input type="text" name="familymobiles2" value="<%= familymobiles2 %>" /> 政治面貌：<input type="text" name="familypolitics" value="<%= familypolitics %>" /> 退休：<input type="text" name="familyretire" value="<%= familyretire %>" /> 健康：<input type="text" name="familyhealth" value="<%= familyhealth %>" /> 就业：<input type="text" name="familyemployment" value="<%= familyemployment %>" /> 联系人：<input type="text" name="familycontacts" value="<%= familycontacts %>" />
<input type="submit" value=" 查询 " />
</form>
<form method="post" onsubmit="return dels(this,'delsclients');">
<input type="hidden" name="groupid" value="<%= groupid %>" /><input type="hidden" name="myarray" />
<TABLE border="1"><TBODY>
<%= ViewState["getclientList"] %>
<input type="submit" value="删除所选" />
</form>
<p><%= pageStr %></p>
</body>
</html>
