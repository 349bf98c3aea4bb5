<%@ Page language="c#" AutoEventWireup="True" Inherits="_parenttaskEdit" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Common" %>
<%@ Import Namespace="System" %>
<%@ Import Namespace="System.Text" %>
<!DOCTYPE html>
<html>
<head>
<title>主任务记录</title> 
<meta http-equiv="X-UA-Compatible" content="IE=EmulateIE8; IE=EmulateIE9"/>
<link rel="stylesheet" type="text/css" href="Res/style/main.css">
<link rel="stylesheet" type="text/css" media="all" href="Res/style/pagination.css">
<!--[if lt IE 9]><script src="Res/js/common/html5.js" type="text/javascript"></script><![endif]-->
<!--[if lt IE 9]><script src="Res/js/common/modernizr.custom.2.6.2.js" type="text/javascript"></script><![endif]-->
<script type="text/javascript" src="Res/js/common/jquery-1.7.2.min.js"></script>
<script type="text/javascript" src="Res/js/DatePicker/WdatePicker.js"></script>
<style type="text/css">
/*格式纠正*/
.avatar{margin-bottom:10px}
.main .sidebar a.active, .main .inbox a.active, .main .account a.active{ background: #9dd53a;}
.main .sidebar a.active:after, .main .inbox a.active:after, .main .account a.active:after{border-top: 10px solid #9dd53a;}
.main-contents, .main .content{ padding: 70px 20px 15px; margin-left: 200px;}
</style>
</head>
<body>
<header class="navbar header">
	<jsp:include page="top.jsp" flush="true" />
</header>
<div class="main">
	<aside class="sidebar">
		<ul class="sidebar-menu">
			<li><a href='ParentTask.aspx?inner=tab'  class="active"><span class="ico ico8"></span><span class="text">主任务记录</span></a></li>
			<li><a href='parenttaskEdit.aspx?inner=tab'><span class="ico ico8"></span><span class="text">主任务编辑</span></a></li>
			<li><a href='taskedit.aspx?inner=tab'><span class="ico ico8"></span><span class="text">子任务编辑</span></a></li>
			<li><a href='costtaskedit.aspx?inner=tab'><span class="ico ico8"></span><span class="text">计费信息编辑</span></a></li>
			<li><a href='new_gatheredit.aspx?inner=tab'><span class="ico ico8"></span><span class="text">统计信息编辑</span></a></li>
            <li><a href='send.aspx?inner=tab'><span class="ico ico17"></span><span class="text">直接发送</span></a></li>
		</ul>
		<a href="javascript:;" class="control"><i class="fa fa-chevron-left"></i></a>
	</aside>
	<div class="main-contents">
		<div class="design-nav"><span class="home"><a href='left.jsp?inner=tab' target='DataLeft' title='首页'><i class="fa fa-home"></i>&nbsp;首页</a></span> &nbsp;<em class="fa fa-angle-right"></em>&nbsp;
		主任务记录</div>
		<div class="design-wa">
			
		</div>
                <div class="design-wa design-wid filter-themes">
		<h2>查询条件</h2>
			<form action="parenttaskEdit.aspx">
		  <div class="design-condition">
			<div class="singleconditon">
			  <label>帐号：</label>
			  <input id="account" style="width:75px" name="account" value="<%=account%>" type="text" />
			<label>任务ID：</label><input id="taskid" style="width:55px" name="taskid" value="<%=TaskID%>" type="text" />
			<label>发送内容：</label><input id="msgcontent" style="width:85px" name="msgcontent" value="<%=msgcontent%>" type="text" /> 
			<font color="red">提示：此处编辑短信，将会导致统计、计费详情等不再准确，请注意</font>
			<br />
            <label>起始时间：</label><input id="starttime" style="width:150px" name="starttime" value="<%=starttime%>" type="text" onfocus="WdatePicker({skin:'whyGreen',dateFmt:'yyyy-MM-dd HH:mm:ss'})" class="Wdate"/> 
            <label>结束时间：</label><input id="endtime" style="width:150px" name="endtime" value="<%=endtime%>" type="text" onfocus="WdatePicker({skin:'whyGreen',dateFmt:'yyyy-MM-dd HH:mm:ss'})" class="Wdate"/> 
             
		       
			  
			</div>
			<div class="singleconditon">
			
			  <input type="submit" class="inquire-btn" value="&nbsp;" />
			</div>
		  </div>
		  </form>
		</div>
        <div class="task fn-clear" id="take-all">
		<h2>任务表格</h2>
		<table width="100%" border="1" cellspacing="0" cellpadding="0" class="task-table">
			<thead>
					<tr class="task-head">
						<th>任务Id</th>
						<th>账号</th>
						<th>用户名</th>
						<th>任务状态</th>
						<th>总提交数</th>
						<th>待发送</th>
						<th>错号</th>
						<th>黑名单</th>
						<th>空白</th>
						<th>移动</th>
						<th>电信</th>
						<th>联通</th>
						<th>开始发送时间</th>
						<th>任务创建时间</th>
					</tr>
			</thead>
			<tbody>
				<%=ViewState["taskList"]%>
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
<script type="text/javascript" src="Res/js/common/modernizr.custom.2.6.2.js"></script>
<script type="text/javascript" src="Res/js/common/site-v2.js"></script>
<script type="text/javascript" src="Res/js/common/matching.js"></script>
<script type="text/javascript" src="Res/js/common/site.js"></script>
<script>
$(function(){
	var _filterOn = location.href.search(/(send|parenttaskEdit|costtaskedit|taskedit|new_gatheredit.aspx)/ig) !== -1
	_filterOn && $('.design-wid.filter-themes').show();
	$('.design-wid-title').on('click', function(ev){
		$(this).next('.filter-panel').slideToggle();
	});
})
</script>
</body></html>
