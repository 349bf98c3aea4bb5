<%@ Page Language="C#" CodeFile="subdstask.aspx.cs" Inherits="subdstask" Debug="true" %>
<!--#include file="head2.inc"-->
<html  >
<head>
<title></title>
<link rel="stylesheet" type="text/css" href="css/custom-theme/jquery-ui-1.10.4.custom.css" />
    <script type="text/javascript" src="js/jquery-1.9.1.js"></script>
    <script type="text/javascript" src="js/jquery-ui-1.10.4.custom.js"></script>
<script type="text/javascript" src="js/jqmodalDialog.js"></script>
<link rel="stylesheet" type="text/css" href="css/style.css"  />
<script type="text/javascript" src="js/jqmodalDialog.js"></script>

</head>

<body requisdom="1">
	<div class="content-box-header">
		<h3>任务子任务 [<a href="subdftask.aspx?cylaniastr=<%=Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")%>">返回</a>]</h3>
		<div class="clear"></div>
	</div>
    <div class="content-box-content">
		<div class="searchgrid">
			<form method="post" action="subdstask.aspx" name="Form" id="Form">
            <input type="hidden" name="cylaniastr" value="<%=Request["cylaniastr"]%>" />
            <input type="hidden" name="parenttaskid" value="<%=Request["parenttaskid"]%>" />
			 <label>号码类型：</label><select name="interfaceType" id="interfaceType" style="line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;">
			<option value="">全部</option>
            <option value="0"<% if(interfaceType == "0") { %> selected <%}%>>自动</option>
			<option value="1"<% if(interfaceType == "1") { %> selected <%}%>>移动</option>
			<option value="2"<% if(interfaceType == "2") { %> selected <%}%>>联通</option>
			<option value="3"<% if(interfaceType == "3") { %> selected <%}%>>电信</option>
            <option value="4"<% if(interfaceType == "4") { %> selected <%}%>>黑名单</option>
			</select>
            <label>通道：</label>
            <%=getInterface(interfaceid)%>
            <label>号码地区：</label><input id="phoneArea" style="width:120px" name="phoneArea" value="<%=phoneArea%>" type="text" />
			<input type="submit" class="button" value="查询" />
			   
			   <% if(checkright(212)){ %>
			   <input type="button" class="button" onclick="opt('subdftask.aspx?action=finish&taskid=',2);" value="完成任务" />
			   <%} %>
			   <% if(checkright(214)){ %>
			   <input type="button" class="button" value="设置优先级" onclick="setAllpriority('设置优先级');" />
			   <%} %>
			   <% if(checkright(215)){ %>
			   <input type="button" class="button" value="设置通道" onclick="setAllinterface('设置通道');" />
			   <%} %>
			   <% if(checkright(213)){ %>
			   <input type="button" class="button" onclick="opt('subdftask.aspx?action=stop&taskid=',2);" value="终止任务" />
			   <%} %>
			</form>
		</div>
			<%=this.ViewState["interfaceList"]%>
			</select>
            <input type="hidden" name="parenttaskid" id="parenttaskid" value="<%=Request["parenttaskid"]%>" />
		<table class="searchtable">
			<thead>
				<tr>
					<th width="6%">选</th>
					<th width="10%">任务ID</th>
					<th width="10%">类型</th>
					<th width="10%">优先级</th>
                    <th width="15%">通道</th>
					<th width="15%">总数量</th>
                    <th width="10%">成功数</th>
					<th width="17%">错误数</th>
					<th width="17%">操作</th>
				</tr>
			</thead>
			<tbody>
			  <%=this.ViewState["taskList"]%>
				</tbody>
				
				<tfoot>
					<tr>
						<td colspan="8">
							<div class="pagination">
								<%=pageStr%>
							</div>
							<div class="clear"></div>
						</td>
					</tr>
				</tfoot>
   </table>
   </div>
</div>


