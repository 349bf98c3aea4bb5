/*
 * Builds the control tree for the customer group add page, whose base class is customergroupadd.
 * The first instance reads the string resource and wraps the two file dependencies into static
 * fields, and every later instance reuses them. FrameworkInitialize then points the page at that
 * resource, builds the head markup, the post form and the closing markup in that order, registers
 * the dependencies and turns on request validation. The form posts the custgroupname and
 * custgroupdesc fields back to customergroupadd.aspx, where the base class reads them.
 */
#pragma warning disable 1591

namespace ASP {
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class customergroupadd_aspx : global::customergroupadd, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true once the static resource and dependency fields are filled, so the
        /// constructor fills them only on its first run.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public customergroupadd_aspx() {
            this.AppRelativeVirtualPath = "~/customergroupadd.aspx";
            if ((global::ASP.customergroupadd_aspx.@__initialized == false)) {
                global::ASP.customergroupadd_aspx.@__stringResource = this.ReadStringResource();
                string[] fileDependencies = new string[2];
                fileDependencies[0] = "~/customergroupadd.aspx";
                fileDependencies[1] = "~/customergroupadd.aspx.cs";
                global::ASP.customergroupadd_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.customergroupadd_aspx.@__initialized = true;
            }
            // Runs on every instance, outside the one-time block; ScriptTimeout is counted in
            // seconds, so each request gets a very long limit.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlclientForm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            // Assigning the field lets the base class refer to this form as clientForm.
            this.clientForm = @__ctrl;
            @__ctrl.Method = "post";
            // The form's own fields hold no action value and this URL has no query, so a plain
            // submit does not reach the add branch of Page_Load unless action arrives some other
            // way.
            @__ctrl.Action = "customergroupadd.aspx";
            @__ctrl.Name = "clientForm";
            @__ctrl.ID = "clientForm";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The input and textarea names here match the keys that add reads from Request, so
            // renaming one side breaks the save.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    <!-- 客户组 - 客户分组添加-->
	<div class=""dk-xinde"" id=""creat-new-customer-group-add"" style=""display:block;overflow:auto;"">
        
        <div class=""top-title-search"">
            <h1>客户分组 <span>（客户分组查询）</span></h1>
            <div class=""return-btn""><a href=""customergroup.aspx""><span></span>返回</a></div>
        </div><!--top-title-search-->
        
        <div class=""absoluteT_lgR""></div>
        <div class=""new-group-inb"">
            <div class=""group-title"">组建分组</div>
		    <input name=""custgroupname"" type=""text"" oninput=""value=this.value"" onpropertychange=""value=this.value"" onchange=""value=this.value"" placeholder=""输入分组名"">
		    <div class=""desc"">分组描述</div>
		    <textarea class=""j-new-groupDesc""  oninput=""value=this.value"" onpropertychange=""value=this.value"" onchange=""value=this.value"" name=""custgroupdesc"" cols="""" rows="""" placeholder=""请输入分组描述文案""></textarea>

            <p class=""p-new-group-btn""><a class=""j-new-group-creat"">创 建</a></p>

	    </div>
	</div><!-- 客户组 - 客户分组添加-结束-->
	
"));
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.customergroupadd_aspx @__ctrl) {
            // Culture is set before any control is added to the tree.
            this.InitializeCulture();
            
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"<!DOCTYPE html>
<html xmlns=""http://www.w3.org/1999/xhtml"" lang=""en"">
<head id=""Head1""><title>
	客户分组添加
</title><meta id=""metaCharSet"" http-equiv=""Content-Type"" /></head>
<body>
    "));
            // The form is built on its own and inserted between the opening and closing literals,
            // giving the rendered order of head, form, then closing tags.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlclientForm();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
</body>
</html>
"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Relies on the static resource read in the constructor, which has always run before
            // this method.
            this.SetStringResourcePointer(global::ASP.customergroupadd_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.customergroupadd_aspx.@__fileDependencies);
            // With validation on, form values that look like markup make ASP.NET throw when they
            // are read, before add can store them.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -511707810;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

namespace __ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    internal class FastObjectFactory_app_web_customergroupadd_aspx_cdcab7d2 {
        #pragma warning disable 414
        private FastObjectFactory_app_web_customergroupadd_aspx_cdcab7d2() {
        }
        #pragma warning restore 414
        /// <summary>
        /// Returns a new page on each call; the factory itself cannot be created because its
        /// constructor is private.
        /// </summary>
        private static object Create_ASP_customergroupadd_aspx() {
            return new ASP.customergroupadd_aspx();
        }
    }
}
#pragma warning restore 1591
