/*
 * Renders a task search and management page for the ASP.NET page base `parentdstask`. The
 * constructor runs a one-time static setup that loads the page's string resource and
 * file-dependency list, and every instance sets its script timeout. FrameworkInitialize then
 * points the page at that resource and installs `__Render__control1` as the render routine. At
 * render time, fixed HTML chunks from the resource alternate with live values from the base page:
 * filter field values, permission checks through `checkright`, the task rows held in ViewState,
 * the paging string and the `param` query text.
 * `__ASP.FastObjectFactory_app_web_parentdstask_aspx_cdcab7d2` offers a static method that creates
 * new page instances.
 */
namespace ASP {
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class parentdstask_aspx : global::parentdstask, System.Web.IHttpHandler {

        /// <summary>
        /// Set once by the first constructor call and shared by every later instance, so the
        /// resource and dependency setup below runs only when this is still false.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the page's string block; `__Render__control1` reads it through
        /// WriteUTF8ResourceString offsets after FrameworkInitialize registers it.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Wrapped form of the two dependency paths, built once in the constructor and attached to
        /// each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Initialize a new instance of type ASP.parentdstask_aspx.
        /// </summary>
        /// <remarks>
        /// This constructor initializes all fields to their default values and also
        /// sets the AppRelativeVirtualPath property, using the ASPX file's virtual
        /// path to the ASP.NET executing context.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public parentdstask_aspx() {
            this.AppRelativeVirtualPath = "~/parentdstask.aspx";
            if ((global::ASP.parentdstask_aspx.@__initialized == false)) {
                // FrameworkInitialize passes this value to SetStringResourcePointer, so it must be
                // filled before any instance is initialized.
                global::ASP.parentdstask_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies = new string[2];
                dependencies[0] = "~/parentdstask.aspx";
                dependencies[1] = "~/parentdstask.aspx.cs";
                global::ASP.parentdstask_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.parentdstask_aspx.@__initialized = true;
            }
            // Runs on every construction, outside the one-time block; ASP.NET reads ScriptTimeout
            // in seconds.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Name: __BuildControlTree - Auto generated page or control parser method
        /// </summary>
        /// <remarks>
        /// This method defines the root object "Controls", as well as the root object's main rendering method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.parentdstask_aspx __ctrl) {
            this.InitializeCulture();
            // From here on, the page is drawn by `__Render__control1` writing directly to the
            // output rather than by rendering child controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Name: __Render__control1 - Auto generated inlined markup rendering method
        /// Source: parentdstask.aspx
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
             // The resource chunks are contiguous: 0+3394 gives 3394, where the next chunk starts,
             // and the ranges run on to 7995+310 = 8305. Changing one length means shifting every
             // later offset.
             WriteUTF8ResourceString(__w, 0, 3394, false);
            
            // Marks the audit option that matches the current `isaudit` value. A value other than
            // "0", "1" or "2" writes no " selected " here.
            if (isaudit == "0")
            {
            
            __w.Write(" selected ");
            
            }
            
            __w.Write(">待审核</option>\r\n\t\t\t<option value=\"1\"");
            
            if (isaudit == "1")
            {
            
            __w.Write(" selected ");
            
            }
            
            __w.Write(">自动通过</option>\r\n\t\t\t<option value=\"2\"");
            
            if (isaudit == "2")
            {
            
            __w.Write(" selected ");
            
            }
            
            __w.Write(">手动通过</option>\r\n\t\t\t</select>\r\n            <label>分包状态：</label><select name=\"issend\" id=\"issend\" style=\"line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;\">\r\n\t\t\t<option value=\"\">全部</option>\r\n\t\t\t<option value=\"0\"");
            
            // The same pattern applies to `issend`, which has the four values 0, 6, 7 and 8. Any
            // other value leaves all four options unmarked.
            if (issend == "0")
            {
            
            __w.Write(" selected ");
            
            }
            
            __w.Write(">正在分包</option>\r\n\t\t\t<option value=\"6\"");
            
            if (issend == "6")
            {
            
            __w.Write(" selected ");
            
            }
            
            __w.Write(">分包完成，待发送</option>\r\n\t\t\t<option value=\"7\"");
            
            if (issend == "7")
            {
            
            __w.Write(" selected ");
            
            }
            
            __w.Write(">分包异常，待处理</option>\r\n            <option value=\"8\"");
            
            if (issend == "8")
            {
            
            __w.Write(" selected ");
            
            }
            
            __w.Write(">分包完成，包含未分配通道</option>\r\n\t\t\t</select>\r\n            <label>起始时间：</label><input id=\"starttime\" style=\"width:150px\" name=\"starttime\" value=\"");
            
            // Each echoed filter value goes through Convert.ToString and then HtmlAttributeEncode,
            // so a quote in the value cannot end the `value="..."` attribute.
            __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(starttime)));
            
            __w.Write("\" type=\"text\" onfocus=\"WdatePicker({skin:\'whyGreen\',dateFmt:\'yyyy-MM-dd HH:mm:ss\'})\" class=\"Wdate\"/> \r\n            <label>结束时间：</label><input id=\"endtime\" style=\"width:150px\" name=\"endtime\" value=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(endtime)));
            
            __w.Write("\" type=\"text\" onfocus=\"WdatePicker({minDate:\'#F{$dp.$D(\\\'starttime\\\')}\',skin:\'whyGreen\',dateFmt:\'yyyy-MM-dd HH:mm:ss\'})\" class=\"Wdate\"/> \r\n\t\t\t<br />\r\n\t\t\t<label>任务ID：</label><input id=\"taskidcheck\" style=\"width:85px\" name=\"taskidcheck\" value=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(taskidcheck)));
            
            __w.Write("\" type=\"text\" />\r\n            <label>客户名称：</label><input id=\"company\" style=\"width:60px\" name=\"company\" value=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(company)));
            
            __w.Write("\" type=\"text\" />\r\n            <label>客户账号：</label><input id=\"account\" style=\"width:120px\" name=\"account\" value=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(account)));
            
            __w.Write("\" type=\"text\" />\r\n            <label>发送内容：</label><input id=\"scontent\" style=\"width:125px\" name=\"scontent\" value=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(scontent)));
            
            __w.Write("\" type=\"text\" />\r\n\r\n            <br />\r\n            <label>发送条数小于等于：</label><input id=\"minNum\" style=\"width:60px\" name=\"minNum\" value=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(minNum)));
            
            __w.Write("\" type=\"text\" />\r\n            <label>发送条数大于等于：</label><input id=\"maxNum\" style=\"width:60px\" name=\"maxNum\" value=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Convert.ToString(maxNum)));
            
            __w.Write("\" type=\"text\" />\r\n\t\t\t<input type=\"submit\" class=\"button\" value=\"查询\">\r\n\t\t\t\r\n\t\t\t\r\n\t\t\t   <br />\r\n\t\t\t   \r\n\t\t\t   ");
            
            // Each action button is written only when `checkright` returns true for its numeric
            // code. A false result omits the button's markup entirely.
            if (this.checkright(212))
            {
            
            __w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" onclick=\"opt(\'parentdstask.aspx?ac" +
                    "tion=finish&ids=\',2);\" value=\"完成任务\" />\r\n\t\t\t   ");
            
            }
            
            if (this.checkright(214))
            {
            
            __w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" value=\"设置优先级\" onclick=\"setpriori" +
                    "ty(\'设置优先级\');\" />\r\n\t\t\t   ");
            
            }
            
            if (this.checkright(215))
            {
            
            __w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" value=\"设置通道\" onclick=\"setint" +
                    "erface(\'设置通道\');\" />\r\n\t\t\t   ");
            
            }
            
            // Code 216 gates this button and also the operations header column written later, so
            // both appear or vanish together.
            if (this.checkright(216))
            {
            
            __w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" value=\"修改内容\" onclick=\"setupd" +
                    "ate(\'修改内容\');\" />\r\n\t\t\t   ");
            
            }
            
            if (this.checkright(217))
            {
            
            __w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" value=\"重新分包\" onclick=\"setSor" +
                    "t(\'parentdstask.aspx?action=sort&ids=\');\" />\r\n\t\t\t   ");
            
            }
            
            if (this.checkright(213))
            {
            
            __w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" onclick=\"opt(\'parentdstask.aspx?ac" +
                    "tion=stop&ids=\',2);\" value=\"终止任务\" />\r\n\t\t\t   ");
            
            }
            
            // One check here gates two buttons: the first passes `taskid=` and the second passes
            // `ids=`, and both call `opt` with 1 rather than 2.
            if (this.checkright(211))
            {
            
            __w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\" onclick=\"opt(\'parentdstask.aspx?ac" +
                    "tion=nosend&taskid=\',1);\" value=\"设置为待鉴定\" />\r\n               <input typ" +
                    "e=\"button\" class=\"button\" onclick=\"opt(\'parentdstask.aspx?action=send&ids=" +
                    "\',1);\" value=\"审核通过\" />\r\n\t\t\t   ");
            
            }
            
            __w.Write("\r\n\t\t\t   <br />\r\n\t\t\t   ");
            
            if (this.checkright(235))
            {
            
            __w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\"  onclick=\"excel();\"  value=\" 导出" +
                    "全部 \">\r\n\r\n               <input type=\"button\" class=\"button\"  onclick=\"excelc" +
                    "k();\"  value=\" 导出选中 \">\r\n\t\t\t   ");
            
            }
            
            WriteUTF8ResourceString(__w, 3394, 449, false);
            
            // The whitelist header column is added only for users who pass this check. The header
            // set therefore varies by permission while the footer cell keeps colspan 12.
            if (this.checkright(6011001))
            {
            
            __w.Write("<th>白名单</th>");
            
            }
            
            __w.Write("<th>发送状态</th><th>提交时间</th><th>发送时间</th>");
            
            if (this.checkright(216))
            {
            
            __w.Write("<th>操作</th>");
            
            }
            
            __w.Write("\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</thead>\r\n\t\t\t\t\r\n\t\t\t \r\n\t\t\t\t<tbody>\r\n\t\t\t\t\t" +
                    "");
            
            // Writes the object stored under "taskList" as the table body. TextWriter writes
            // nothing when the value is null.
            __w.Write(this.ViewState["taskList"]);
            
            __w.Write("\r\n\t\t\t\t</tbody>\r\n\t\t\t\t\r\n\t\t\t\t<tfoot>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t<td colspan" +
                    "=\"12\">\r\n\t\t\t\t\t\t\t<div class=\"pagination\">\r\n\t\t\t\t\t\t\t\t");
            
            // Paging markup comes from the base page's `pageStr` field, which is written as is.
            __w.Write(pageStr);
            
            WriteUTF8ResourceString(__w, 3843, 827, false);
            
            __w.Write(param);
            
            WriteUTF8ResourceString(__w, 4670, 649, false);
            
            __w.Write(param);
            
            WriteUTF8ResourceString(__w, 5319, 963, false);
            
            // The replacements run in order. For example, "maiyuanstrrw10amykjb" becomes
            // "maiyuanstr=amykjb", then "maiyuanstr=a&b", then "a&b". Because "rw10" is replaced
            // first, a "maiyuanstr" followed by "rw10" is removed too.
            __w.Write(param.Replace("rw10", "=").Replace("mykj", "&").Replace("maiyuanstr=", ""));
            
            WriteUTF8ResourceString(__w, 6282, 694, false);
            
            __w.Write(param);
            
            WriteUTF8ResourceString(__w, 6976, 1019, false);
            
            __w.Write(param.Replace("rw10", "=").Replace("mykj", "&").Replace("maiyuanstr=", ""));
            
            // Closes the preceding script function and opens `setStopAll`, whose dialog URL takes
            // the raw `param` value written next.
            __w.Write("\';\r\n    }\r\n    function setStopAll(title) {\r\n        JqueryDialog.Open(t" +
                    "itle, \'setstopall.aspx?");
            
            __w.Write(param);
            
            WriteUTF8ResourceString(__w, 7995, 310, false);
            
            __w.Write(param.Replace("rw10", "=").Replace("mykj", "&").Replace("maiyuanstr=", ""));
            
            // Ends the final script block; nothing else is rendered after this.
            __w.Write("\';\r\n    }\r\n</script>\r\n\r\n");
            
        }
        
        /// <summary>
        /// Name: FrameworkInitialize - Auto generated method to configure Page properties
        /// Source: parentdstask.aspx
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base setup runs first. The string resource must then be registered before the
            // render delegate that reads from it is installed.
            base.FrameworkInitialize();
            // Uses the static resource loaded by the first constructor, at offset 0, which matches
            // the first chunk read in `__Render__control1`.
            base.SetStringResourcePointer(global::ASP.parentdstask_aspx.@__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.parentdstask_aspx.@__fileDependencies);
            // Turns on request validation, so later reads of the form, query string or cookies
            // raise HttpRequestValidationException for input ASP.NET deems dangerous.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value that is identical for every instance of this page type.
            return -78827423;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the whole request lifecycle to the base page unchanged.
            base.ProcessRequest(context);
        }
    }
}

namespace __ASP {
    
    
    /// <summary>
    /// Exposes creation of this page type through a static method instead of a public constructor.
    /// </summary>
    internal class FastObjectFactory_app_web_parentdstask_aspx_cdcab7d2 {
        
        /// <summary>
        /// Being private, this constructor keeps the factory from being instantiated, so it is used
        /// only through its static method.
        /// </summary>
        private FastObjectFactory_app_web_parentdstask_aspx_cdcab7d2() {
        }
        
        /// <summary>
        /// Returns a fresh page object on each call, so instances never share per-request state;
        /// only the static fields above are shared.
        /// </summary>
        private static object Create_ASP_parentdstask_aspx() {
            return new ASP.parentdstask_aspx();
        }
    }
}
