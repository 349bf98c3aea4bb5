<%@ Page Language="C#" AutoEventWireup="true" Inherits="_import" %>
<html>
<head><meta charset="utf-8" /><title>从通讯录导入</title>
<script type="text/javascript">
function dTree(n){this.items=[];}
dTree.prototype.add=function(id,pid,checked,name){this.items.push({id:id,pid:pid,checked:checked,name:name});};
dTree.prototype.toString=function(){var h='';for(var i=0;i<this.items.length;i++){var t=this.items[i];if(t.pid<0)continue;h+='<label><input type="checkbox" name="'+(t.id==-2?'checkbox1':'checkbox')+'" value="'+t.id+'" '+t.checked+' />'+t.name+'</label> ';}return h;};
function OK(){parent.setPhone(document.getElementById('client').value);}
</script>
</head>
<body>
<form method="post" action="import.aspx">
<%= ViewState["group"] %>
<input type="hidden" id="client" value="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(ViewState["client"])) %>" />
</form>
</body>
</html>
