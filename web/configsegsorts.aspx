<%@ Page Language="C#" AutoEventWireup="true" Inherits="_configsegsorts" EnableSessionState="True" %>

<%@ Import Namespace="Common" %>
<% if (checkright(601801))
   {%>
		<div class="top_dep">
			<a href="configsegsortsadd.aspx?action=adconfigsegsorts" class="add_dep">添加号段强制分流</a>
		</div>
		<%} %>
	    <div class="searchgrid">
			<form method="post" action="configsegsorts.aspx" name="Form" id="Form1">
			<label>号码：</label>
			<input id="whiteContent" style="width:145px" name="whiteContent" value="<%: whiteContent %>" />
			<input type="submit" class='search' value=' 搜索 '/>
			<input type="button" class='search' value=' 删除 ' onclick="delcheck()"/>
			</form>
	   </div>
	<div class="content">
		<div class="box-wrapper">
			<div class="box-outer">
				<div class="grid" >
						<table cellpadding="0" cellspacing="0" width=500 border="0">
							<thead>
								<tr>
									<th style="padding-left:10px;">下发通道--强制分流通道(电信/联通)</th>
									<th style="padding-left:10px;">客户白名单</th>
									<th style="padding-left:10px;">数量</th>
									 <th style="padding-left:10px;" width="*" nowrap>操作</th>
									
								</tr>
							</thead>
							<tbody>
							<%=this.ViewState["smsList"]%>
							</tbody>
							<tfoot>
								<tr>
									<td colspan="13">
										<div class="pagination">
											<%=pageStr%>
										</div>
									</td>
								</tr>
							</tfoot>
						</table>
				</div>
			</div>
		</div>
	<div class="clear"></div>
	</div>

   <div class="clear"></div>
<script type="text/javascript">
function delcheck() {
  var ids = [], boxes = document.getElementsByName('checkbox');
  for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
  if (ids.length > 0 && confirm('确定删除选中的号段强制分流？')) location.href = 'configsegsorts.aspx?action=del&ids=' + ids.join(',');
}
</script>
