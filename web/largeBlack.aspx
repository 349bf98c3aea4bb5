<%@ Page Language="C#" AutoEventWireup="true" Inherits="_largeBlack" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title>大黑名单</title>
    <meta name="robots" content="none">
    <link href="css/main.css" type="text/css" rel="stylesheet">
    <link href="css/base.css" type="text/css" rel="stylesheet">
    <link href="css/Sheet.css" type="text/css" rel="stylesheet">
    <script type="text/javascript" src="js/jquery-1.7.1.js"></script>
    <script type="text/javascript" src="js/Common.js"></script>
    <script type="text/javascript" src="/js/DatePicker/WdatePicker.js"></script>
    <script type="text/javascript">

        function search() {

            $("#action").val("");
            Form2.submit();
        }

        function add() {

            var phone = $("#phone").val();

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
           
            $("#action").val("add");
            Form2.action="largeBlack.aspx";
            Form2.submit();
        }

        function delblack(phone) {

            window.location.href = "largeBlack.aspx?action=del&phone=" + phone;
        }

        function sub() {
            if ($("#file1").val() == "") {
                alert('请选择1个文件！');
                return false;
            }

            var fp = $("#file1").val();
            //防止上传文件中有空格
            fp = fp.replace(/(^\s*)|(\s*$)/g, "");
            var ext = fp.substring((fp.lastIndexOf(".") + 1)).toUpperCase();
            if (ext != "TXT") {
                alert("请选择txt格式文件!");
                return false;
            }

            $("#action").val("");
            var formValue = new FormData($("#Form1")[0]);
            var options = {
                url: 'largeBlack.aspx?action=import',
                data: formValue,
                type: "POST",
                processData: false,
                contentType: false,
                async: false,
                success: function (r) {
                    document.body.innerHTML = r;

                },
                error: function (XMLHttpRequest, textStatus, errorThrown) {
                    alert("error:" + XMLHttpRequest.status);
                }
            };
            // 发送请求
            $.ajax(options);
            return false;//表单设置为不提交数据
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
