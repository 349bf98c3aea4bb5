<%@ Page Language="C#" AutoEventWireup="true" CodeFile="scteacherinfosupload.aspx.cs" Inherits="scteacherinfosupload" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title></title>
</head>
<body>
    <form id="clientForm" name="clientForm" method="post" action="scteacherinfosupload.aspx?action=upload" onsubmit="return sub();" enctype="multipart/form-data" runat="server">
        <input id="file1" name="upload" type="file" style="width:280px" runat="server" />
    </form>
</body>
</html>
