<%@ Page Language="C#" Buffer="true" EnableEventValidation="false" AutoEventWireup="true" MaintainScrollPositionOnPostback="false" EnableViewState="false" Inherits="_parenttasksendday" %>
<html>
<head>
	<title>客户每日对账单</title>
</head>
<body>
			<form id="form1" name="form1" action="parenttasksendday.aspx" method="get">
				<label>承接商账号：</label><input name="serviceaccount" id="serviceaccount" type="text" value="<%=Server.HtmlEncode(serviceaccount) %>"/>
				<label>财务账号：</label><input name="financialaccount" id="financialaccount" type="text" value="<%=Server.HtmlEncode(financialaccount) %>"/>
				<label>业务账号：</label><input name="businessaccount" id="businessaccount" type="text" value="<%=Server.HtmlEncode(businessaccount) %>"/>
				<input name="company" id="company" value="<%=Server.HtmlEncode(company) %>" type="hidden"/>
				<label>客户类型：</label><select name="accountType" id="accountType">
			        <option value="" <%if (accountType == ""){ %> selected="selected" <%} %>>全部客户</option>
					<option value="4" <%if (accountType == "4"){ %> selected="selected" <%} %>>直接客户</option>
					<option value="5" <%if (accountType == "5"){ %> selected="selected" <%} %>>间接客户</option>
				</select>
				<label>客户账号：</label><input id="account" name="account" value="<%=Server.HtmlEncode(account) %>" type="text" />
				<label>起始时间：</label><input id="starttime" name="starttime" value="<%=Server.HtmlEncode(starttime) %>" type="text"/>
				<label>结束时间：</label><input id="endtime" name="endtime" value="<%=Server.HtmlEncode(endtime) %>" />
				<input type="submit" value="查询" />
			</form>
			<table border="1" id="audit">
					<tr>
						<th>客户账号</th>
						<th>承接商账号</th>
						<th>财务账号</th>
						<th>业务账号</th>
						<th>短信</th>
						<th>彩信</th>
						<th>封装扣量(%)</th>
						<th>客户导出</th>
						<th>操作</th>
					</tr>
					<%=this.ViewState["countList"] %>
			</table>
</body>
</html>
