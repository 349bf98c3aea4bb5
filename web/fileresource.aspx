<%@ Page Title="网站资源文件" Language="C#" AutoEventWireup="true" Inherits="_fileresource" %>

<!DOCTYPE html>

<table>
    <tr>
         <td>文件副本名称</td>
        <td>操作</td>
    </tr>
    <%=this.ViewState["fileresourceList"]%>
</tbody>
<tfoot>
    <tr>
        <td colspan="2">
            <div class="pagination">
                <%=pageStr%>
            </div>
        </td>
    </tr>
</tfoot>
</table>
</div>
</form>
<div style="overflow: hidden; clear: both;">
    <ul class="dc6 " style="padding: 20px 0; text-align: center;">
        <li>Copyright 2013 </li>
