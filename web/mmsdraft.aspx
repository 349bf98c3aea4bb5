<%@ Page Language="C#" AutoEventWireup="true" Inherits="_mmsdraft" %>
    <title>草稿箱</title>
    <script language="javascript" type="text/javascript" src="jscript/common.js"></script>
     <script language="javascript" type="text/javascript" src="jscript/jquery-1.4.2.js"></script>
	<!-- 内容 -->


	<!-- 草稿箱 -->
	<div class="draft-list">
		<ul class="title">
			<li class="draft-list-menu"><span>彩信主题</span></li>
			<li class="draft-list-compatible">彩信大小</span></li>
            <li class="draft-list-date"><span>创建时间</span></li>
            <li class="draft-list-handle"><span>操作</span></li>
		</ul>
		<ul class="content">
			<%=ViewState["smsList"]%>
				</tbody>
				<tfoot>
					<tr>
						<td colspan="2">
							<div class="pagination">
								<%=pageStr%></div>
					</td>
				</tr>
			</tfoot>
		</table>
	</div>
    <script>
    $(function(){

    function iframeresize(){
    try
    {
        document.getElementById('content-main-box').height = document.getElementById('myFrame').Document.body.offsetHeight; //调整父窗体高度

    }
    catch (ex)
    {
    }
    }

    //调节页面显示的iframe高度
    iframeresize(); 
    
    window.setInterval(iframeresize,100)
    


    })
    </script>
