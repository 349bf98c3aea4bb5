<%@ Page Language="C#" AutoEventWireup="true" Inherits="_smstaskdeals" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1">
	<title><CG:Title/></title><CG:Meta/>
	<link rel="stylesheet" href="css/index.css" />
        <link rel="stylesheet" href="css/style1.css" />
	<script type="text/javascript" src="editer/My97DatePicker/WdatePicker.js"></script>
	<script type="text/javascript" src="editer/jquery.js"></script>
	<script type="text/javascript">
	function deletes(id){
	if(confirm('确定要删除ID:"'+id+'"的任务处理吗？')){
		location.href="?action=del&id="+id;
	}}
	function selectAll() {
		$("[name=checksinfo]").attr("checked", true);
	}
	function unSelect() {
		
		$("[name=checksinfo]").attr("checked", !$("[name=checksinfo]").attr("checked"));
	}
	function deletesch(){ 
		var str="";
		$("[name='checksinfo']:checked").each(function(){
			
			str+=$(this).val()+",";
			
		});
		if(str==""){
			alert("请勾选您要删除内容！");
		}else{
			str=str.substring(0,str.length-1);
			if(confirm('确定要删除ID:"'+str+'"的任务处理吗？')){
				location.href="?action=delschecks&checkarrays="+str;
			}
		}
		
	}
/**
 * 新建任务处理
 */
	function toaddnews(){ 
		var taskid="<%=HttpUtility.JavaScriptStringEncode(taskid)%>";
		window.open('smstaskdealsedit.aspx?taskid='+taskid);
	}
	</script>
	<style type="text/css">
    small{color:red;}
</style>
</head>
<body class="main-frame">
<div class="bulkPost-bottom" id="space" style="width:900px;">
<div class="panel">
		<form id="form1" name="form1" method="post" action="">
			<div class="pagination ext-pagina-0" id="pagina-2">
				<div class="template-group">
					<div class="template-item panel-heading" style="float:right;padding-top:5px;">
					<span style="margin-right:10px;" >
							<input  onclick="toaddnews()" type="button" name="Submit"  value="新 增" class="btn-2 mgr20">
							<input  onclick="selectAll()" type="button" name="checkall" value="全 选" class="btn-s mgr20">
							<input  onclick="unSelect()" type="button" name="unchecked"  value="反 选" class="btn-s mgr20">
							<input  onclick="deletesch()" type="button" name="delbut" value="删除选择" class="btn-3 mgr20">

</span>
</div>
</div>

<div class="panel">
				<div class="panel-body">
					<table class="table table-bordered table-striped ws-table js-table-sorter">
						<thead>
							<tr>
								<th width="15">选择</th>
<th>任务ID</th>
<th>任务类型</th>
<th>处理标记</th>
<th>处理描述</th>
<th>处理人</th>
								<th width="70">操作</th>
							</tr>
						</thead>
						<tbody>
							<%=ViewState["datasList"]%>
				</tbody>
				<tfoot>
					<tr>
						<td colspan="8">
							<div class="pagination">
								<%=pageStr%>
							</div>
						</td>
					</tr>
				</tfoot>
			
		</table>	</div>
	</div>
		</form>
	</div>
<!-- df-content-end --> 
<script type="text/javascript">
  document.body.ondrop = function (event) {event.preventDefault();event.stopPropagation();}
  document.body.ondragover = function (event) {event.dataTransfer.dropEffect = "none";event.preventDefault();event.stopPropagation();}
</script>
</body>
</html>
