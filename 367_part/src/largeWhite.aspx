<%@ Page Language="C#" AutoEventWireup="true" CodeFile="largeWhite.aspx.cs" Inherits="_largeWhite" %>
<!DOCTYPE html>
<html>
<head>
    <title></title>
</head>
<body>
		<% if (checkright(1010301)) { %>
	    <div class="searchgrid">
			<form id="Form1" runat="server" method="post" action="largeWhite.aspx" name="Form" onsubmit="return sub()" enctype="multipart/form-data">
			
			<label>导入白名单号码：</label>
			<input id="file1" name="file1" type="file" runat="server" /> 
			<input value="import" name="action" type="hidden"/> 
			<input type="submit" class="button" value="导入" /><br />
			只允许导入txt文件，号码使用,;或换行隔开。
			</form>
		</div>
		<% } %>
		<div class="searchgrid">
			<form method="post" action="largeWhite.aspx" name="Form2" id="Form2">
			<label>手机号码：</label>
			<input id="phone" style="width:145px" name="phone" value="<%=phone %>" type="text"/> 
			<input type="button" class="button" value="查询" onclick="search()"  />
            <input type="button" class="button" value="清理" onclick="haldcleans()"  />
			<input type="hidden" id="action2" name="action" value="" />
			<% if (checkright(1010302)) { %><input type="button" class="button" value="添加" onclick="add()" /><% } %>
			</form>
		</div>
		<div class="tab-content default-tab" >
			<table>
				<thead>
					<tr>
					   <th>手机号码</th><th>加入时间</th><% if (checkright(1010303)) { %><th style='padding-left:10px;'>操作</th><% } %>
					</tr>
				</thead>
				<tbody>
					<%=ViewState["List"] %>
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
</body>
</html>
