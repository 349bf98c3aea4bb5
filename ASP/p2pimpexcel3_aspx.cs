/*
 * Builds the upload page for p2pimpexcel3. A once-only static setup in the constructor loads the
 * shared string resource and file dependencies, and FrameworkInitialize then assembles the control
 * tree for each instance. __BuildControlTree writes the page head and scripts, adds the multipart
 * form from __BuildControlclientForm, and closes the body; that form in turn holds the file input
 * from __BuildControlfile1. The form posts back to the same page with action=upload in the query
 * string, which is what makes the base class's Page_Load run its import. The file input is stored
 * in the inherited file1 field so that the import can read the posted file.
 */
namespace ASP {
    using System;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Management;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    [CompilerGlobalScopeAttribute()]
    public class p2pimpexcel3_aspx : global::p2pimpexcel3, IHttpHandler {
        
        /// <summary>
        /// Shared by all instances and set true once the first constructor has filled the two
        /// static fields below, so later instances skip that work.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static object __fileDependencies;
        
        [DebuggerNonUserCode()]
        public p2pimpexcel3_aspx() {
            this.AppRelativeVirtualPath = "~/p2pimpexcel3.aspx";
            if ((p2pimpexcel3_aspx.__initialized == false)) {
                // Read once and kept in a static field; FrameworkInitialize hands it to
                // SetStringResourcePointer for every instance.
                p2pimpexcel3_aspx.__stringResource = this.ReadStringResource();
                string[] dependencies;
                // Both the markup and its code-behind are listed, so either file is registered as
                // a dependency of this page.
                dependencies = new string[2];
                dependencies[0] = "~/p2pimpexcel3.aspx";
                dependencies[1] = "~/p2pimpexcel3.aspx.cs";
                p2pimpexcel3_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set last, after both static fields hold their values.
                p2pimpexcel3_aspx.__initialized = true;
            }
            // Runs for every instance, not only the first; the timeout is in seconds, so a request
            // may run far longer than the default limit allows.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputFile __BuildControlfile1() {
            System.Web.UI.HtmlControls.HtmlInputFile @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputFile();
            // Assigns the inherited file1 field; doUpload reads file1.PostedFile through it.
            this.file1 = @__ctrl;
            @__ctrl.Name = "upload";
            @__ctrl.ID = "file1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:200px");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "file");
            return @__ctrl;
        }
        
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlclientForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.clientForm = @__ctrl;
            // POST with multipart encoding is what lets the browser send the file contents; the
            // action=upload query value is what Page_Load checks before it calls doUpload.
            @__ctrl.Method = "post";
            @__ctrl.Action = "p2pimpexcel3.aspx?action=upload";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Name = "clientForm";
            @__ctrl.ID = "clientForm";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Children render in the order they are added: this leading markup, then the file
            // input, then the closing cells.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <table cellpadding=\"0\" cellspacing=\"0\" align=\"center\"  border=\"0\">\r" +
                        "\n            <tr>\r\n                <td>\r\n                    <table cellspacing" +
                        "=\"0\" cellpadding=\"0\"  align=\"center\" border=\"0\">\r\n                       " +
                        " <tr valign=\"bottom\">\r\n                            <td><img height=\"27\" src" +
                        "=\"images/main_25.gif\" width=\"20\" align=\"absmiddle\"></td>\r\n                  " +
                        "          <td style=\"color:#004a80\"><strong>导入excel（点对点短信）(动态短信)</" +
                        "strong></td>\r\n                        </tr>\r\n                    </table>\r\n" +
                        "                </td>\r\n            </tr>\r\n            <tr>\r\n               " +
                        " <td>\r\n                    <table width=\"98%\" border=\"0\" align=\"center\" cel" +
                        "lpadding=\"3\" cellspacing=\"0\">\r\n                      <tr> \r\n                  " +
                        "      <td height=\"25\" colspan=\"2\" background=\"images/main_06.gif\">&nbsp;<stron" +
                        "g>导入excel</strong></td>\r\n                      </tr>\r\n                      <t" +
                        "r>\r\n                        <td width=\"20%\" height=\"25\">第一行是列号，请选择电话" +
                        "列：&nbsp;&nbsp;</td>\r\n                        <td width=\"80%\">\r\n               "));
            System.Web.UI.HtmlControls.HtmlInputFile __ctrl1 = this.__BuildControlfile1();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t    &nbsp;(文件类型：XLS)\r\n\t\t</td>\r\n    </tr>\r\n</table>\r\n"));
            return @__ctrl;
        }
        
        [DebuggerNonUserCode()]
        private void __BuildControlTree(p2pimpexcel3_aspx __ctrl) {
            // Runs before any control is added, so the page culture is set first.
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The head script resizes the parent frame named iframeid to this page's scroll size
            // on load. It also holds client-side checks that a file is chosen, that the column
            // number is all digits and that the name ends in xls or xlsx.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n<html>\r\n<head>\r\n    <title>导入excel</title>\r\n\r\n    <link  href=\"css/Untitled2.css\" type=\"text/css\" rel=\"stylesheet\">\r\n\r\n<script language=javascript>\r\n<!--\r\nfunction cc()\r\n{\r\n    iFrameHeight();\r\n}\r\nfunction iFrameHeight()\r\n{\r\n    parent.iframeid.height=document.body.scrollHeight;\r\n    parent.iframeid.width=document.body.scrollWidth;\r\n}\r\nvar maxsize = 2000*1024;//2M\r\n\r\nfunction checkphonerow(){\r\n  var row=document.f.phoneRow.value;\r\n  if(row==\"\" ||row.length<=0){\r\n     alert(\'请填写电话列号!\');\r\n     document.f.phoneRow.focus();\r\n     return false;\r\n  }\r\n  \r\n   var re2 = /^\\d+$/;\r\n   if(!re2.test(row)){\r\n\t  alert(\'请填写数字列号!\');\r\n\t  document.f.phoneRow.focus();\r\n\t  return false;\r\n   }\r\n   return true;\r\n}\r\n\r\nfunction checkFile() {\r\n  var objFileName=document.f.file1;\r\n  if(objFileName.value == \'\'){\r\n\talert(\'请选择上传文件\');\r\n\tobjFileName.focus();\t//光标定位\r\n\treturn false;\r\n  }\r\n  if (!checkphonerow()){\r\n     return false;\r\n  }\r\n  if(objFileName.value != \'\') {\r\n\t//验证上传文件格式\r\n\tvar strExtend = objFileName.value.substring(objFileName.value.length-3);\r\n\tvar strExtend1 = objFileName.value.substring(objFileName.value.length-4);\r\n\t                        \r\n\tif(strExtend != \'xls\' && strExtend1 != \'xlsx\'){\r\n\t  alert(\'文件格式不正确,只能导入xls和xlsx格式的文件\');\r\n\t  return false;\r\n\t} else {\r\n\t  if (!IsSaveFiles())\r\n\t     return false;\r\n\t  document.f.act.value=\'uploadfile\';\r\n\t  document.f.submit();\r\n\t  return true;\r\n\t}\r\n  }\r\n  return false;\r\n}\r\n\r\nfunction IsSaveFiles() {\r\n\r\n  //document.f.filedir.value=dir;\r\n  if (document.f.file1.value==null || document.f.file1.value==\'\') {\r\n    alert(\'上传文件不能为空\');\r\n    document.f.file1.focus();\r\n    return false;\r\n  }\r\n\r\n  var newFilePath = document.f.file1.value;\r\n\r\n  newFilePath=newFilePath.toLowerCase();\r\n  var pos = newFilePath.lastIndexOf(\".\");\r\n  var fileExt = newFilePath.substring(pos+1);\r\n\t\t\r\n  if (fileExt==\"xls\" || fileExt==\"xlsx\") {\r\n     return true;\r\n  } else {\r\n   alert(\"上传文件只能导入xls和xlsx类型的文件.\");\r\n    return false;\r\n  }\r\n\r\n  return true;\r\n\r\n}\r\n//-->\r\n</script>\r\n\r\n</head>\r\n<body onLoad=\"cc()\" style=\"padding: 0 0 0 0; margin: 0 0 0 0\">\r\n\r\n"));
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.__BuildControlclientForm();
            @__parser.AddParsedSubObject(@__ctrl1);
            // Trailing markup repeats the frame-resizing functions and closes body and html.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
<script language=""javascript"">
<!--
function cc()
{
	iFrameHeight();
}
function iFrameHeight()
{
	parent.iframeid.height=document.body.scrollHeight;
	parent.iframeid.width=document.body.scrollWidth;
}
//accordion4.speed(""slow"");
//-->
</script>
</body>
</html>
"));
        }
        
        [DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base setup runs first; after it the string resource is attached, the control
            // tree is built and the file dependencies are registered for this instance.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(p2pimpexcel3_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(p2pimpexcel3_aspx.__fileDependencies);
            // Turns on request validation, so later reads of the form or query string, such as
            // phoneRow and content in doUpload, are checked when accessed.
            this.Request.ValidateInput();
        }
        
        [DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed value for this page type.
            return 788728614;
        }
        
        [DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            // Hands the request to the base page, whose lifecycle calls FrameworkInitialize and
            // then Page_Load.
            base.ProcessRequest(context);
        }
    }
}
