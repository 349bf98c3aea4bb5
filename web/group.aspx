<%@ Page Language="C#" AutoEventWireup="true" Inherits="_group" %>
<html>
<head><meta charset="utf-8" /><title>通讯录组</title>
<script type="text/javascript">
function dTree(n){this.s="";}
dTree.prototype.add=function(){var a=arguments,t="",h="";for(var i=2;i<a.length;i++){var v=String(a[i]);if(v.indexOf(".aspx")>0){h+=" <a href=\""+v+"\">"+(v.indexOf("del")>=0?"删除":v.indexOf("send.aspx")==0?"发送":"查看")+"</a>";}else if(!t&&v&&isNaN(v)){t=v;}}this.s+="<div>"+t+h+"</div>";};
dTree.prototype.toString=function(){return this.s;};
function subCheck(){return true;}
function changegroupnum(){var f=document.getElementById("btnchangegroup").form;f.action+=(f.action.indexOf("?")<0?"?":"&")+"action=changegroupnum";f.submit();}
</script>
</head>
<body>
<%= ViewState["groupList"] %>
<p><a href="customer.aspx">联系人</a></p>
</body>
</html>
