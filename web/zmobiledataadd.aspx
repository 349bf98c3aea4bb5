<%@ Page Language="C#" AutoEventWireup="true" Inherits="_zmobiledataadd" %>
<%@ Register TagPrefix="host" Namespace="Host" Assembly="web" %>
<html>
<head><meta charset="utf-8" /><title>添加号码数据</title>
<script type="text/javascript">

function locationhref(u){location.href=u;}
</script>
</head>
<body>
<form method="post" action="zmobiledataadd.aspx?action=add" enctype="multipart/form-data">
名称：<input type="text" name="zmname" /><br/>
号码：<input type="text" name="phones" /><br/>
说明：<input type="text" name="zmdocs" /><br/>
号码数量：<input type="text" name="num" /><br/>
下载扣量：<input type="text" name="voucher" /><br/>
文件(zip/rar)：<host:RequestFileInput id="file1" runat="server" /><br/>
<input type="submit" value=" 添加 " /> <a href="zmobiledata.aspx">返回</a>
</form>
</body>
</html>
