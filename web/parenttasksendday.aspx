<%@ Page Language="C#" Buffer="true" EnableEventValidation="false" AutoEventWireup="true"  MaintainScrollPositionOnPostback="false" EnableViewState="false" Inherits="_parenttasksendday" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD HTML 4.01 Transitional//EN"  "http://www.w3.org/TR/html4/loose.dtd">
<html>
<head>
	<!-- #include file="inc/meta.inc" -->
	<title>客户每日对账单</title>
	<script language="javascript" src="js/My97DatePicker/WdatePicker.js"></script>
	<script language="javascript">function autoheight() { var d = document.getElementById("audit").parentNode; d.style.overflow = "auto"; d.style.height = (window.innerHeight - d.getBoundingClientRect().top) + "px"; }</script>
</head>

<body style="min-width:1200px;" scrolling="no">
<!-- #include file="inc/top.inc" -->
<div class="clearfix w1000 center pr">
	<div class="pageContent">
		<div class="tools">
			<ul>
				<li id="lisearch"><a href="javascript:;" onclick="document.form1.submit()">查询</a></li>
				<li><a href="javascript:void(0);" onclick="autoheight()">表格自适应高度</a></li>
			</ul>
		</div>
		<div class="pageFormContent searchDiv">
			<form id="form1" name="form1" action="parenttasksendday.aspx"  method="get">
			    <input name="page" id="currentpage" value="1" type="hidden" />
				<input name="FilterMethod" value="search" type="hidden" />
				<label>承接商账号：</label>
				<input name="serviceaccount" id="serviceaccount" style="width:110px" type="text"/>
				<label>财务账号：</label>
				<input name="financialaccount" id="financialaccount" style="width:110px" type="text"/>
				<label>业务账号：</label>
				<input name="businessaccount" id="businessaccount" style="width:110px" type="text"/>
				<input name="company"  id="company" style="width:80px" value="<%=Server.HtmlEncode(company) %>" type="hidden"/> 
				<label>客户类型：</label><select name="accountType" id="accountType" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;" >
			        <option value="" <%if (accountType == ""){ %> selected="selected" <%} %>>全部客户</option>
					<option value="4" <%if (accountType == "4"){ %> selected="selected" <%} %>>直接客户</option>
					<option value="5" <%if (accountType == "5"){ %> selected="selected" <%} %>>间接客户</option>
				</select>
				<label>审核状态：</label><select name="billingtype" id="billingtype" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;">
			        <option value="" <%if (billingtype == ""){ %> selected="selected" <%} %>>全部</option>
					<option value="0" <%if (billingtype == "0"){ %> selected="selected" <%} %>>待审核</option>
					<option value="1" <%if (billingtype == "1"){ %> selected="selected" <%} %>>自动通过</option>
					<option value="1" <%if (billingtype == "1"){ %> selected="selected" <%} %>>手动通过</option>
					<option value="1" <%if (billingtype == "1"){ %> selected="selected" <%} %>>审核不通过</option>
				</select>
				<label>发送状态：</label><select name="billingtype" id="Select1" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;">
			        <option value="" <%if (billingtype == ""){ %> selected="selected" <%} %>>全部</option>
					<option value="0" <%if (billingtype == "0"){ %> selected="selected" <%} %>>待发送</option>
					<option value="1" <%if (billingtype == "1"){ %> selected="selected" <%} %>>正在发送</option>
					<option value="1" <%if (billingtype == "1"){ %> selected="selected" <%} %>>已完成</option>
				</select>
				
				<label>客户账号：</label><input id="account" style="width:80px" name="account" value="<%=Server.HtmlEncode(account) %>" type="text" />
				
				
				<label>起始时间：</label><input id="starttime" style="width:150px" name="starttime" value="<%=Server.HtmlEncode(starttime) %>" type="text" onfocus="WdatePicker({skin:'whyGreen',dateFmt:'yyyy-MM-dd HH:mm:ss',maxDate:'%y-%M-%d'})" class="Wdate"/> 
            <label>结束时间：</label><input id="endtime" style="width:150px" name="endtime" value="<%=Server.HtmlEncode(endtime) %>" />
			</form>
		</div>
		<div class="layout">
			<table class="TableThin" id="audit" width="100%">
				<thead>
					<tr>
						<th width="120">客户账号</th>
						<th width="80">承接商账号</th>
						<th width="80">财务账号</th>
						<th width="80">业务账号</th>
						<th width="180">短信</th>
						<th width="180">彩信</th>
						<th width="80">封装扣量(%)</th>
						<th width="100">客户导出</th>
						<th width="80">操作</th>
					</tr>
				</thead>
				<tbody>
					<%=this.ViewState["countList"] %>
				</tbody>
				
				
			</table>
		</div>
	</div>
</div>
<br />
<br />
<br />
<br />
<br />
<br />
<br />
<br />
<br />
</body>
</html>
