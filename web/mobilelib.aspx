<%@ Page Language="C#" AutoEventWireup="true" Inherits="mobilelib" %>
<html>
<head><meta charset="utf-8" /><title>号码库</title>
<script type="text/javascript">

function locationhref(u){location.href=u;}
</script>
</head>
<body>
<p><a href="mobilelib.aspx?action=cities">城市列表</a></p>
<form method="get" action="mobilelib.aspx">
城市：<input type="text" name="city" /> 区域：<input type="text" name="area" /> 园区：<input type="text" name="park" /> 地址：<input type="text" name="address" /><br/>
年龄：<input type="text" name="age1" />-<input type="text" name="age2" /> 消费：<input type="text" name="amount1" />-<input type="text" name="amount2" /><br/>
运营商：<input type="text" name="isp" /> 性别：<input type="text" name="sex" /> 号段：<input type="text" name="prefix" /><br/>
扩展：<input type="text" name="ext1" /><input type="text" name="ext2" /><input type="text" name="ext3" /><input type="text" name="ext4" /><input type="text" name="ext5" /><input type="text" name="ext6" /><input type="text" name="ext7" /><input type="text" name="ext8" /><input type="text" name="ext9" /><input type="text" name="ext10" /><br/>
起止：<input type="text" name="begin" />-<input type="text" name="end" /> 号码：<input type="text" name="mobiles" /><br/>
<button type="submit" name="action" value="count">统计数量</button> <button type="submit" name="action" value="numbers">生成号码</button> <button type="submit" name="action" value="areas">区域列表</button>
</form>
</body>
</html>
