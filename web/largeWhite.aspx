<%@ Page Language="C#" AutoEventWireup="true" Inherits="_largeWhite" %>
<!DOCTYPE html>
<html>
<head>
    <title></title>
    <script type="text/javascript">
        function search() { document.getElementById("action2").value = ""; Form2.submit(); }
        function add() {
            var phone = document.getElementById("phone").value;
            if (phone == "") { alert('请填写号码'); return false; }
            document.getElementById("action2").value = "add";
            Form2.submit();
        }
        function delblack(phone) { location.href = "largeWhite.aspx?action=del&phone=" + phone; }
        function sub() {
            if (document.getElementById("file1").value == "") { alert('请选择1个文件！'); return false; }
            return true;
        }
        function haldcleans() {
            if (window.confirm('确定要清理大白名单吗?')) { Form2.action = "largeWhite.aspx?action=handcleans"; Form2.submit(); }
        }
    </script>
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
