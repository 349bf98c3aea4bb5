/*
 * Renders the task list page for "~/parentshtask.aspx" as one HTML response. The response holds a
 * filter form with a status select and text inputs, action buttons gated by permissions, the task
 * table and a closing script block. Fixed markup is copied in consecutive slices from a UTF-8
 * string resource. The values between the slices come from members of _parentshtask such as
 * issend, starttime, pageStr and param. The first constructor call caches the resource and file
 * dependencies in static fields. FrameworkInitialize then points the page at that resource and
 * attaches the render delegate, which writes the page from top to bottom.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class parentshtask_aspx : global::_parentshtask, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set once the first instance has filled the two cached statics below, so later instances
        /// skip reading the resource and dependency list again.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;

		private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public parentshtask_aspx() {
            this.AppRelativeVirtualPath = "~/parentshtask.aspx";
            if ((global::ASP.parentshtask_aspx.@__initialized == false)) {
                global::ASP.parentshtask_aspx.@__stringResource = this.ReadStringResource();
                global::ASP.parentshtask_aspx.@__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                            "~/parentshtask.aspx",
                            "~/parentshtask.aspx.cs"});
                global::ASP.parentshtask_aspx.@__initialized = true;
            }
            // This runs on every construction, not only the first, so each request gets this
            // script timeout.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.parentshtask_aspx @__ctrl) {
            // Culture is initialized before the render delegate is attached, so culture settings
            // are in place before any output is written.
            this.InitializeCulture();
            // Rendering goes through the single method below instead of child controls; no child
            // controls are added here.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

// Writes resource bytes 0 to 3431, up to the option tested against issend == "0". Each later slice
// starts where the previous one ended, e.g. 0 + 3432 = 3432.
WriteUTF8ResourceString(@__w,0,3432,false);

           // An option is marked selected only when issend equals its value exactly as a string.
           // Any other value, including null, leaves none of these four options marked.
           if (issend == "0")
            { 
            @__w.Write(" selected ");
            }
            @__w.Write(">正在分包</option>\r\n\t\t\t<option value=\"6\"");

           if (issend == "6")
            { 
            @__w.Write(" selected ");
            }
            @__w.Write(">分包完成，待发送</option>\r\n\t\t\t<option value=\"7\"");

           if (issend == "7")
            { 
            @__w.Write(" selected ");
            } 
            @__w.Write(">分包异常，待处理</option>\r\n            <option value=\"8\"");

           if (issend == "8")
            { 
            @__w.Write(" selected ");
            } 
            @__w.Write(">分包完成，包含未分配通道</option>\r\n\t\t\t</select>\r\n            \r\n            \r\n             <input type=\"hidden\" name=\"smstypes\" id=\"smstypes\" value=\"0\" />\r\n            <label>起始时间：</label><input id=\"starttime\" style=\"width:150px\" name=\"starttime\" value=\"");

 // Filter values are HTML-encoded before going into the value attributes, so quotes or angle
 // brackets in them cannot end the attribute early.
 @__w.Write(System.Web.HttpUtility.HtmlEncode(starttime));

            @__w.Write("\" type=\"text\" onfocus=\"WdatePicker({skin:'whyGreen',dateFmt:'yyyy-MM-dd HH:mm:ss'})\" class=\"Wdate\"/> \r\n            <label>结束时间：</label><input id=\"endtime\" style=\"width:150px\" name=\"endtime\" value=\"");

 @__w.Write(System.Web.HttpUtility.HtmlEncode(endtime));

            // The end-time picker takes its minDate from the starttime field, so it offers no end
            // time earlier than the chosen start.
            @__w.Write("\" type=\"text\" onfocus=\"WdatePicker({minDate:\'#F{$dp.$D(\\\'starttime\\\')}\',skin:\'whyGreen\',dateFmt:\'yyyy-MM-dd HH:mm:ss\'})\" class=\"Wdate\"/> \r\n\t\t\t<br />\r\n\t\t\t<label>任务ID：</label><input id=\"taskidcheck\" style=\"width:85px\" name=\"taskidcheck\" value=\"");

   @__w.Write(System.Web.HttpUtility.HtmlEncode(taskidcheck));

            @__w.Write("\" type=\"text\" />\r\n            <label>客户名称：</label><input id=\"company\" style=\"width:60px\" name=\"company\" value=\"");

      @__w.Write(System.Web.HttpUtility.HtmlEncode(company));

            @__w.Write("\" type=\"text\" />\r\n            <label>客户账号：</label><input id=\"account\" style=\"width:120px\" name=\"account\" value=\"");

      @__w.Write(System.Web.HttpUtility.HtmlEncode(account));

            @__w.Write("\" type=\"text\" />\r\n            <label>发送内容：</label><input id=\"scontent\" style=\"width:125px\" name=\"scontent\" value=\"");

      @__w.Write(System.Web.HttpUtility.HtmlEncode(scontent));

            @__w.Write("\" type=\"text\" />\r\n            <br />\r\n            <label>发送条数小于等于：</label><input id=\"minNum\" style=\"width:60px\" name=\"minNum\" value=\"");

@__w.Write(System.Web.HttpUtility.HtmlEncode(minNum));

            @__w.Write("\" type=\"text\" />\r\n            <label>发送条数大于等于：</label><input id=\"maxNum\" style=\"width:60px\" name=\"maxNum\" value=\"");

@__w.Write(System.Web.HttpUtility.HtmlEncode(maxNum));

            @__w.Write("\" type=\"text\" />\r\n\t\t\t<input type=\"submit\" class=\"button\" value=\"查询\" />\r\n\r\n\t\t\t   <br />\r\n\t\t\t   \r\n\t\t\t   ");

           // Each button is written only when checkright returns true for its numeric code. Some
           // codes gate more than one button: 213 also gates stop-all, 217 also gates resort-all,
           // and 211 gates the two review buttons here and approve-all further down.
           if (checkright(212))
            { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" onclick=\"opt(\'parentshtask.aspx?action=finish&ids=\',2);\" value=\"完成任务\" />\r\n\t\t\t   ");
            } 

           if (checkright(214))
            { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" value=\"设置优先级\" onclick=\"setpriority(\'设置优先级\');\" />\r\n\t\t\t   ");
            } 

           if (checkright(215))
            { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" value=\"设置通道\" onclick=\"setinterface(\'设置通道\');\" />\r\n\t\t\t   ");
            } 

           if (checkright(216))
            { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" value=\"修改内容\" onclick=\"setupdate(\'修改内容\');\" />\r\n\t\t\t   ");
            } 

           if (checkright(217))
            { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" value=\"重新分包\" onclick=\"setSort(\'parentshtask.aspx?action=sort&ids=\');\" />\r\n\t\t\t   ");
            } 

           if (checkright(213))
            { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" onclick=\"opt(\'parentshtask.aspx?action=stop&ids=\',2);\" value=\"终止任务\" />\r\n\t\t\t   ");
            } 

           if (checkright(211))
            { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" onclick=\"opt(\'parentshtask.aspx?action=nosend&ids=\',1);\" value=\"设置为待鉴定\" />\r\n               <input type=\"button\" class=\"button\" onclick=\"opt(\'parentshtask.aspx?action=send&ids=\',1);\" value=\"审核通过\" />\r\n\t\t\t   ");
            }
            @__w.Write("\r\n\t\t\t   \r\n\t\t\t   <br />\r\n               ");

           if (checkright(213))
            { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" onclick=\"setStopAll(\'终止任务\');\" value=\"全部终止任务\" />\r\n\t\t\t   ");
            } 

           if (checkright(217))
            { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\"  onclick=\"setSortAll(\'parentshtask.aspx?action=sortAll\');\"  value=\"全部重新分包\">\r\n\t\t\t   ");
            } 

           if (checkright(235))
            { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\"  onclick=\"excel();\"  value=\" 导出全部 \">\r\n\r\n               <input type=\"button\" class=\"button\"  onclick=\"excelck();\"  value=\" 导出选中 \">\r\n\t\t\t   ");
            } 

           if (checkright(211))
            { 
            @__w.Write("\r\n               <input type=\"button\" class=\"button\" onclick=\"opt(\'parentshtask.aspx?action=sendalls&ids=\',1);\" value=\"全部审核通过\" />\r\n\t\t\t   ");
            } 

// Second slice, 3432 + 449 ending at 3880: the markup between the button rows and the conditional
// table headers.
WriteUTF8ResourceString(@__w,3432,449,false);

           // Header cells also depend on checkright, so the number of columns varies with the
           // user's rights while the footer cell keeps colspan 12.
           if (checkright(6011001))
            { 
            @__w.Write("<th>白名单</th>");
                          }
            @__w.Write("<th>发送状态</th><th width=\"80px;\">提交时间</th><th width=\"80px;\">发送时间</th>");

                                                  if (checkright(216)) { 
            @__w.Write("<th>操作</th>");
                                                                             }
            @__w.Write("\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</thead>\r\n\t\t\t\t<tbody>\r\n\t\t\t\t\t");

               // Table rows are written from the "taskList" ViewState entry as stored, so that
               // entry must already hold finished row markup.
               @__w.Write(this.ViewState["taskList"]);

            @__w.Write("\r\n\t\t\t\t</tbody>\r\n\t\t\t\t\r\n\t\t\t\t<tfoot>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t<td colspan=\"12\">\r\n\t\t\t\t\t\t\t<div class=\"pagination\">\r\n\t\t\t\t\t\t\t\t");

                           // pageStr is written as stored and supplies the pagination markup.
                           @__w.Write(pageStr);

// The remaining slices alternate with param: 3881 + 837 = 4718, 4718 + 638 = 5356, 5356 + 977 =
// 6333, 6333 + 683 = 7016, 7016 + 1027 = 8043, and the last slice of 318 ends at 8360.
WriteUTF8ResourceString(@__w,3881,837,false);

@__w.Write(param);

WriteUTF8ResourceString(@__w,4718,638,false);

@__w.Write(param);

WriteUTF8ResourceString(@__w,5356,977,false);

// The replacements run in order: "rw10" becomes "=", "lornenix" becomes "&", then "cylaniastr=" is
// removed. For example, "cylaniastr=arw101lornenixb" turns into "a=1&b". Order matters:
// "cylaniastrrw10" first turns into "cylaniastr=" and is then removed.
@__w.Write(param.Replace("rw10", "=").Replace("lornenix", "&").Replace("cylaniastr=", ""));

WriteUTF8ResourceString(@__w,6333,683,false);

@__w.Write(param );

WriteUTF8ResourceString(@__w,7016,1027,false);

// Inside the script block the decoded param is JavaScript-string-encoded, so quotes and
// backslashes stay inside the surrounding single-quoted literal.
@__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(param.Replace("rw10","=").Replace("lornenix","&").Replace("cylaniastr=","")));

            // setStopAll opens a JqueryDialog on setstopall.aspx, with the encoded param appended
            // as its query string.
            @__w.Write("';\r\n    }\r\n    function setStopAll(title) {\r\n        JqueryDialog.Open(title, 'setstopall.aspx?");

@__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(param));

WriteUTF8ResourceString(@__w,8043,318,false);

@__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(param.Replace("rw10", "=").Replace("lornenix", "&").Replace("cylaniastr=", "")));

            @__w.Write("';\r\n    }\r\n</script>\r\n\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points output at the resource cached by the constructor, which has always run by
            // then because ASP.NET calls FrameworkInitialize from ProcessRequest on a constructed
            // instance.
            this.SetStringResourcePointer(global::ASP.parentshtask_aspx.@__stringResource, 0);
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.parentshtask_aspx.@__fileDependencies);
            // Turns on request validation, so form, query string and cookie values are checked
            // when they are first read.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // The same fixed value is returned for every instance of this page type.
            return -194321632;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // The Page pipeline runs FrameworkInitialize and later the attached render delegate.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
