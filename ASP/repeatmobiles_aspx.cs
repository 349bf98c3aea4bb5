/*
 * Serves requests for ~/repeatmobiles.aspx by running the page logic inherited from _repeatmobiles
 * and then writing the whole page from one render method. The first constructor call loads a
 * string resource and a file-dependency list into static fields, and every later instance reuses
 * them. FrameworkInitialize runs in a fixed order: it points the page at that resource, registers
 * the render delegate, adds the dependencies and turns on request validation. The render method
 * writes slices of the resource, with the HTML-encoded filter properties and the prebuilt table
 * rows stored in view state between them.
 */
namespace ASP {
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class repeatmobiles_aspx : global::_repeatmobiles, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true only after both static fields below are filled, so the setup block runs on
        /// the first construction.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public repeatmobiles_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/repeatmobiles.aspx";
            if ((global::ASP.repeatmobiles_aspx.@__initialized == false)) {
                // Held in a static field, so every instance of the page shares one copy of the
                // resource.
                global::ASP.repeatmobiles_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/repeatmobiles.aspx";
                dependencies[1] = "~/repeatmobiles.aspx.cs";
                global::ASP.repeatmobiles_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.repeatmobiles_aspx.@__initialized = true;
            }
            // The value is in seconds: 30000000 / 86400 is about 347 days.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.repeatmobiles_aspx @__ctrl) {
            this.InitializeCulture();
            // With this delegate set, __Render__control1 writes all of the page's output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.WriteUTF8ResourceString(@__w, 0, 3108, false);
            // Encoding keeps a quote in the value from ending the attribute early.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(company));
            @__w.Write("\" type=\"text\" />\r\n\t\t\t");
            @__w.Write("<label>客户账号：</label><input id=\"account\"" +
                    " style=\"width:80px\" name=\"account\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(account));
            @__w.Write("\" type=\"text\" />\r\n\t\t\t");
            @__w.Write("<label>起始时间：</label><input id=\"starttime\"" +
                    " style=\"width:100px\" name=\"starttime\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(starttime));
            @__w.Write("\" type=\"text\" onfocus=\"WdatePicker({skin:\'whyGreen\',dateFmt:\'yyyy-MM-dd\'})\" class=\"Wda" +
                    "te\"/> \r\n            ");
            @__w.Write("<label>结束时间：</label><input id=\"endtime\"" +
                    " style=\"width:100px\" name=\"endtime\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(endtime));
            // minDate reads the starttime field, so the end-date picker cannot go before the
            // chosen start date.
            @__w.Write("\" type=\"text\" onfocus=\"WdatePicker({minDate:\'#F{$dp.$D(\\\'starttime\\\')}\',skin:\'whyGr" +
                    "een\',dateFmt:\'yyyy-MM-dd\'})\" class=\"Wdate\"/> \r\n\t\t\t\r\n            ");
            @__w.Write("<label>重复次数</label><input id=\"repeatst\" " +
                    "style=\"width:50px\" name=\"repeatst\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(repeatst));
            @__w.Write("\" type=\"text\" />\r\n            -\r\n            <input id=\"repeatet\" style=\"width:5" +
                    "0px\" name=\"repeatet\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(repeatet));
            @__w.Write("\" type=\"text\" />\r\n            \r\n            <br />\r\n            <label>发送内容</label" +
                    "><input id=\"textdesc\" style=\"width:120px\" name=\"textdesc\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(textdesc));
            this.WriteUTF8ResourceString(@__w, 3108, 383, false);
            // Holds the table-row HTML that getList builds, written without encoding. When the
            // action was not repeatsub this entry is null and no rows are written.
            @__w.Write(this.ViewState["countList"]);
            @__w.Write("\r\n\t\t\t</table>\r\n\t\t</div>\r\n\t</div>\r\n</div>\r\n<br />\r\n<br />\r\n<br />\r\n<br />\r\n<br" +
                    " />\r\n<br />\r\n<br /><br />\r\n<br />\r\n<br />\r\n<br />\r\n<br />\r\n<br />\r\n<br />\r\n</bod" +
                    "y>\r\n</html>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must run before rendering, because WriteUTF8ResourceString reads its offsets from
            // this pointer.
            this.SetStringResourcePointer(global::ASP.repeatmobiles_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.repeatmobiles_aspx.@__fileDependencies);
            // Turns on request validation for the form and query values read later by the page
            // logic.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant.
            return -991234705;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
