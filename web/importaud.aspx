<%@ Page Language="C#" AutoEventWireup="true" Inherits="_importaud" %>
<html>
<body>
<form id="clientForm" name="clientForm" method="post" action="importaud.aspx?action=upload" enctype="multipart/form-data" runat="server">
<table cellSpacing="0" cellPadding="0" width="100%" border="0" style="border-bottom: 1px solid #CEE0EA;">
    <tr>
        <td height="25" style="width:90px;text-align:right;padding-bottom:5px;" align="right">
			彩信声音：
		</td>
		<td>
		    <input type="file" id="file1" name="upload" style="width:200px;padding-bottom:5px;" runat="server" />
		    <input type="submit" value="上传" />
		    <ul>
		    <%= ViewState["ImgList"] %>
        </ul>
		</td>
    </tr>
</table>
</form>
<script type="text/javascript">function showupload(type,id,url,size){location.href=url;}</script>
</body>
</html>
