<%@ Page Language="C#" AutoEventWireup="true" Inherits="_customer" %>
<html>
<head><meta charset="utf-8" /><title>联系人</title>
<script type="text/javascript">
function locationhref(u){location.href=u;}
function dels(){var a=[],c=document.getElementsByName("mobile");for(var i=0;i<c.length;i++)if(c[i].checked)a.push(c[i].value.split("|")[0]);document.getElementById("myarray").value=a.join(",");return a.length>0;}
</script></head>
<body>
<p><a href="group.aspx">通讯录组</a> | <a href="customeradd.aspx?groupid=<%= HttpUtility.UrlEncode(groupid) %>">添加联系人</a> | <a href="constactsupload.aspx?groupid=<%= HttpUtility.UrlEncode(groupid) %>">导入联系人</a> | <a href="clientdownload.aspx?groupid=<%= HttpUtility.UrlEncode(groupid) %>">导出联系人</a> | <a href="excel/customerexcel.aspx?action=excel&amp;groupid=<%= HttpUtility.UrlEncode(groupid) %>">导出Excel</a></p>
<form method="get" action="customer.aspx">
<input type="hidden" name="groupid" value="<%= HttpUtility.HtmlAttributeEncode(groupid) %>" />
名称：<input type="text" name="clientname" value="<%= HttpUtility.HtmlAttributeEncode(clientname) %>" /> 手机：<input type="text" name="mobile" value="<%= HttpUtility.HtmlAttributeEncode(mobile) %>" />
<input type="submit" value=" 查询 " />
</form>
<form method="post" action="customer.aspx?action=dels&amp;groupid=<%= HttpUtility.UrlEncode(groupid) %>" onsubmit="return dels();">
<input type="hidden" name="myarray" id="myarray" />
<TABLE border="1"><TBODY>
<tr><th></th><th>名称</th><th>分组</th><th>手机</th><th>生日</th><th>公司</th><th>操作</th></tr>
<%= ViewState["clientList"] %>
<input type="submit" value="删除所选" />
</form>
<p><%= pageStr %></p>
<iframe name="addframe" width="600" height="700" frameborder="0"></iframe>
<script type="text/javascript">for(var i=0,l=document.links;i<l.length;i++)if(/^customer(add|edit)\.aspx/.test(l[i].getAttribute('href')))l[i].target='addframe';</script>
</body>
</html>
