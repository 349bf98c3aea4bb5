<%@ Page Language="C#" AutoEventWireup="true" Debug="true" Inherits="_cgroups" EnableSessionState="True" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
	<title>联系人列表</title>
	<!-- #include file="web/include/meta.html" -->
	<link href="css/jquery.treeview.css" rel="stylesheet" type="text/css" />
	<link href="css/thickbox.css" />
	<script type="text/javascript" src="js/dtree.js"></script>
	<script type="text/javascript" src="js/main.js?v=1.71"></script>
	<script type="text/javascript" src="js/thickbox.js"></script>
	<script type="text/javascript">
        /**
        *双向选择框
        */
        $(function () {
            var dh;
            $('#ShowSelect').bind('focus', function (e) {
                $('#selectgrouplist').focus();
                var len = $('#selectgrouplist').children().length * 18;
                if (len <= 18) {
                    $('#selectgrouplist').css('height', 30).show();
                } else if (len <= 134) {
                    $('#selectgrouplist').css('height', len + 12).show();
                } else {
                    $('#selectgrouplist').css('height', 150).show();
                }
                if(typeof(dh) != "undefined"){
                	clearTimeout(dh);
            	}
            }).bind('blur', function (e) {
            	dh = setTimeout(function(){
					$('#selectgrouplist').hide();
				},500);
            });
           	$('#selectgrouplist').bind('click', function(e){
           		$('#ShowSelect').attr('value', $(this).find('option:selected').text());
           		$('#choosegroup').attr('value', $(this).find('option:selected').val());
           		$('#selectgrouplist').focus();
           		if(typeof(dh) != "undefined"){
                	clearTimeout(dh);
            	}
           		dh = setTimeout(function(){
					$('#selectgrouplist').hide();
				},500);
           	});
        });
	</script>
</head>
<body style="BORDER-RIGHT: 0px; BORDER-TOP: 0px; BACKGROUND: none; OVERFLOW: hidden; BORDER-LEFT: 0px; BORDER-BOTTOM: 0px">
<div class="col-md-12">
<div class="row">
<div class="panel panel-default">
	<div class="panel-heading">
		<h4>联系人列表</h4>
	</div>
	<div class="panel-body">
		<div class="col-md-2">
			<%=this.ViewState["getgroupList"] %>
		</div>
		<div class="col-md-10">
			<div>
			[<a href="javascript:void(0);" onclick="javascript:addclient('<%=groupid %>');return false;" >添加通讯录 </a>]&nbsp;&nbsp;[<a href="javascript:void(0);" onclick="javascript:clientupload('<%=groupid %>');return false;" >导入通讯录 </a>]&nbsp;&nbsp;[<a href="javascript:void(0);" onclick="javascript:clientuploadsss('<%=groupid %>');return false;" >从手机导入 </a>]
			</div>
			<form id="searchForm" name="searchForm" method="get">
			<input id="uploaddata" style="display:none;" name="uploaddata" value="<%=filepath %>" type="hidden" />
			<input id="uploadgroupid" style="width:120px" name="uploadgroupid" value="<%=uploadgroupid %>" type="hidden" />
			<input id="uploadtitle" style="width:120px" name="uploadtitle" value="<%=uploadtitle %>" type="hidden" />
			<input id="uploadstep" style="width:120px" name="uploadstep" value="<%=uploadstep %>" type="hidden" />
			
			<input id="groupid" style="width:120px" name="groupid" value="<%=groupid %>" type="hidden" />
			<label>名称：</label><input id="clientname" style="width:90px" name="clientname" value="<%=clientname %>" type="text" maxlength="20" />
			<label>手机：</label><input id="mobile" style="width:90px" name="mobile" value="<%=mobile %>" type="text" maxlength="11" />
			<input type="submit" class="button" value=" 查询 " />
			<input type="button" class="button"  onclick="excelclient('<%=groupid %>');" value="导出联系人" />
			</form>
			<div>
				<input id="ShowSelect" name="ShowSelect" type="text" readonly="readonly" style="width:140px" />
				<input type="button" class="button" onclick="chgclientstogroup();" value="转移到组" /> <input type="button" class="button" onclick="delsclients();" value="删除" />
				<input id="choosegroup" name="choosegroup" type="hidden" value="" />
				<select id="selectgrouplist" name="selectgrouplist" size="10" style="display:none;width:140px;"><%=getAllGroupInit() %></select>
			</div>
			<div>
			<table class="table table-bordered">
				<thead>
					<tr>
						<th style="width:40px;"><input type="checkbox" value="" id="chkall" name="chkall" onclick="setCheckbox(this);" /></th>
						<th>手机</th>
						<th>名称</th>
						<th>分组</th>
						<th>生日(月-日)</th>
						<th>公司</th>
						<th>操作</th>
					</tr>
				</thead>
				<tbody>
					<%=this.ViewState["getclientList"] %>
				</tbody>
				<tfoot>
					<tr>
						<td colspan="7">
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
</div>
</div>
</div>

<script type="text/javascript">

    resize();
    opennextupload();
</script>
</body>
</html>
