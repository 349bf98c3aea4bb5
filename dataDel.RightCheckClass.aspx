<%@ Page language="c#" CodeFile="dataDel.RightCheckClass.aspx.cs" Inherits="dataDel" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>数据清理</title>
</head>
<body>
<table width="100%" border="0" cellspacing="1" cellpadding="0">
				<%if(checkright(6531)){%>
				<tr>
			<form name="form1"  action="dataDel.aspx?menu_id=&a=1&te=1" method="post">
			    <td height="30" class=td2>
			   	    报警数据清理：
			            开始年份：
			            <select name="styear" id="styear" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;vertical-align:middle;">
			            <option value="2011" <%if (styear == "2011"){Response.Write("selected");} %>>2011</option>
			            <option value="2012" <%if (styear == "2012"){Response.Write("selected");} %>>2012</option>
			            <option value="2013" <%if (styear == "2013"){Response.Write("selected");} %>>2013</option>
			            <option value="2014" <%if (styear == "2014"){Response.Write("selected");} %>>2014</option>
			            <option value="2015" <%if (styear == "2015"){Response.Write("selected");} %>>2015</option>
			            <option value="2016" <%if (styear == "2016"){Response.Write("selected");} %>>2016</option>
			            <option value="2017" <%if (styear == "2017"){Response.Write("selected");} %>>2017</option>
			            <option value="2018" <%if (styear == "2018"){Response.Write("selected");} %>>2018</option>
			            </select>
			            开始月份：
			            <select name="stmonth" id="stmonth" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;vertical-align:middle;">
			            <option value="01" <%if (stmonth == "01"){Response.Write("selected");} %>>01</option>
			            <option value="02" <%if (stmonth == "02"){Response.Write("selected");} %>>02</option>
			            <option value="03" <%if (stmonth == "03"){Response.Write("selected");} %>>03</option>
			            <option value="04" <%if (stmonth == "04"){Response.Write("selected");} %>>04</option>
			            <option value="05" <%if (stmonth == "05"){Response.Write("selected");} %>>05</option>
			            <option value="06" <%if (stmonth == "06"){Response.Write("selected");} %>>06</option>
			            <option value="07" <%if (stmonth == "07"){Response.Write("selected");} %>>07</option>
			            <option value="08" <%if (stmonth == "08"){Response.Write("selected");} %>>08</option>
			            <option value="09" <%if (stmonth == "09"){Response.Write("selected");} %>>09</option>
			            <option value="10" <%if (stmonth == "10"){Response.Write("selected");} %>>10</option>
			            <option value="11" <%if (stmonth == "11"){Response.Write("selected");} %>>11</option>
			            <option value="12" <%if (stmonth == "12"){Response.Write("selected");} %>>12</option>
			            </select>
			            结束年份：
			            <select name="etyear" id="etyear" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;vertical-align:middle;">
			            <option value="2011" <%if (etyear == "2011"){Response.Write("selected");} %>>2011</option>
			            <option value="2012" <%if (etyear == "2012"){Response.Write("selected");} %>>2012</option>
			            <option value="2013" <%if (etyear == "2013"){Response.Write("selected");} %>>2013</option>
			            <option value="2014" <%if (etyear == "2014"){Response.Write("selected");} %>>2014</option>
			            <option value="2015" <%if (etyear == "2015"){Response.Write("selected");} %>>2015</option>
			            <option value="2016" <%if (etyear == "2016"){Response.Write("selected");} %>>2016</option>
			            <option value="2017" <%if (etyear == "2017"){Response.Write("selected");} %>>2017</option>
			            <option value="2018" <%if (etyear == "2018"){Response.Write("selected");} %>>2018</option>
			            </select>
			            结束月份：
			            <select name="etmonth" id="etmonth" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;vertical-align:middle;">
			            <option value="01" <%if (etmonth == "01"){Response.Write("selected");} %>>01</option>
			            <option value="02" <%if (etmonth == "02"){Response.Write("selected");} %>>02</option>
			            <option value="03" <%if (etmonth == "03"){Response.Write("selected");} %>>03</option>
			            <option value="04" <%if (etmonth == "04"){Response.Write("selected");} %>>04</option>
			            <option value="05" <%if (etmonth == "05"){Response.Write("selected");} %>>05</option>
			            <option value="06" <%if (etmonth == "06"){Response.Write("selected");} %>>06</option>
			            <option value="07" <%if (etmonth == "07"){Response.Write("selected");} %>>07</option>
			            <option value="08" <%if (etmonth == "08"){Response.Write("selected");} %>>08</option>
			            <option value="09" <%if (etmonth == "09"){Response.Write("selected");} %>>09</option>
			            <option value="10" <%if (etmonth == "10"){Response.Write("selected");} %>>10</option>
			            <option value="11" <%if (etmonth == "11"){Response.Write("selected");} %>>11</option>
			            <option value="12" <%if (etmonth == "12"){Response.Write("selected");} %>>12</option>
			            </select>
			   	        <input type="submit" class="button" value="清理" />
			   	    </td>
			   	    </form>
				</tr>
				
				<%}%>
				<%if(checkright(6532)){%>
				<tr>
			   	    <form name="form1"  action="dataDel.aspx?menu_id=&a=2&te=1" method="post">
			    <td height="30" class=td2>
			            业绩分析数据清理：
			            开始年份：
			            <select name="styear1" id="styear1" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;vertical-align:middle;">
			            <option value="2011" <%if (styear == "2011"){Response.Write("selected");} %>>2011</option>
			            <option value="2012" <%if (styear == "2012"){Response.Write("selected");} %>>2012</option>
			            <option value="2013" <%if (styear == "2013"){Response.Write("selected");} %>>2013</option>
			            <option value="2014" <%if (styear == "2014"){Response.Write("selected");} %>>2014</option>
			            <option value="2015" <%if (styear == "2015"){Response.Write("selected");} %>>2015</option>
			            <option value="2016" <%if (styear == "2016"){Response.Write("selected");} %>>2016</option>
			            <option value="2017" <%if (styear == "2017"){Response.Write("selected");} %>>2017</option>
			            <option value="2018" <%if (styear == "2018"){Response.Write("selected");} %>>2018</option>
			            </select>
			            开始月份：
			            <select name="stmonth1" id="stmonth1" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;vertical-align:middle;">
			            <option value="01" <%if (stmonth == "01"){Response.Write("selected");} %>>01</option>
			            <option value="02" <%if (stmonth == "02"){Response.Write("selected");} %>>02</option>
			            <option value="03" <%if (stmonth == "03"){Response.Write("selected");} %>>03</option>
			            <option value="04" <%if (stmonth == "04"){Response.Write("selected");} %>>04</option>
			            <option value="05" <%if (stmonth == "05"){Response.Write("selected");} %>>05</option>
			            <option value="06" <%if (stmonth == "06"){Response.Write("selected");} %>>06</option>
			            <option value="07" <%if (stmonth == "07"){Response.Write("selected");} %>>07</option>
			            <option value="08" <%if (stmonth == "08"){Response.Write("selected");} %>>08</option>
			            <option value="09" <%if (stmonth == "09"){Response.Write("selected");} %>>09</option>
			            <option value="10" <%if (stmonth == "10"){Response.Write("selected");} %>>10</option>
			            <option value="11" <%if (stmonth == "11"){Response.Write("selected");} %>>11</option>
			            <option value="12" <%if (stmonth == "12"){Response.Write("selected");} %>>12</option>
			            </select>
			            结束年份：
			            <select name="etyear1" id="etyear1" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;vertical-align:middle;">
			            <option value="2011" <%if (etyear == "2011"){Response.Write("selected");} %>>2011</option>
			            <option value="2012" <%if (etyear == "2012"){Response.Write("selected");} %>>2012</option>
			            <option value="2013" <%if (etyear == "2013"){Response.Write("selected");} %>>2013</option>
			            <option value="2014" <%if (etyear == "2014"){Response.Write("selected");} %>>2014</option>
			            <option value="2015" <%if (etyear == "2015"){Response.Write("selected");} %>>2015</option>
			            <option value="2016" <%if (etyear == "2016"){Response.Write("selected");} %>>2016</option>
			            <option value="2017" <%if (etyear == "2017"){Response.Write("selected");} %>>2017</option>
			            <option value="2018" <%if (etyear == "2018"){Response.Write("selected");} %>>2018</option>
			            </select>
			            结束月份：
			            <select name="etmonth1" id="etmonth1" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;vertical-align:middle;">
			            <option value="01" <%if (etmonth == "01"){Response.Write("selected");} %>>01</option>
			            <option value="02" <%if (etmonth == "02"){Response.Write("selected");} %>>02</option>
			            <option value="03" <%if (etmonth == "03"){Response.Write("selected");} %>>03</option>
			            <option value="04" <%if (etmonth == "04"){Response.Write("selected");} %>>04</option>
			            <option value="05" <%if (etmonth == "05"){Response.Write("selected");} %>>05</option>
			            <option value="06" <%if (etmonth == "06"){Response.Write("selected");} %>>06</option>
			            <option value="07" <%if (etmonth == "07"){Response.Write("selected");} %>>07</option>
			            <option value="08" <%if (etmonth == "08"){Response.Write("selected");} %>>08</option>
			            <option value="09" <%if (etmonth == "09"){Response.Write("selected");} %>>09</option>
			            <option value="10" <%if (etmonth == "10"){Response.Write("selected");} %>>10</option>
			            <option value="11" <%if (etmonth == "11"){Response.Write("selected");} %>>11</option>
			            <option value="12" <%if (etmonth == "12"){Response.Write("selected");} %>>12</option>
			            </select>
			   	        <input type="submit" class="button" value="清理" />
			   	    </td>
			   	    </form>
				</tr>
				<%}%>
				<%if(checkright(6533)){%>
				<tr>
			   	    <form name="form1"  action="dataDel.aspx?menu_id=&a=3&te=1" method="post">
			    <td height="30" class=td2>
			            存储过程统计数据清理：
			            开始年份：
			            <select name="styear3" id="styear3" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;vertical-align:middle;">
			            <option value="2011" <%if (styear == "2011"){Response.Write("selected");} %>>2011</option>
			            <option value="2012" <%if (styear == "2012"){Response.Write("selected");} %>>2012</option>
			            <option value="2013" <%if (styear == "2013"){Response.Write("selected");} %>>2013</option>
			            <option value="2014" <%if (styear == "2014"){Response.Write("selected");} %>>2014</option>
			            <option value="2015" <%if (styear == "2015"){Response.Write("selected");} %>>2015</option>
			            <option value="2016" <%if (styear == "2016"){Response.Write("selected");} %>>2016</option>
			            <option value="2017" <%if (styear == "2017"){Response.Write("selected");} %>>2017</option>
			            <option value="2018" <%if (styear == "2018"){Response.Write("selected");} %>>2018</option>
			            </select>
			            开始月份：
			            <select name="stmonth3" id="stmonth3" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;vertical-align:middle;">
			            <option value="01" <%if (stmonth == "01"){Response.Write("selected");} %>>01</option>
			            <option value="02" <%if (stmonth == "02"){Response.Write("selected");} %>>02</option>
			            <option value="03" <%if (stmonth == "03"){Response.Write("selected");} %>>03</option>
			            <option value="04" <%if (stmonth == "04"){Response.Write("selected");} %>>04</option>
			            <option value="05" <%if (stmonth == "05"){Response.Write("selected");} %>>05</option>
			            <option value="06" <%if (stmonth == "06"){Response.Write("selected");} %>>06</option>
			            <option value="07" <%if (stmonth == "07"){Response.Write("selected");} %>>07</option>
			            <option value="08" <%if (stmonth == "08"){Response.Write("selected");} %>>08</option>
			            <option value="09" <%if (stmonth == "09"){Response.Write("selected");} %>>09</option>
			            <option value="10" <%if (stmonth == "10"){Response.Write("selected");} %>>10</option>
			            <option value="11" <%if (stmonth == "11"){Response.Write("selected");} %>>11</option>
			            <option value="12" <%if (stmonth == "12"){Response.Write("selected");} %>>12</option>
			            </select>
			            结束年份：
			            <select name="etyear3" id="etyear3" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;vertical-align:middle;">
			            <option value="2011" <%if (etyear == "2011"){Response.Write("selected");} %>>2011</option>
			            <option value="2012" <%if (etyear == "2012"){Response.Write("selected");} %>>2012</option>
			            <option value="2013" <%if (etyear == "2013"){Response.Write("selected");} %>>2013</option>
			            <option value="2014" <%if (etyear == "2014"){Response.Write("selected");} %>>2014</option>
			            <option value="2015" <%if (etyear == "2015"){Response.Write("selected");} %>>2015</option>
			            <option value="2016" <%if (etyear == "2016"){Response.Write("selected");} %>>2016</option>
			            <option value="2017" <%if (etyear == "2017"){Response.Write("selected");} %>>2017</option>
			            <option value="2018" <%if (etyear == "2018"){Response.Write("selected");} %>>2018</option>
			            </select>
			            结束月份：
			            <select name="etmonth3" id="etmonth3" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;vertical-align:middle;">
			            <option value="01" <%if (etmonth == "01"){Response.Write("selected");} %>>01</option>
			            <option value="02" <%if (etmonth == "02"){Response.Write("selected");} %>>02</option>
			            <option value="03" <%if (etmonth == "03"){Response.Write("selected");} %>>03</option>
			            <option value="04" <%if (etmonth == "04"){Response.Write("selected");} %>>04</option>
			            <option value="05" <%if (etmonth == "05"){Response.Write("selected");} %>>05</option>
			            <option value="06" <%if (etmonth == "06"){Response.Write("selected");} %>>06</option>
			            <option value="07" <%if (etmonth == "07"){Response.Write("selected");} %>>07</option>
			            <option value="08" <%if (etmonth == "08"){Response.Write("selected");} %>>08</option>
			            <option value="09" <%if (etmonth == "09"){Response.Write("selected");} %>>09</option>
			            <option value="10" <%if (etmonth == "10"){Response.Write("selected");} %>>10</option>
			            <option value="11" <%if (etmonth == "11"){Response.Write("selected");} %>>11</option>
			            <option value="12" <%if (etmonth == "12"){Response.Write("selected");} %>>12</option>
			            </select>
			   	        <input type="submit" class="button" value="清理" />
			   	    </td>
			   	    </form>
				</tr>
				<%}%>
</table>
</body>
</html>
