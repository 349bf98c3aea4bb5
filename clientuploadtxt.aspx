<%@ Page Language="c#" AutoEventWireup="true" Inherits="clientuploadtxt" Debug="true" CodeFile="clientuploadtxt.aspx.cs" %>
<html>
<head>
<link href="css/Admin_Style.css" rel="stylesheet" type="text/css">
</head>
<script language=javascript>
function sub()
{
    if(document.all.file1.value=="")
    {
        alert("请选择一个文件");
        document.all.file1.focus();
        return false;
    }
    return true;
}
</script>
<body onload="document.form1.file.focus();">
<!--#include file="Top.inc"-->


  <table width="98%" border="0" align="center" cellpadding="1" cellspacing="1" class="border">
    
    <tr>
      <td width="69%" height="23" bgcolor="#FFFFFF" > 
        <form runat="server" id="clientForm" name='clientForm' action='clientuploadtxt.aspx?action=upload' method=post enctype="multipart/form-data" onsubmit="return sub();">
          <%=getGroup()%>
          &nbsp;
          <input type="file" runat="server" id="file1" name="upload" style="width:280px">
          &nbsp;&nbsp; 
          <input name="Submit" type="submit" class="buttonface" value=" 上 传 " >
        </form>
        <br>
        <form name="form1" method="post">
          <textarea rows="9" cols="100" style="font-size: 9pt"> </textarea>
        </form>
        <div id="div_hover" style="z-index:100">
          <table border="0" cellspacing="0" cellpadding="0">
            <tr>
              <td style="background:#366092; height:20px;width:1px;"></td>
            </tr>
            <tr>
              <td>
                <table width="100%" height="100px" border="1" align="center" cellpadding="3" cellspacing="0" bordercolor="#366092" style="background:white; font-size:9pt; width:500px">
                  <tr bgcolor="#366092">
                    <td colspan="3"><strong> <font color="#FFFFFF">文件上传操作说明</font> </strong></td>
                  </tr>
                  <tr>
                    <td width='360'> <font color="#0033FF"> 为提高服务器性能，上传文件时请以文件名直接引用文件的方式发布。</font> <br> <font color="#FF0000">您务必先确认上传无误后再发布。（数万名用户正在正常浏览您的产品资讯）</font> <br> <br> 如文件中含有大量文本内容，建议先将文件内容清空, 不要上传那种记事本类型的文件。（如:word文件形式、带有大量文本内容的asp或html连接文件 ）<br> 上传文件如：conn.asp, 那么引用文本格式为：&lt;!--#include file="conn.asp"--&gt; 。<br> <font color="#FF0000">请勿上传Word文件格式的文件, 那样容易造成网站瘫痪。</font> </td>
                    <td width="63" height="20" align="center"> 文件类型<br> </td>
                    <td width="71" align="center"> 文件类型<br> </td>
                  </tr>
                  <tr>
                    <td height="20" colspan="3"> <font color="#FF0000">上传较大WSH文件, (WSH文件系统一默认上传文件大小在50K以内), <br> 如果您上传较大WSH文件出错, 请检查您的WSH文件系统版本. <a href="http://www.microsoft.com/downloads/release.asp?releaseid=42513" target="#FF0000">请点击这里下载</a></font> </td>
                  </tr>
                  <tr>
                    <td height="20" colspan="3"><font color="#FF0000"><strong>上传文件过大错误:</strong></font> IIS6以下版本默认限制为200k <a href="http://help.example/client_multiup.html" target="_blank">点击查看解决方法</a> </td>
                  </tr>
                  <tr>
                    <td height="20"> &nbsp; </td>
                    <td colspan="2">
                    </td>
                  </tr>
                </table>
              </td>
            </tr>
          </table>
        </div>
        <input name="clickhoverflag" type="hidden" id="clickhoverflag" value="1">
        <form name="form2" method="post">
          <div align="center">当前位置: 文件直接上传 - <a href='?'>刷新状态</a></div>
          <table width="100%" border="0" align="center" cellpadding="1" cellspacing="1">
            <tr bgcolor=#DDDDDD> 
              <td width="79" height="20" align="center"> 修改日期 </td>
              <td width="49" align="center"> 大小 </td>
              <td width="67" height="20" align="center">管理操作</td>
            </tr>
          </table>
        </form>
        <br>
      </td>
    </tr>
  </table>
<!--#include file="bottom.inc"-->
