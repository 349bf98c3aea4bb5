/*
 * Renders the pay log query page for ~/payconfiglog.aspx on top of _payconfiglog. Page_Load fills
 * the filter properties, pageStr and ViewState["taskList"] before this code renders. The
 * constructor reads the shared string resource and file dependency list once per type, guarded by
 * the static __initialized flag. FrameworkInitialize then points the page at that resource and
 * installs __Render__control1 as the render delegate. At render time that delegate interleaves
 * fixed slices of the resource with the current filter values, buttons gated by rights, and the
 * prebuilt table rows.
 */
namespace ASP {
    using System.Data.Common;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.Security;
    using System.Web.Profile;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class payconfiglog_aspx : global::_payconfiglog, System.Web.IHttpHandler {
        /// <summary>
        /// Set after the first construction, so the resource read and the dependency lookup are
        /// skipped for later instances, which reuse the two static fields below.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public payconfiglog_aspx() {
            ((global::System.Web.UI.Page)(this)).AppRelativeVirtualPath = "~/payconfiglog.aspx";
            if ((global::ASP.payconfiglog_aspx.@__initialized == false)) {
                global::ASP.payconfiglog_aspx.@__stringResource = this.ReadStringResource();
                global::ASP.payconfiglog_aspx.@__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                        "~/payconfiglog.aspx",
                        "~/payconfiglog.aspx.cs"});
                global::ASP.payconfiglog_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds and is set on every construction, not only inside the
            // one-time block above.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.payconfiglog_aspx @__ctrl) {
            global::System.Web.UI.RenderMethod @__renderMethod1 = new global::System.Web.UI.RenderMethod(this.@__Render__control1);
            this.InitializeCulture();
            // Replaces normal child-control rendering with __Render__control1, so the page body is
            // exactly what that method writes.
            @__ctrl.SetRenderMethodDelegate(@__renderMethod1);
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Resource slices are addressed by offset and length and follow each other with no
            // gap. 0+2512 ends where the slice at 2512 starts, and 2512+379=2891 is where the last
            // slice begins.
            this.WriteUTF8ResourceString(@__w, 0, 2512, false);
            // Holds Request["account"] as read by getList. It is attribute-encoded because it
            // lands inside a value attribute opened by the preceding resource text.
            @__w.Write(HttpUtility.HtmlAttributeEncode(account));
            @__w.Write("\" type=\"text\" />\r\n\t\t\t<label>任务状态：</label><select name=\"issend\" id=\"issend\" style=\"line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;\">\r\n\t\t\t<option value=\"\">全部</option>\r\n\t\t\t<option value=\"1\"");
            // Each option gets " selected " when issend equals its value, so the submitted status
            // filter stays chosen. An empty or other value leaves the first, empty-valued option
            // chosen.
            if ((issend == "1")) {
                @__w.Write(" selected ");
            }
            @__w.Write(">订单创建</option>\r\n\t\t\t<option value=\"2\"");
            if ((issend == "2")) {
                @__w.Write(" selected ");
            }
            @__w.Write(">订单支付成功</option>\r\n\t\t\t<option value=\"3\"");
            if ((issend == "3")) {
                @__w.Write(" selected ");
            }
            @__w.Write(">订单支付失败</option>\r\n\t\t\t<option value=\"4\"");
            if ((issend == "4")) {
                @__w.Write(" selected ");
            }
            @__w.Write(">其他</option>\r\n\t\t\t</select>\r\n\t\t\t<br />\r\n            <label>客户名称：</label><input id=\"company\" style=\"width:60px\" name=\"company\" value=\"");
            @__w.Write(HttpUtility.HtmlAttributeEncode(company));
            @__w.Write("\" type=\"text\" />\r\n            <label>起始时间：</label><input id=\"starttime\" style=\"width:150px\" name=\"starttime\" value=\"");
            @__w.Write(HttpUtility.HtmlAttributeEncode(starttime));
            @__w.Write("\" type=\"text\" onfocus=\"WdatePicker({skin:\'whyGreen\',dateFmt:\'yyyy-MM-dd HH:mm:ss\'})\" class=\"Wdate\"/> \r\n            <label>结束时间：</label><input id=\"endtime\" style=\"width:150px\" name=\"endtime\" value=\"");
            @__w.Write(HttpUtility.HtmlAttributeEncode(endtime));
            @__w.Write("\" type=\"text\" onfocus=\"WdatePicker({minDate:\'#F{$dp.$D(\\\'starttime\\\')}\',skin:\'whyGreen\',dateFmt:\'yyyy-MM-dd HH:mm:ss\'})\" class=\"Wdate\"/> \r\n\t\t\t   <input type=\"submit\" class=\"button\" value=\"查询\">\r\n\t\t\t   ");
            // The export button is written only when checkright grants right 23511.
            if (base.checkright(23511)) {
                @__w.Write("\r\n\t\t\t   <input type=\"button\" class=\"button\"  onclick=\"excel();\"  value=\" 导出 \">\r\n\t\t\t  \r\n\t\t\t  \r\n\t\t\t   ");
            }
            this.WriteUTF8ResourceString(@__w, 2512, 379, false);
            // The extra header cell appears only when right 231 or 232 is granted.
            if ((base.checkright(231) || base.checkright(232))) {
                @__w.Write("<th>操作</th>");
            }
            @__w.Write("\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</thead>\r\n\t\t\t\t\r\n\t\t\t \r\n\t\t\t\t<tbody>\r\n\t\t\t\t\t");
            // Written without encoding because the row markup from getList already HTML-encodes
            // account, company and realname. On a postback the value comes from view state, since
            // getList runs only on the first request.
            @__w.Write(this.ViewState["taskList"]);
            @__w.Write("\r\n\t\t\t\t</tbody>\r\n\t\t\t\t\r\n\t\t\t\t<tfoot>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t<td colspan=\"16\">\r\n\t\t\t\t\t\t\t<div class=\"pagination\">\r\n\t\t\t\t\t\t\t\t");
            // Pager markup from Common.MyPage.PageShow, written as is.
            @__w.Write(pageStr);
            this.WriteUTF8ResourceString(@__w, 2891, 1813, false);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Offset 0 makes the slice offsets used in __Render__control1 count from the start of
            // the shared resource.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // After ValidateInput, later reads of form, query string and cookie values go through
            // ASP.NET request validation.
            this.Request.ValidateInput();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1044437092;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
