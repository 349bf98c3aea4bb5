/*
 * Builds and renders a contact-upload page with one posted file field. The first instance loads a
 * string resource and a dependency list into static fields that every later instance reuses.
 * FrameworkInitialize points the page at that resource, builds a tree of leading text, the upload
 * form and trailing text, then turns on request validation. When the form renders, its delegate
 * writes slices of the resource, the output of getGroup and the file input, and picks instruction
 * text and sample links from the client's contact rights.
 */
namespace ASP {
    using System;
    using System.Drawing.Imaging;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class constactsupload_aspx : global::constactsupload, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true only after both static fields below are filled, so later instances skip the
        /// loading block in the constructor.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public constactsupload_aspx() {
            string[] dependencies;
            base.AppRelativeVirtualPath = "~/constactsupload.aspx";
            if ((ASP.constactsupload_aspx.@__initialized == false)) {
                ASP.constactsupload_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/constactsupload.aspx";
                dependencies[1] = "~/constactsupload.aspx.cs";
                ASP.constactsupload_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.constactsupload_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds, so this sets a very long request time limit for this
            // page.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputFile @__BuildControlfile1() {
            System.Web.UI.HtmlControls.HtmlInputFile @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputFile();
            this.file1 = @__ctrl;
            // The posted field name is "upload", while the server-side ID is "file1", so the two
            // differ.
            @__ctrl.Name = "upload";
            @__ctrl.ID = "file1";
            @__ctrl.Attributes.CssStyle.Value = "width:280px";
            @__ctrl.Attributes["type"] = "file";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlclientForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.clientForm = @__ctrl;
            @__ctrl.Method = "post";
            // Posts back to this same page with action=upload in the query string. The multipart
            // enctype set below is needed for the browser to send the file contents.
            @__ctrl.Action = "constactsupload.aspx?action=upload";
            // The browser submits only when the page script function sub does not return false.
            @__ctrl.Attributes["onsubmit"] = "return sub();";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Name = "clientForm";
            @__ctrl.ID = "clientForm";
            System.Web.UI.HtmlControls.HtmlInputFile @__ctrl1;
            @__ctrl1 = this.@__BuildControlfile1();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // The delegate replaces the default rendering of the form's children, so the file
            // input appears only where __RenderclientForm writes Controls[0].
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderclientForm));
            return @__ctrl;
        }
        
        private void @__RenderclientForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Each call writes a slice of the shared resource by offset and length. The slices run
            // back to back: 0+394 gives 394, 394+442 gives 836, and 836+1223 gives 2059, which is
            // where the first branch slice starts.
            WriteUTF8ResourceString(@__w, 0, 394, false);
            
            @__w.Write(getGroup());
            
            WriteUTF8ResourceString(@__w, 394, 442, false);
            
            // Controls[0] is the file input, the only child added to this form.
            parameterContainer.Controls[0].RenderControl(@__w);
            
            WriteUTF8ResourceString(@__w, 836, 1223, false);
            
            // Both fields must equal 1 to write the first instruction slice. Any other pair, such
            // as contactsused 1 with contactstype 2, writes the slice at offset 5499 instead.
            if (((this.clientrights.contactsused == 1) 
                        && (this.clientrights.contactstype == 1))) {
                WriteUTF8ResourceString(@__w, 2059, 3440, false);
            }
            else {
                WriteUTF8ResourceString(@__w, 5499, 1007, false);
            }
            
            @__w.Write("\r\n                            \r\n\t\t                    \r\n\t\t                    第二：如有疑问或者不明白的，请下载样例参考，请右键另存为，里面有详细的说明\r\n\t\t                    <br />\r\n                            ");
            
            // Repeats the test above, so the sample downloads match the instructions already
            // written.
            if (((this.clientrights.contactsused == 1) 
                        && (this.clientrights.contactstype == 1))) {
                @__w.Write("\r\n                        <a target=\"_self\" href=\"exp_textes_demo1.txt\" title=\"右键另存为\" styl" +
                        "e=\"color:blue\">下载txt样例</a>  <a href=\"exp_excel_demo1.xls\" title=\"右键另存为\" style=\"col" +
                        "or:blue\">下载excel样例</a>\r\n                        ");
            }
            else {
                @__w.Write("\r\n                        <a target=\"_self\" href=\"exp_modelalls.txt\" title=\"右键另存为\" style=\"color:blu" +
                        "e\">下载txt样例</a>  <a href=\"exp_modelalls.xls\" title=\"右键另存为\" style=\"color:blue\">下载e" +
                        "xcel样例</a>\r\n                        ");
            }
            
            WriteUTF8ResourceString(@__w, 6506, 691, false);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.constactsupload_aspx @__ctrl) {
            // Culture is set before any literal controls are created from the resource.
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Children are added in page order: leading text, the form, then trailing text.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(7197, 1240, true));
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            @__ctrl1 = this.@__BuildControlclientForm();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(8437, 984, false));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The pointer has to be set before the tree is built, because the literal controls
            // read their text from it.
            this.SetStringResourcePointer(ASP.constactsupload_aspx.@__stringResource, 0);
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.constactsupload_aspx.@__fileDependencies);
            // Turns on validation of form, query and cookie values for the moment they are first
            // read.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 798267368;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace __ASP {
    using System;
    
    
    internal class FastObjectFactory_app_web_constactsupload_aspx_cdcab7d2 {
        
        private FastObjectFactory_app_web_constactsupload_aspx_cdcab7d2() {
        }
        
        /// <summary>
        /// Returns a new page instance through the parameterless constructor. The class's private
        /// constructor means the class itself is never instantiated.
        /// </summary>
        private static object Create_ASP_constactsupload_aspx() {
            return new ASP.constactsupload_aspx();
        }
    }
}
