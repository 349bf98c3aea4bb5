<%@ Page Language="C#" AutoEventWireup="true" Inherits="_interfacegroup" %>
<script type="text/javascript" src="js/jqmodalDialog.js"></script>
	<div class="content-box-header">
		<h3>
      		<%if(IsMms==0){%>短信<%} %>
      		<%if(IsMms==1){%>彩信<%} %>
      		<%if(IsMms==2){%>语音<%} %>通道组管理</h3>
		<div class="clear"></div>
	</div>
	<div class="content-box-content">
		<div class="default-tab" >
			<%if (checkright(881)){ %>
			<div class="top_dep">
				<a href="interfacegroupadd.aspx?IsMms=<%=IsMms %>" class="add_dep">新增通道组</a>
			</div>
			<%} %>
			<div class="searchgrid">
			<form method="post" action="interfacegroup.aspx" name="Form" id="Form1">
			<input type="hidden" name="IsMms" value="<%=IsMms %>" />
			<label>通道组名称：</label><input id="interfaceGroupName" style="width:100px" name="interfaceGroupName" value="<%=HttpUtility.HtmlAttributeEncode(this.interfaceGroupName) %>" type="text" />
			<input type="submit" class="button" value="查询" />
			<%if (checkright(882)) { %>
			<input type="button" class="button" onclick="optedit('interfacegroupedit.aspx?IsMms=<%=IsMms %>&interfaceGroupId=');" value="编辑" />
			<%} %>
			<%if (checkright(884)) { %>
			<input type="button" class="button" onclick="optRelation('配置通道','interfacegroupRelation.aspx?IsMms=<%=IsMms %>&interfaceGroupId=');" value="配置通道" />
			<%} %>
			<%if (checkright(883)) { %>
			<input type="button" class="button" onclick="optdel('interfacegroup.aspx?action=del&IsMms=<%=IsMms %>&interfaceGroupId=');" value="删除" />
			<%} %>
			</form>
		</div>
		<div class="tab-content default-tab" >
			<table>
				<thead>
					<tr>
			            <th style="padding-left:5px;border-left:1px solid #C1DAD7">通道组ID</th><th>通道组名称</th><% if(IsMms==0){ %><th>计费字数</th><%} %><th>备注</th><th>描述(客户可见)</th><th>操作</th>
					</tr>
				</thead>
				<tbody>
					<%=ViewState["interfaceGroupList"]%>
				</tbody>
				<tfoot>
					<tr>
						<td colspan="13">
							<div class="pagination">
								<%=pageStr %>			
							</div>
						</td>
					</tr>
				</tfoot>
			</table>
	    </div>
	    </div>
	</div>
	<!-- End .content-box-content -->
	<script language="javascript">
	function locationframehref(url) { location.href = url; }
	function checkedids() { var ids = [], c = document.getElementsByName('checkbox'); for (var i = 0; i < c.length; i++) if (c[i].checked) ids.push(c[i].value); if (ids.length == 0) alert('请选择通道组'); return ids.join(','); }
	function optedit(u) { var ids = checkedids(); if (ids != '') location.href = u + ids.split(',')[0]; }
	function optRelation(title, u) { var ids = checkedids(); if (ids != '') JqueryDialog.Open(title, u + ids.split(',')[0], 600, 550); }
	function optdel(u) { var ids = checkedids(); if (ids != '' && confirm('确定删除所选通道组?')) location.href = u + ids; }
	function optRelationUrl(title,u)
	{
	    JqueryDialog.Open(title,u, 600,550);
	}
	function opttranstoRelationUrl(title,u)
	{
	    JqueryDialog.Open(title,u, 500,450);
	}
	function showInterface(id)
	{
		var obj;
		var nextObj;
		obj = document.getElementsByTagName("tr");
		for(var i=0;i<obj.length;i++)
		{

			if(obj[i].id==id){
				var isShow;
				if(document.getElementById(id).style.display == "none")
				{
					isShow = "";
				}else{
					isShow = "none";
				}
				document.getElementById(id).style.display = isShow;
			}
		}
	}

    function edituserGroupId(groupid) {
        JqueryDialog.Open("更换用户通道组", "interfacegroupchuser.aspx?IsMms=" + IsMms + "&interfaceGroupId=" + groupid + "&" + '<%=HttpUtility.JavaScriptStringEncode(param) %>', 500, 300);
    }
</script>
