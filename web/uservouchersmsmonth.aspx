<%@ Page Language="C#" AutoEventWireup="true" Inherits="_uservouchersmsmonth" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
<title></title>
</head>
<body>
<div class="main-content" >
	<div class="breadcrumbs ace-save-state" id="breadcrumbs">
		<ul class="breadcrumb">
			<li>
				<i class="ace-icon fa fa-home home-icon"></i>
				<a href="Default.aspx">首页</a>
			</li>
			<li class="active">账户管理</li>
			<li class="active">客户计费统计</li>
			<li class="active">短信充值统计</li>
		</ul><!-- .breadcrumb -->
	</div>

	<div class="page-content">
		<div class="row">
			<div class="col-xs-12">
				<div class="filter">
					<form action="" method="post">
						<input type="hidden" value="search" name="action" />
                        <select name="accountType" id="accountType" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;width:100px;">
			    <option value="" <% if (accountType == "") { %> selected="selected" <% } %>>全部客户</option>
				<option value="4" <% if (accountType == "4") { %> selected="selected" <% } %>>直接客户</option>
				<option value="5" <% if (accountType == "5") { %> selected="selected" <% } %>>间接客户</option>
			</select>
			<label>计费方式：</label><select name="billingtype" id="billingtype" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;">
			    <option value="" <% if (billingtype == "") { %> selected="selected" <% } %>>全部</option>
				<option value="0" <% if (billingtype == "0") { %> selected="selected" <% } %>>计费成功</option>
				<option value="1" <% if (billingtype == "1") { %> selected="selected" <% } %>>失败返还</option>
			</select>
            <label>客户名称：</label><input id="company" style="width:60px" name="company" value="<%=HttpUtility.HtmlEncode(company) %>" type="text" />
			<label>客户账号：</label><input id="account" style="width:80px" name="account" value="<%=HttpUtility.HtmlEncode(account) %>" type="text" />
			<label>归属客服：</label><input id="serviceaccount" style="width:80px" name="serviceaccount" value="<%=HttpUtility.HtmlEncode(serviceaccount) %>" type="text" />
			
			<br />
            <label>归属财务：</label><input id="financialaccount" style="width:80px" name="financialaccount" value="<%=HttpUtility.HtmlEncode(financialaccount) %>" type="text" />
			<label>归属业务：</label><input id="businessaccount" style="width:80px" name="businessaccount" value="<%=HttpUtility.HtmlEncode(businessaccount) %>" type="text" />
			
			<label>起始时间：</label>
			<select name="startyear" id="startyear" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;" >
			     <%=this.ViewState["getstartYear"] %>
			</select>
			<select name="startmonth" id="startmonth" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;" >
			     <%=this.ViewState["getstartMonth"] %>
			</select>
            <label>结束时间：</label>
            <select name="endyear" id="endyear" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;" >
			     <%=this.ViewState["getendYear"] %>
			</select>
			<select name="endmonth" id="endmonth" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;" >
			     <%=this.ViewState["getendMonth"] %>
			</select>
			<label>显示类型：</label><select name="statisshowType" id="statisshowType" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;" >
			    <option value="" <% if (statisshowType == "") { %> selected="selected" <% } %>>整体充值显示</option>
				<option value="0" <% if (statisshowType == "0") { %> selected="selected" <% } %>>单客户充值显示</option>
			</select>
			<button type="submit" class="btn btn-primary btn-sm">
							<i class="icon-ok bigger-110"></i>
							确定查询
						</button>
						<button type="submit" formaction="excel/uservoucherexcel.aspx?action=downsmsmonth">导出</button>
					</form>
				</div>
				<div class="table-responsive">
					
					<table class="table table-striped table-bordered table-hover">
                        <thead>
                            <tr>
                            <%=this.ViewState["getTitle"] %>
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
