<%@ Page Language="C#" AutoEventWireup="true" Inherits="_consgroups" %>
<html>
<head><meta charset="utf-8" /><title>社区群组</title>
<script type="text/javascript">
function dTree(n){this.s="";}
dTree.prototype.add=function(){var a=arguments,t="",h="";for(var i=2;i<a.length;i++){var v=String(a[i]);if(v.indexOf(".aspx")>0){h+=" <a href=\""+v+"\">"+(v.indexOf("del")>=0?"删除":v.indexOf("send.aspx")==0?"发送":"查看")+"</a>";}else if(!t&&v&&isNaN(v)){t=v;}}this.s+="<div>"+t+h+"</div>";};
dTree.prototype.toString=function(){return this.s;};
function subCheck(){return true;}
function changegroupnum(){var f=document.getElementById("btnchangegroup").form;f.action+=(f.action.indexOf("?")<0?"?":"&")+"action=changegroupnum";f.submit();}
</script>
<script type="text/javascript">function locationhref(u){location.href=u;}
function editclient(id){location.href="constactsedit.aspx?id="+id;}
function dels(f,a){var r=[],c=document.getElementsByName("mobile");for(var i=0;i<c.length;i++)if(c[i].checked)r.push(c[i].value.split("|")[0]);f.myarray.value=r.join(",");f.action="consgroups.aspx"+"?action="+a+"&groupid="+f.groupid.value;return r.length>0;}</script>
</head>
<body>
<%= ViewState["getgroupList"] %>
<p><a href="constacts.aspx?groupid=<%= groupid %>">社区联系人</a></p>
</body>
</html>
