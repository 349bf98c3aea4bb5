/*
 * Builds and renders the importimg.aspx page on top of _importimg: a post form holding one file
 * input named upload, surrounded by static markup written from a shared string resource. The
 * constructor loads that resource and the file dependency list into static fields on first use.
 * FrameworkInitialize then points the page at the resource, builds the control tree and registers
 * the dependencies, and rendering relies on that order. Render delegates interleave resource
 * slices with the form, the frameid value and the ImgList view-state string that Page_Load fills.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// importimg_aspx 的类。
    /// </summary>
    /// <remarks>
    /// 类“ASP.importimg_aspx”是由工具基于站点的以下文件生成的: 
    /// /importimg.aspx。  
    /// </remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public partial class importimg_aspx : global::_importimg, global::System.Web.IHttpHandler {
        /// <summary>
        /// Guards the one-time load of the two static fields below; it is set only after both are
        /// filled.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public importimg_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/importimg.aspx";
            if ((global::ASP.importimg_aspx.@__initialized == false)) {
                global::ASP.importimg_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/importimg.aspx";
                dependencies[1] = "~/importimg.aspx.cs";
                global::ASP.importimg_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.importimg_aspx.@__initialized = true;
            }
            // Set on every construction, not only the first, so each request of this page gets the
            // raised script timeout.
            this.Server.ScriptTimeout = 30000000;
        }
        
        #line hidden
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputFile @__BuildControlfile1() {
            global::System.Web.UI.HtmlControls.HtmlInputFile @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputFile();
            this.file1 = @__ctrl;
            @__ctrl.Name = "upload";
            @__ctrl.ID = "file1";
            @__ctrl.Attributes["style"] = "width:200px;padding-bottom:5px;";
            @__ctrl.Attributes["type"] = "file";
            return @__ctrl;
        }
        
        #line hidden
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlclientForm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.clientForm = @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlInputFile @__ctrl1;
            @__ctrl.Method = "post";
            @__ctrl.Action = "";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Name = "clientForm";
            @__ctrl.ID = "clientForm";
            @__ctrl1 = this.__BuildControlfile1();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderclientForm));
            return @__ctrl;
        }
        
        #line hidden
        /// <summary>
        /// Renders the form's content: the label cell, then the file input (the form's only child,
        /// hence Controls[0]), then resource bytes 0 to 347, then the ImgList HTML written as is.
        /// </summary>
        private void @__RenderclientForm(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<table cellSpacing=\"0\" cellPadding=\"0\" width=\"100%\" border=\"0\" style=\"border-bottom" +
                    ": 1px solid #CEE0EA;\">\r\n    <tr>\r\n        <td height=\"25\" style=\"width:90px;text-align:right;pad" +
                    "ding-bottom:5px;\" align=\"right\">\r\n\t\t\t彩信图片/图像：\r\n\t\t</td>\r\n\t\t<td>" +
                    "\r\n\t\t    ");
            parameterContainer.Controls[0].RenderControl(__w);
            this.WriteUTF8ResourceString(@__w, 0, 347, false);
            
            #line 85 "..\..\window\importimg.aspx"
            // Reads the view state set at the end of Page_Load; a null value writes nothing.
            @__w.Write(this.ViewState["ImgList"]);
            
            #line default
            #line hidden
            __w.Write("\r\n        </ul>\r\n\t\t</td>\r\n    </tr>\r\n</table>\r\n</div>\r\n");
        }
        
        #line hidden
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.importimg_aspx @__ctrl) {
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            @__ctrl1 = this.__BuildControlclientForm();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // Resource slices follow on from each other: the form render uses 0 to 347, then this
            // writes 347 to 1637 (347 + 1290), then 1637 to 2346 (1637 + 709), then 2346 to 2842
            // (2346 + 496).
            this.WriteUTF8ResourceString(@__w, 347, 1290, true);
            // Controls[0] is the form added in __BuildControlTree.
            parameterContainer.Controls[0].RenderControl(__w);
            this.WriteUTF8ResourceString(@__w, 1637, 709, false);
            
            #line 65 "..\..\window\importimg.aspx"
            // frameid is the URL-encoded request value that Page_Load assigns.
            @__w.Write(frameid);
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 2346, 496, true);
        }
        
        #line hidden
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must run before any render delegate, since both read the resource by offset and
            // length.
            base.SetStringResourcePointer(global::ASP.importimg_aspx.@__stringResource, 0);
            @__BuildControlTree(this);
            base.AddWrappedFileDependencies(global::ASP.importimg_aspx.@__fileDependencies);
            // Turns on request validation for request collections read after this point.
            this.Request.ValidateInput();
        }
        
        #line hidden
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -2034971926;
        }
        
        #line hidden
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

namespace __ASP {
    
    
    /// <summary>
    /// Holds one private static method that only constructs a new page; the private constructor
    /// keeps the type from being instantiated outside.
    /// </summary>
    internal class @FastObjectFactory_app_web_importimg_aspx_cdcab7d2 {
        
        private @FastObjectFactory_app_web_importimg_aspx_cdcab7d2() {
        }
        
        private static object @Create_ASP_importimg_aspx() {
            return new global::ASP.importimg_aspx();
        }
    }
}
#pragma warning restore 1591
