<%@ Page Language="C#" AutoEventWireup="true" Inherits="_zmobiledatauser" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title></title>
</head>
<body>
    <form id="form1" method="post">
            <tbody>
                <%=this.ViewState["userList"]%>
			</tbody>
            <tr>
				<td height="25" colspan="4"><div align="center">
                    <input type="hidden" name="action" value="add" />
                    <input type="hidden" name="zid" value="<%=zid%>" />
					<input name="addBtn" type="submit" id="addBtn" value="添 加">
			    </div></td>
