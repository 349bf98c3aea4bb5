<%@ Page Language="C#" AutoEventWireup="true" CodeFile="clientupload.aspx.cs" Inherits="clientupload" %>
<!DOCTYPE html>
<html>
<head>
    <title></title>
</head>
<body>
    <form id="clientForm" name="clientForm" method="post" action="" enctype="multipart/form-data" runat="server">
        <%= getGroup() %>
        <input id="file1" name="upload" type="file" style="width:280px" runat="server" />
    </form>
</body>
</html>
