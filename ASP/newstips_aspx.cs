/*
 * Renders the news tips page on top of the `_newstips` page logic. The constructor loads a string
 * resource and a list of file dependencies once and keeps them in static fields that every
 * instance shares, with `__initialized` guarding the load. `FrameworkInitialize` then attaches
 * that shared state to each instance and installs a single render delegate. Rendering interleaves
 * fixed markup chunks taken from the resource with the account filter values, the list HTML stored
 * in ViewState, and the pager string.
 */
#pragma warning disable 1591

namespace ASP
{
    
    
    /// <summary>
    /// newstips_aspx 的类
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class newstips_aspx : global::_newstips, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Set after the first constructor run so later instances skip reading the resource and
        /// dependencies again.
        /// </summary>
        private static bool @__initialized;

        private static object @__stringResource;

        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public newstips_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/newstips.aspx";
            if ((global::ASP.newstips_aspx.@__initialized == false)) {
                global::ASP.newstips_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/newstips.aspx";
                dependencies[1] = "~/newstips.aspx.cs";
                global::ASP.newstips_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.newstips_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.newstips_aspx @__ctrl) {
            this.InitializeCulture();
            // The whole page body is written by this one delegate rather than by child controls.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // The resource writes use consecutive ranges: 0 for 1685, then 1685 for 517 (ending at
            // 2202), then 2202 for 1163. The dynamic values fill the gaps between them, so
            // changing the markup requires changing these offsets together.
            this.WriteUTF8ResourceString(@__w, 0, 1685, false);
            // Attribute-encoded because these echo request input into value attributes; `getList`
            // sets them, so `Page_Load` must run before rendering.
            @__w.Write(global::System.Web.HttpUtility.HtmlAttributeEncode(this.account));
            @__w.Write("\" type=\"text\" />\r\n\t\t\t<label>查看账号：</label><input id=\"seeaccount\" style=\"width:100px\" name=\"seeaccount\" value=\"");
            @__w.Write(global::System.Web.HttpUtility.HtmlAttributeEncode(this.seeaccount));
            this.WriteUTF8ResourceString(@__w, 1685, 517, false);
            // Written raw; `getList` already HTML-encodes titles and account names when it builds
            // this string.
            @__w.Write(this.ViewState["newsList"]);
            @__w.Write("\r\n\t\t\t\t</tbody>\r\n\t\t\t\t<tfoot>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t<td colspan=\"13" +
                    "\">\r\n\t\t\t\t\t\t\t<div class=\"pagination\">\r\n\t\t\t\t\t\t\t\t");
            @__w.Write(this.pageStr);
            this.WriteUTF8ResourceString(@__w, 2202, 1163, false);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points this instance at the shared resource whose offsets the render method indexes
            // into.
            this.SetStringResourcePointer(global::ASP.newstips_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.newstips_aspx.@__fileDependencies);
            // Turns on request validation for this page's input.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1618563296;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

namespace __ASP {
    
    
    /// <summary>
    ///FastObjectFactory_app_web_newstips_aspx_cdcab7d2 的类
    /// </summary>
    internal class FastObjectFactory_app_web_newstips_aspx_cdcab7d2 {
        
        private FastObjectFactory_app_web_newstips_aspx_cdcab7d2() {
        }
        
        /// <summary>
        ///创建 ASP.newstips_aspx 的实例
        /// </summary>
        private static object Create_ASP_newstips_aspx() {
            // The first call runs the constructor's one-time static setup.
            return new global::ASP.newstips_aspx();
        }
    }
}
#pragma warning restore 1591