<script language="javascript">
    function setpriority(title, taskid, parenttaskid) {
        JqueryDialog.Open(title, 'setpriority.aspx?<%="cylaniastr=" + Request["cylaniastr"]%>&file=subdstask.aspx&taskid=' + taskid + "&parenttaskid=" + parenttaskid, 300, 80);
    }
    function setinterface(title, taskid, interfaceID,parenttaskid) {
        JqueryDialog.Open(title, 'setinterface.aspx?<%="cylaniastr=" + Request["cylaniastr"]%>&file=subdstask.aspx&taskid=' + taskid + "&parenttaskid=" + parenttaskid + '&interfaceID=' + interfaceID, 300, 180, targetclose);
    }
    function opt(page,optnum,id) {
        var ridarr= new Array();
        var chkval = "";
        var thisform = document.getElementById('Form');
        if(typeof(id)!="undefined"&&thisform.taskid==null)
          chkval = "taskid="+(id);
        else{
            for(var i=0;i<thisform.taskid.length;i++)
            {
                if(thisform.taskid[i].checked)
                { 

                   chkval=chkval+"taskid="+(thisform.taskid[i].value)+"&";                   
                   
                }
            }
           
           
            var len=chkval.length;
            if(len>0 && chkval.substring(len-1)=='&')
              chkval = chkval.substring(0,len-1);
        }
        if(chkval=="")
            alert("请选择一项");
        else
        {
            if(optnum==2 && confirm("确定这样操作吗？"))
                window.location = page+chkval.substring(7);
            else if(optnum==3)
            {
               
                JqueryDialog.Confirm("重发任务", "确定重发任务："+chkval.substring(7)+"吗", function () {
                    window.location = page+chkval.substring(7);
                }, null)
                
            }	
            else{
                
                window.location=page+chkval.substring(7);
            }
        }

    }
    function setAllpriority(title) {
        var ridarr= new Array();
        var chkval = "";
        var thisform = document.getElementById('Form');
        if(thisform.taskid==null)
        {
            alert('没有任务，请刷新!');
            return;
        }
            
        if(typeof(thisform.taskid.length)=="undefined")
            chkval = "taskid="+(thisform.taskid.value);
        else{
            for(var i=0;i<thisform.taskid.length;i++)
            {
                if(thisform.taskid[i].checked)
                { 

                   chkval=chkval+"taskid="+(thisform.taskid[i].value)+"&";                   
                   ridarr.push(unescape(thisform.taskid[i].getAttribute("ridstr")));
                   
                }
            }
            var ridstr = ridarr.join(";");
            if(ridstr==""){                
                alert("请选择一项");return;}
           
            var len=chkval.length;
            if(len>0 && chkval.substring(len-1)=='&')
              chkval = chkval.substring(0,len-1);
        }
        if(chkval=="")
            alert("请选择一项");
        else
        {
            var id = chkval.substring(7);
            JqueryDialog.Open(title, 'setpriority.aspx?<%="cylaniastr=" + Request["cylaniastr"]%>&file=subdstask.aspx&taskid=' + id + "&parenttaskid=<%=Request["parenttaskid"]%>", 300, 120, targetclose);
        }
    }
    function setAllinterface(title) {
        var ridarr= new Array();
        var chkval = "";
        var thisform = document.getElementById('Form');
        if(thisform.taskid==null)
        {
            alert('没有任务，请刷新!');
            return;
        }
        if(typeof(thisform.taskid.length)=="undefined")
            chkval = "taskid="+(thisform.taskid.value);
        else{
            for(var i=0;i<thisform.taskid.length;i++)
            {
                if(thisform.taskid[i].checked)
                { 

                   chkval=chkval+"taskid="+(thisform.taskid[i].value)+"&";                   
                   ridarr.push(unescape(thisform.taskid[i].getAttribute("ridstr")));
                   
                }
            }
            var ridstr = ridarr.join(";");
            if(ridstr==""){                
                alert("请选择一项");return;}
           
            var len=chkval.length;
            if(len>0 && chkval.substring(len-1)=='&')
              chkval = chkval.substring(0,len-1);
        }
        if(chkval=="")
            alert("请选择一项");
        else
        {
            var id = chkval.substring(7);
            JqueryDialog.Open(title, 'setallinterface.aspx?<%="cylaniastr=" + Request["cylaniastr"]%>&file=subdstask.aspx&taskid=' + id + "&parenttaskid=<%=Request["parenttaskid"]%>", 300, 120, targetclose);
        }
    }
    function setallinterface(title) {
         var ridarr= new Array();
        var chkval = "";
        var thisform = document.getElementById('Form');
        if(thisform.taskid==null)
        {
            alert('没有任务，请刷新!');
            return;
        }
        if(typeof(thisform.taskid.length)=="undefined")
            chkval = "taskid="+(thisform.taskid.value);
        else{
            for(var i=0;i<thisform.taskid.length;i++)
            {
                if(thisform.taskid[i].checked)
                { 

                   chkval=chkval+"taskid="+(thisform.taskid[i].value)+"&";                   
                   ridarr.push(unescape(thisform.taskid[i].getAttribute("ridstr")));
                   
                }
            }
            var ridstr = ridarr.join(";");
            if(ridstr==""){                
                alert("请选择一项");return;}
           
            var len=chkval.length;
            if(len>0 && chkval.substring(len-1)=='&')
              chkval = chkval.substring(0,len-1);
        }
        JqueryDialog.Open(title, 'setallinterface.aspx?file=subdstask.aspx' + "&parenttaskid=<%=Request["parenttaskid"]%>" + "&" + '<%="cylaniastr=" + Request["cylaniastr"]%>&' + chkval, 300, 80, targetclose);
    }
</script>
</body>
</html>
