/*
 * Renders a task review list page with a filter form, action buttons, a results table and a script
 * block. The constructor records the page's path and, on the first construction only, fills static
 * fields with the stored markup and the file dependencies; every instance later reads them.
 * FrameworkInitialize then points the page at that markup, installs the render method and turns on
 * input validation. Rendering chains slices of the stored markup with encoded filter values,
 * buttons gated by checkright, row and pager HTML built elsewhere, and query parameters encoded
 * for script strings. A small factory class only creates new page instances.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class parentdftaskneedcheck_aspx : global::_parentdftaskneedcheck, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set after the first instance fills the two static fields below, so later constructions
        /// skip that setup and reuse what is already stored.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Handle to the page's stored markup text, read once and passed to
        /// SetStringResourcePointer for every instance in FrameworkInitialize.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Wrapped form of the .aspx and code-behind paths, added as dependencies on each instance
        /// in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public parentdftaskneedcheck_aspx() {
            string[] dependencies;
            // Assigned on every construction, before the one-time branch, so each instance knows
            // its own virtual path.
            this.AppRelativeVirtualPath = "~/parentdftaskneedcheck.aspx";
            // One-time setup: the string resource and dependency list are shared statics, so only
            // the first construction builds them.
            if ((global::ASP.parentdftaskneedcheck_aspx.@__initialized == false)) {
                global::ASP.parentdftaskneedcheck_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/parentdftaskneedcheck.aspx";
                dependencies[1] = "~/parentdftaskneedcheck.aspx.cs";
                global::ASP.parentdftaskneedcheck_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.parentdftaskneedcheck_aspx.@__initialized = true;
            }
            // Runs on every construction, not just the first, so each request gets this timeout.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.parentdftaskneedcheck_aspx @__ctrl) {
            this.InitializeCulture();
            // No child controls are added; all output comes from the render delegate installed
            // here.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Builds the whole page by writing markup slices and dynamic values in a fixed order; each
        /// literal or slice continues HTML or script left open by the one before it, so moving any
        /// write breaks the markup.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Resource slices chain by offset: 0 plus 3439 gives 3439 for the next slice, 3439
            // plus 449 gives 3888, and so on up to 8050, so changing a length shifts every later
            // slice.
            this.WriteUTF8ResourceString(@__w, 0, 3439, false);
            
            // Only the option whose value equals issend gets the selected flag; a value other than
            // "0", "6", "7" or "8" marks none.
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

            @__w.Write(">分包完成，包含未分配通道</option>\r\n\t\t\t</select>\r\n            \r\n             " +
                    "<input type=\"hidden\" name=\"smstypes\" id=\"smstypes\" value=\"0\" />\r\n            <la" +
                    "bel>起始时间：</label><input id=\"starttime\" style=\"width:150px\" name=\"starttime\" val" +
                    "ue=\"");
            
            // Filter values go back into the form, encoded for an attribute context, so a search
            // keeps its inputs after submitting.
            @__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(starttime)));
            
            @__w.Write("\" type=\"text\" onfocus=\"WdatePicker({skin:\'whyGreen\',dateFmt:\'yyyy-MM-dd HH:mm:ss" +
                    "\'})\" class=\"Wdate\"/> \r\n            <label>结束时间：</label><input id=\"endtime\" " +
                    "style=\"width:150px\" name=\"endtime\" value=\"");
            
            @__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(endtime)));
            
            // The end time picker's minDate reads the starttime input, so the picker offers no end
            // earlier than the chosen start.
            @__w.Write("\" type=\"text\" onfocus=\"WdatePicker({minDate:\'#F{$dp.$D(\\\'starttime\\\')}\',skin:\'wh" +
                    "yGreen\',dateFmt:\'yyyy-MM-dd HH:mm:ss\'})\" class=\"Wdate\"/> \r\n\t\t\t<br />\r\n\t\t\t<label>任务" +
                    "ID：</label><input id=\"taskidcheck\" style=\"width:85px\" name=\"taskidcheck\" value=\"" +
                    "");
            
            @__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(taskidcheck)));
            
            @__w.Write("\" type=\"text\" />\r\n            <label>客户名称：</label><input id=\"company\" styl" +
                    "e=\"width:60px\" name=\"company\" value=\"");
            
            @__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(company)));
            
            @__w.Write("\" type=\"text\" />\r\n            <label>客户账号：</label><input id=\"account\" styl" +
                    "e=\"width:120px\" name=\"account\" value=\"");
            
            @__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(account)));
            
            @__w.Write("\" type=\"text\" />\r\n            <label>发送内容：</label><input id=\"scontent\" sty" +
                    "le=\"width:125px\" name=\"scontent\" value=\"");
            
            @__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(scontent)));
            
            @__w.Write("\" type=\"text\" />\r\n            <br />\r\n            <label>发送条数小于等于：</label>" +
                    "<input id=\"minNum\" style=\"width:60px\" name=\"minNum\" value=\"");
            
            @__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(minNum)));
            
            @__w.Write("\" type=\"text\" />\r\n            <label>发送条数大于等于：</label><input id=\"maxNum\"" +
                    " style=\"width:60px\" name=\"maxNum\" value=\"");
            
            @__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(maxNum)));
            
            @__w.Write("\" type=\"text\" />\r\n\t\t\t<input type=\"submit\" class=\"button\" value=\"查询\" />\r\n\r\n\t\t" +
                    "\t   <br />\r\n\t\t\t   \r\n\t\t\t   ");
            
            // Each button appears only when checkright returns true for its number; the finish,
            // stop and approve buttons call opt with an action query and an empty ids value.
            if (base.checkright(212)) {
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" onclick=\"opt(\'parentdftaskneedcheck" +
                    ".aspx?action=finish&ids=\',2);\" value=\"完成任务\" />\r\n\t\t\t   ");
            }
            
             if (base.checkright(214)) { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" value=\"设置优先级\" onclick=\"setpr" +
                    "iority(\'设置优先级\');\" />\r\n\t\t\t   ");
            }
            
             if (base.checkright(215)) { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" value=\"设置通道\" onclick=\"setinter" +
                    "face(\'设置通道\');\" />\r\n\t\t\t   ");
            }
            
             if (base.checkright(216)) { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" value=\"修改内容\" onclick=\"setupdat" +
                    "e(\'修改内容\');\" />\r\n\t\t\t   ");
            }
            
             if (base.checkright(217)) { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" value=\"重新分包\" onclick=\"setSort(" +
                    "\'parentdftaskneedcheck.aspx?action=sort&ids=\');\" />\r\n\t\t\t   ");
            }
            
             // Permission 213 also gates the stop-all button below, as 217 gates both re-split
             // buttons and 216 gates both the edit button and the operation column header.
             if (base.checkright(213)) { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" onclick=\"opt(\'parentdftaskneedcheck" +
                    ".aspx?action=stop&ids=\',2);\" value=\"终止任务\" />\r\n\t\t\t   ");
            }
            
             if (base.checkright(211)) { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" onclick=\"opt(\'parentdftaskneedcheck" +
                    ".aspx?action=send&ids=\',1);\" value=\"审核通过\" />\r\n\t\t\t   ");
            }
            
            @__w.Write("\r\n\t\t\t   \r\n\t\t\t   <br />\r\n               ");
            
             if (base.checkright(213)) { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" onclick=\"setStopAll(\'终止任务\');\" v" +
                    "alue=\"全部终止任务\" />\r\n\t\t\t   ");
            }
            
             if (base.checkright(217)) { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\"  onclick=\"setSortAll(\'parentdftask" +
                    "needcheck.aspx?action=sortAll\');\"  value=\"全部重新分包\">\r\n\t\t\t   ");
            }
            
             if (base.checkright(235)) { 
            @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\"  onclick=\"excel();\"  value=\" 导出" +
                    "全部 \">\r\n\r\n               <input type=\"button\" class=\"button\"  onclick=\"excelck(" +
                    ");\"  value=\" 导出选中 \">\r\n\t\t\t   ");
            }
            
            this.WriteUTF8ResourceString(@__w, 3439, 449, false);
            
                       // Optional whitelist column; the row HTML from ViewState must add or omit
                       // the matching cell to keep columns aligned.
                       if (base.checkright(6011001))
					   {
            @__w.Write("<th>白名单</th>");
					   }
				
            @__w.Write("<th>发送状态</th><th width=\"80px;\">提交时间</th><th width=\"80px;\">发送时间</th>");
            
                         // The operation header column shares permission 216 with the edit button,
                         // so both appear or disappear together.
                         if (base.checkright(216))
						 {
            @__w.Write("<th>操作</th>");
						 }
					
            @__w.Write("\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</thead>\r\n\t\t\t\t<tbody>\r\n\t\t\t\t\t");
            
                    // Prebuilt table rows are written as stored, without encoding; a null entry
                    // writes nothing.
                    @__w.Write(this.ViewState["taskList"]);
            
            @__w.Write("\r\n\t\t\t\t</tbody>\r\n\t\t\t\t\r\n\t\t\t\t<tfoot>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t<td colspan=\"1" +
                    "2\">\r\n\t\t\t\t\t\t\t<div class=\"pagination\">\r\n\t\t\t\t\t\t\t\t");
            
                            // Pager markup is also written without encoding.
                            @__w.Write(pageStr);
            
            this.WriteUTF8ResourceString(@__w, 3888, 837, false);
            
               // param lands inside a script string literal, so it is encoded for JavaScript
               // rather than HTML.
               @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(param));
            
            this.WriteUTF8ResourceString(@__w, 4725, 638, false);
            
      @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(param));
            
            this.WriteUTF8ResourceString(@__w, 5363, 977, false);
            
             // The replacements run in order, for example cylaniastr=xrw101lornenixyrw102 becomes
             // cylaniastr=x=1&y=2 and then x=1&y=2, before JavaScript encoding.
             @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(param.Replace("rw10","=").Replace("lornenix","&").Replace("cylaniastr=","")));
            
            this.WriteUTF8ResourceString(@__w, 6340, 683, false);
            
     @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(param));
            
            this.WriteUTF8ResourceString(@__w, 7023, 1027, false);
            
             @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(param.Replace("rw10","=").Replace("lornenix","&").Replace("cylaniastr=","")));
            
            // This literal closes the string and function opened by the previous write and starts
            // setStopAll, whose dialog URL takes the encoded param next.
            @__w.Write("\';\r\n    }\r\n    function setStopAll(title) {\r\n        JqueryDialog.Open(title, \'set" +
                    "stopall.aspx?");
            
                                 @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(param));
            
            this.WriteUTF8ResourceString(@__w, 8050, 318, false);
            
             @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(param.Replace("rw10","=").Replace("lornenix","&").Replace("cylaniastr=","")));
            
            // Closes the last function and the script block, ending the page output.
            @__w.Write("\';\r\n    }\r\n</script>\r\n\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must run before rendering, since every WriteUTF8ResourceString call reads from this
            // pointer.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Turns on request validation, so form, query string and cookie values are checked
            // when they are first read.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed value returned for this page type, no matter the instance.
            return 1783877905;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Adds nothing; request handling is left to the base page.
            base.ProcessRequest(context);
        }
    }
}

namespace __ASP {
    using System;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_parentdftaskneedcheck_aspx_cdcab7d2 类。
    ///This class provides methods to create object that do not inherit from the 
    ///required base class. It's not safe to store the object for later use.
    ///It is only guaranteed to have been constructed and available for the 
    ///lifetime of the HttpContext.
    ///</summary>
    internal class FastObjectFactory_app_web_parentdftaskneedcheck_aspx_cdcab7d2 {
        
        /// <summary>
        /// Private, so the class is never instantiated; only its static method is used.
        /// </summary>
        private FastObjectFactory_app_web_parentdftaskneedcheck_aspx_cdcab7d2() {
        }
        
        /// <summary>
        ///Create_ASP_parentdftaskneedcheck_aspx 方法。
        ///Used for object creation in precompiled applications.
        ///</summary>
        private static object Create_ASP_parentdftaskneedcheck_aspx() {
            // Returns a new page on each call, with no caching between requests.
            return new global::ASP.parentdftaskneedcheck_aspx();
        }
    }
}
#pragma warning restore 1591
