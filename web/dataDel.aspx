<%@ Page Language="C#" AutoEventWireup="true" Inherits="dataDel" %>
<html>
<head><title>数据清理</title></head>
<body>
<%if(checkright(6531)){%>
<form method="post" action="dataDel.aspx?action=detasks">状态报告数据清理：
开始年份<input type="text" name="styear" /> 开始月份<input type="text" name="stmonth" /> 结束年份<input type="text" name="etyear" /> 结束月份<input type="text" name="etmonth" />
<input type="submit" value="清理" />
</form>
<%}%>
<%if(checkright(6532)){%>
<form method="post" action="dataDel.aspx?action=decalls">用户回复数据清理：
开始年份<input type="text" name="styear1" /> 开始月份<input type="text" name="stmonth1" /> 结束年份<input type="text" name="etyear1" /> 结束月份<input type="text" name="etmonth1" />
<input type="submit" value="清理" />
</form>
<%}%>
<%if(checkright(6533)){%>
<form method="post" action="dataDel.aspx?action=defiles">用户发送号码清理：
开始年份<input type="text" name="styear1" /> 开始月份<input type="text" name="stmonth1" /> 结束年份<input type="text" name="etyear1" /> 结束月份<input type="text" name="etmonth1" />
<input type="submit" value="清理" />
</form>
<%}%>
</body>
</html>
