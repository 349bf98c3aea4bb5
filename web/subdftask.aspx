<%@ Page Language="C#" validateRequest="true"  AutoEventWireup="true" Inherits="_subdftask" Debug="true" %>
<script type="text/javascript" src="js/jquery.js"></script>
<script type="text/javascript" src="js/jqmodalDialog.js"></script>

<div class="content-box-header">
		<h3>号百能量-子任务管理[<a href="<%= (Request["cylaniastr"] ?? "").Replace("rw10", "=").Replace("lornenix", "&") %>">返回</a>]</h3>
		<div class="clear"></div>
	</div>
    <div class="content-box-content">
		<div class="searchgrid">
			<form method="post" action="subdftask.aspx" name="Form" id="Form">
            <input type="hidden" name="cylaniastr" value="<%= Request["cylaniastr"] %>" />
            <input type="hidden" name="parenttaskid" value="<%= Request["parenttaskid"] %>" />
			 <label>号码类型：</label><select name="interfaceType" id="interfaceType" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;">
			<option value="">全部</option>
            <option value="0"<%if(interfaceType=="0"){%> selected <%} %>>自动</option>
			<option value="1"<%if(interfaceType=="1"){%> selected <%} %>>移动</option>
			<option value="2"<%if(interfaceType=="2"){%> selected <%} %>>联通</option>
			<option value="3"<%if(interfaceType=="3"){%> selected <%} %>>电信</option>
            <option value="4"<%if(interfaceType=="4"){%> selected <%} %>>黑名单</option>
			</select>
            <label>通道：</label>
            <%= getInterface(interfaceid) %>
            <label>号码地区：</label><input id="phoneArea" style="width:120px" name="phoneArea" value="<%= phoneArea %>" type="text" />
			<input type="submit" class="button" value="查询" />
			   
			   <% if (checkright(212)) { %>
			   <input type="button" class="button" onclick="opt('subdftask.aspx?action=finish&taskid=',2);" value="完成任务" />
			   <% } %><% if (checkright(214)) { %>
			   <input type="button" class="button" value="设置优先级" onclick="setAllpriority('设置优先级');" />
			   <% } %><% if (checkright(215)) { %>
			   <input type="button" class="button" value="设置通道" onclick="setAllinterface('设置通道');" />
			   <% } %><% if (checkright(213)) { %>
			   <input type="button" class="button" onclick="opt('subdftask.aspx?action=stop&taskid=',2);" value="终止任务" />
			   <% } %>
			<%= ViewState["interfaceList"] %>
			</select>
            <input type="hidden" name="parenttaskid" id="parenttaskid" value="<%= Request["parenttaskid"] %>" />
            <INPUT type=hidden name="extend_field">
            </form>
		</div>
           
         <form method="post" name="frm_son" id="frm_son">
         <INPUT type=hidden name="Checkbox[]">
		<table class="grid">
		    <thead>
				<tr>
					<th><input type="checkbox" id="chk_all"  /></th>
					<th>任务ID</th>        
					<th>任务描述</th>
                    <th>号码地区</th>
					<th>号码总量</th>
					<th>已完成</th>
					<th>成功率</th>
					<th>操作</th>
				</tr>
			</thead>
			
			
			<tbody>
				<%= ViewState["taskList"] %>
				</tbody>
				
				<tfoot>
					<tr>
						<td colspan="8">
							<div class="pagination">
								<%= pageStr %>
							</div> <!-- End .pagination -->
							<div class="clear"></div>
						</td>
					</tr>
				</tfoot>
			</table>
		</form>
    </div>
    <script>
	$(document).ready(function () { 
        $('table[class=grid] tbody tr ').mouseover(function(){
            $(this).removeClass().addClass('selected selected_1');
        });
        $('table[class=grid] tbody tr').mouseout(function(){
            $(this).removeClass().addClass('');
        });
    }) 
	
	function opt(url) {
        var ids = $(':checkbox[name="checkbox"]:checked').map(function () { return this.value; }).get().join(',');
        if (ids == '') alert('请选择任务'); else if (confirm('你确定要操作吗?')) location.href = url + ids + '&parenttaskid=<%= Request["parenttaskid"] %>';
    }
    function setpriority(title, taskid) {
        JqueryDialog.Open(title, 'currepriority.aspx?taskid=' + taskid, 300, 120);
    }
    function getmobiles(title, url) {
        JqueryDialog.Open(title, url, 600, 400);
    }
	function priority(title,taskid) {
        JqueryDialog.Open(title, 'setpriority.aspx?<%= "cylaniastr=" + Request["cylaniastr"] %>&file=subdftask.aspx&taskid=' + taskid + "&parenttaskid=" + parenttaskid, 300, 80);
    }
    function setinterface(title, taskid, interfaceID,parenttaskid) {
        JqueryDialog.Open(title, 'setinterface.aspx?<%= "cylaniastr=" + Request["cylaniastr"] %>&file=subdftask.aspx&taskid=' + taskid + "&parenttaskid=" + parenttaskid, 250, 120);
					
                    }
    function locationframehref(url) { location.href = url; }
    function setAllpriority(title) {
        var checkpass = $(':checkbox[name="Checkbox\[\]"]').is(":checked");
        if (checkpass == true) {
            if (confirm("你确定要操作吗?")) {
                JqueryDialog.Open(title, 'setpriority.aspx?<%= "cylaniastr=" + Request["cylaniastr"] %>&file=subdftask.aspx&taskid=' + id + "&parenttaskid=<%= Request["parenttaskid"] %>",300,80);
			}
		}
	}
    function setAllinterface(title) {
        var checkpass = $(':checkbox[name="Checkbox\[\]"]').is(":checked");
        if (checkpass == true) {
            if (confirm("你确定要操作吗?")) {
                JqueryDialog.Open(title, "setAllinterface.aspx?parenttaskid=<%= Request["parenttaskid"] %>" + "&" + '<%= "cylaniastr=" + Request["cylaniastr"] %>');
			}
		}
	}
    </script>
