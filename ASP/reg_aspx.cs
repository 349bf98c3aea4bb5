/*
 * Serves the reg.aspx page. The constructor loads a string resource and file dependencies once,
 * shared by all instances of the type. FrameworkInitialize then points each page at that shared
 * resource and installs the render delegate. Rendering writes fixed slices of the resource around
 * two branches, chosen by whether Session["SmsCode"] is set. The second namespace holds a factory
 * whose static method returns a new page.
 */
namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class reg_aspx : _webreg, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time setup in the constructor, so the resource read and dependency
        /// wrapping are not repeated for later instances.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public reg_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/reg.aspx";
            if ((reg_aspx.@__initialized == false)) {
                reg_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/reg.aspx";
                dependencies[1] = "~/reg.aspx.cs";
                reg_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                reg_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds, so this gives each request a very long time limit.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(reg_aspx @__ctrl) {
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Slices are contiguous offset/length pairs: 0+763 ends at 763, and 763+322 ends at 1085.
        /// The SmsCode branch covers 1085 to 2807, the other covers 2807 to 7591, and the trailer
        /// starts at 7591, so exactly one middle block is written.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.WriteUTF8ResourceString(@__w, 0, 763, false);
            // A non-null SmsCode session value selects the larger top margin here and the first
            // middle block below.
            if ((this.Session["SmsCode"] != null)) {
                @__w.Write("margin-top:280px;");
            }
            else {
                @__w.Write("margin-top:100px;");
            }
            this.WriteUTF8ResourceString(@__w, 763, 322, false);
            if ((this.Session["SmsCode"] != null)) {
                this.WriteUTF8ResourceString(@__w, 1085, 1722, false);
            }
            else {
                this.WriteUTF8ResourceString(@__w, 2807, 4784, false);
            }
            this.WriteUTF8ResourceString(@__w, 7591, 322, true);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must run before rendering so the WriteUTF8ResourceString offsets refer to the
            // resource loaded in the constructor.
            this.SetStringResourcePointer(reg_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(reg_aspx.@__fileDependencies);
            // Turns on validation of the request input collections when they are later read.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -842442179;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace __ASP {
    using System.Data.SqlTypes;
    using System.Diagnostics;
    using System.Resources;
    using System.Security.Policy;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using ASP;
    using BLL;
    using Common;
    using Model;
    
    
    internal class FastObjectFactory_app_web_reg_aspx_cdcab7d2 {
        
        /// <summary>
        /// The private constructor prevents instances, so the class is used only through its static
        /// method.
        /// </summary>
        private FastObjectFactory_app_web_reg_aspx_cdcab7d2() {
        }
        
        private static object Create_ASP_reg_aspx() {
            return new ASP.reg_aspx();
        }
    }
}
