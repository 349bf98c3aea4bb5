/*
 * Builds the server-side control tree for the bulk-upload page and hands request processing to the
 * p2pupload base class, whose Page_Load reads the file input set up here. The first constructor to
 * run stores a string resource and the page's file dependencies in static fields, and every
 * instance shares them. FrameworkInitialize then points the page at that resource, assembles a
 * leading resource literal, the upload form and a closing script, and registers the dependencies.
 * The form posts multipart data back to the same page with action=upload, and that query value is
 * what makes the base class run its import.
 */
namespace ASP
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    [CompilerGlobalScope]
    public class p2pupload_aspx : global::p2pupload, IHttpHandler
    {
        /// <summary>
        /// Guards one-time setup of the two static fields below, which every instance of the page
        /// reads.
        /// </summary>
        private static bool __initialized;
        private static object __fileDependencies;
        private static object __stringResource;

        [DebuggerNonUserCode]
        public p2pupload_aspx()
        {
            base.AppRelativeVirtualPath = "~/p2pupload.aspx";
            if (!__initialized)
            {
                __stringResource = base.ReadStringResource();
                string[] dependencies = new string[] { "~/p2pupload.aspx", "~/p2pupload.aspx.cs" };
                __fileDependencies = base.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
            // ScriptTimeout is measured in seconds and applies to each request this page serves.
            base.Server.ScriptTimeout = 30000000;
        }

        [DebuggerNonUserCode]
        private HtmlInputFile __BuildControlfile1()
        {
            HtmlInputFile file;
            file = new HtmlInputFile();
            // Storing the control in the inherited file1 field is what lets doUpload read
            // PostedFile from it.
            base.file1 = file;
            file.Name = "upload";
            file.ID = "file1";
            ((IAttributeAccessor) file).SetAttribute("style", "width:200px");
            ((IAttributeAccessor) file).SetAttribute("type", "file");
            return file;
        }

        [DebuggerNonUserCode]
        private HtmlForm __BuildControlclientForm()
        {
            HtmlForm form = new HtmlForm();
            base.clientForm = form;
            form.Method = "post";
            // The action query value makes Page_Load call doUpload, and multipart encoding is
            // needed for the file body to reach PostedFile.
            form.Action = "p2pupload.aspx?action=upload";
            form.Enctype = "multipart/form-data";
            form.Name = "clientForm";
            form.ID = "clientForm";

            IParserAccessor accessor = form;
            accessor.AddParsedSubObject(new LiteralControl("\r\n<table cellSpacing=\"0\" cellPadding=\"0\" width=\"100%\" border=\"0\">\r\n    <tr>\r\n        <td height=\"25\" style=\"width:70px;\" align=\"right\">\r\n\t\t\t号码文件：\r\n\t\t</td>\r\n\t\t<td>\r\n\t\t    "));
            HtmlInputFile file = this.__BuildControlfile1();
            accessor.AddParsedSubObject(file);
            accessor.AddParsedSubObject(new LiteralControl("\r\n\t\t    &nbsp;每行一个号码，一条短信内容，中间用空格或,(半角逗号)或制表符(Tab)分隔\r\n\t\t</td>\r\n    </tr>\r\n</table>\r\n"));
            return form;
        }

        [DebuggerNonUserCode]
        private void __BuildControlTree(p2pupload_aspx __ctrl)
        {
            this.InitializeCulture();
            IParserAccessor accessor = __ctrl;
            accessor.AddParsedSubObject(base.CreateResourceBasedLiteralControl(0, 526, true));
            HtmlForm child = this.__BuildControlclientForm();
            accessor.AddParsedSubObject(child);
            // The form holds no submit button, so Ok() is the script path that submits it.
            accessor.AddParsedSubObject(new LiteralControl("\r\n<script language=\"javascript\" type=\"text/javascript\">\r\n    function Ok() {\r\n        document.getElementById(\"clientForm\").submit();\r\n    }\r\n</script>\r\n</body>\r\n</html>"));
        }

        [DebuggerNonUserCode]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // This must run before the tree is built, because the leading literal at offset 0,
            // length 526 is read from this resource.
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            base.AddWrappedFileDependencies(__fileDependencies);
            base.Request.ValidateInput();
        }

        [DebuggerNonUserCode]
        public override int GetTypeHashCode()
        {
            return 788728614;
        }

        [DebuggerNonUserCode]
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
