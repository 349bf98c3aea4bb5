<%@ Page Language="C#" AutoEventWireup="true" Inherits="_largeBlack" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title>大黑名单</title>
    <meta name="robots" content="none">
    <script type="text/javascript">
        function search() {
            document.getElementById("action").value = "";
            Form2.submit();
        }
        function add() {
            var phone = document.getElementById("phone").value;
            if (phone == "") {
                alert('请填写号码');
                return false;
            }
            else {
                if (isNaN(phone)) {
                   alert('请填写数字');
                   return false;
                }
            }
            document.getElementById("action").value = "add";
            Form2.action="largeBlack.aspx";
            Form2.submit();
        }
        function delblack(phone) {
            window.location.href = "largeBlack.aspx?action=del&phone=" + phone;
        }
        function sub() {
            var fp = document.getElementById("file1").value;
            if (fp == "") {
                alert('请选择1个文件！');
                return false;
            }
            var ext = fp.substring((fp.lastIndexOf(".") + 1)).toUpperCase();
            if (ext != "TXT") {
                alert("请选择txt格式文件!");
                return false;
            }
            return true;
        }
        function haldcleans() {
            if (window.confirm('确定要清理大黑名单吗?')) {
                Form2.action="largeBlack.aspx?action=handcleans";
                Form2.submit();
            }
        }
    </script>
  </head>
  <body topmargin="0" bottommargin="0" leftmargin="0" rightmargin="0">
    <div class="i-con">
    <%if(checkright(6221)){
        %>
	    <div class="searchgrid">
			<form id="Form1" onsubmit="return sub()" name="Form" action="largeBlack.aspx" method="post" enctype="multipart/form-data" runat="server">
			
			<label>导入屏蔽号码：</label>
			<input id="file1" name="file1" type="file" runat="server"/> 
			<input value="import" name="action" type="hidden"/> 
			<input type="submit" class="button" value="导入" /><br />
			只允许导入txt文件，号码使用,;或换行隔开。
			</form>
		</div>
		<%} %>
		<div class="searchgrid">
			<form method="post" action="largeBlack.aspx" name="Form2" id="Form2">
			<label>手机号码：</label>
			<input id="phone" style="width:145px" name="phone" value="<%=phone %>" type="text"/> 
			<input type="button" class="button" value="查询" onclick="search()"  />
            <input type="button" class="button" value="清理" onclick="haldcleans()"  />
			<input type="hidden" id="action" name="action" value="" />
			<%if(checkright(6222)){ %><input type="button" class="button" value="添加" onclick="add()" /><%}%>
			</form>
		</div>
		<div class="tab-content default-tab" >
			<table>
				<thead>
					<tr>
					   <th>手机号码</th><th>加入时间</th><%if(checkright(6223)){ %><th style='padding-left:10px;'>操作</th><%} %>
					</tr>
				</thead>
				<tbody>
					<%=this.ViewState["List"] %>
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
  </body>
</html>
