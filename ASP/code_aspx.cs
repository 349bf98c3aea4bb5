/*
 * Serves requests for "~/code.aspx" as a subclass of the code page class. The constructor builds
 * the shared file-dependency list once, in static fields, and sets a script timeout on every
 * instance. During FrameworkInitialize, the page builds its control tree, which only initializes
 * culture, attaches that shared dependency list, and turns on request validation. ProcessRequest
 * passes straight to the base page.
 */
using System.Web;

using System.Web.Security;

using System.Web.UI;

using System.Web.UI.WebControls;

using System.Web.UI.WebControls.WebParts;

using System.Web.UI.HtmlControls;

using System.Web.SessionState;

using System.Web.Profile;

namespace ASP {
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class code_aspx : global::code, System.Web.IHttpHandler {
    
        private static bool @__initialized;

        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public code_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/code.aspx";
            // Only the first instance builds the dependency list; later instances reuse the static
            // value that FrameworkInitialize attaches to every page.
            if ((ASP.code_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/code.aspx";
                dependencies[1] = "~/code.aspx.cs";
                ASP.code_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.code_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds, so each request to this page may run for a
            // very long time.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.code_aspx @__ctrl) {
            this.InitializeCulture();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.code_aspx.@__fileDependencies);
            // ValidateInput makes form, query-string and cookie values be checked when they are
            // first read, not immediately.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 5381;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
