/*
 * Serves the ~/excel/dataBak/excelUser.aspx page and takes all of its request logic from
 * excelUser. The constructor sets the page's virtual path and raises the script timeout. The first
 * instance also builds the file dependency list and keeps it in static fields. FrameworkInitialize
 * then runs culture setup, attaches those shared dependencies and turns on request validation
 * before ProcessRequest passes control to the base page.
 */
namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class excel_databak_exceluser_aspx : global::excelUser, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public excel_databak_exceluser_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/excel/dataBak/excelUser.aspx";
            // Only the first instance builds the list; later instances reuse the object stored in
            // the static field.
            if ((global::ASP.excel_databak_exceluser_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/excel/dataBak/excelUser.aspx";
                dependencies[1] = "~/excel/dataBak/excelUser.aspx.cs";
                global::ASP.excel_databak_exceluser_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.excel_databak_exceluser_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds, so 30000000 allows roughly 347 days for a long export.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.excel_databak_exceluser_aspx @__ctrl) {
            this.InitializeCulture();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.excel_databak_exceluser_aspx.@__fileDependencies);
            // Turns on checking of form, query string and cookie values when they are later read.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 5381;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_exceluser_aspx_ed34df09 {
        
        private FastObjectFactory_app_web_exceluser_aspx_ed34df09() {
        }
        
        /// <summary>
        /// Returns a new page instance; the private constructor means this class itself is never
        /// instantiated.
        /// </summary>
        private static object Create_ASP_excel_databak_exceluser_aspx() {
            return new global::ASP.excel_databak_exceluser_aspx();
        }
    }
}
