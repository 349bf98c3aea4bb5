/*
 * Renders the portal's blank home page through a page class that derives from _Default_Blank and
 * serves requests as an HTTP handler. The first instance constructed loads the string resource and
 * the file dependency list into static fields, and every later instance reuses them.
 * FrameworkInitialize then attaches those resources, installs __Render__control1 as the render
 * delegate and turns on request validation. At render time the delegate writes fixed markup, adds
 * a quota table depending on flags of the user object u, and inserts the announcement list
 * returned by getList.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace ASP
{
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;


    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class default_blank_aspx : _Default_Blank, System.Web.IHttpHandler
    {

        /// <summary>
        /// Set once the static resource and dependency fields are filled, so later constructions
        /// skip reloading them.
        /// </summary>
        private static bool @__initialized;

        private static object @__stringResource;

        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public default_blank_aspx()
        {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Default_Blank.aspx";
            if ((@__initialized == false))
            {
                @__stringResource = this.ReadStringResource();
                // The markup file and its code-behind file are the two dependencies wrapped here
                // and then attached to each instance in FrameworkInitialize.
                dependencies = new string[2];
                dependencies[0] = "~/Default_Blank.aspx";
                dependencies[1] = "~/Default_Blank.aspx.cs";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
            // ScriptTimeout is in seconds and is set on every construction, not only on the first
            // one.
            this.Server.ScriptTimeout = 30000000;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(default_blank_aspx @__ctrl)
        {
            this.InitializeCulture();
            // Output goes through this delegate instead of child controls, so everything the page
            // writes comes from __Render__control1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            @__w.Write("<div align=\"center\">");
            @__w.Write("\r\n\r\n<CENTER id=_ctl0:1@MainPanel>\r\n\r\n</CENTER>\r\n<DIV>\r\n<title>平台门户</title>\r\n<table width=\"860\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n<tbody>\r\n  <tr>\r\n    <td valign=\"top\" align=\"left\"><div class=\"t1\">\r\n" +
                          "            <div style=\"margin-right:0PX;float: right; \">");
            // The quota table is written only when ismms is 0 or 1; any other value leaves the
            // right-hand div empty.
            if ((u.ismms == 0) 
                        || (u.ismms == 1))
            {
                @__w.Write("\r\n                <table width=\"220\" height=\"59\" border=\"1\">\r\n                    <tbody>\r\n                      <tr>\r\n                        <td align=\"center\">可用配额</td>\r\n                        <td align=\"center\" id=\"_ctl0:1@msg\"><span style=\"width:auto; height:auto; line-height:100%; padding:0; border:0 none;\">MM</span><b>" +
                                  "</b>条</td>\r\n                        <td align=\"center\"><div id=\"_ctl0:1@addSMS\"><span style=\"width:auto; height:auto; line-height:100%; padding:0; border:0 none;\">");
                // The exchange link appears only when isqueryvoucher is 1.
                if ((u.isqueryvoucher == 1))
                {
                    @__w.Write("<a id=\"queryExchange\" href=\"#\" class=\"code_style1\">兑换</a>");
                }
                @__w.Write("</span></div></td>\r\n                      </tr>\r\n                      <tr>\r\n                        <td align=\"center\">赠送配额</td>\r\n                        <td align=\"center\"><span style=\"width:auto; height:auto; line-height:100%; padding:0; border:0 none;\">MM</span>" +
                                  "<b>");
                @__w.Write("</b>条</td>\r\n                        <td align=\"center\"><div id=\"_ctl0:1@givingSMS\"><span style=\"width:auto; height:auto; line-height:100%; padding:0; border:0 none;\">");
                if ((((u.isstatus == 2) 
                            || (u.isstatus == 1)) 
                            && ((u.issub == 1) 
                            && (u.issub == 0))))
                {
                    @__w.Write("<a href=\"user_sms_give.aspx\" class=\"code_style1\">赠送</a>");
                }
                @__w.Write("</td>\r\n                  </tr>\r\n                </tbody>\r\n              </table>\r\n              ");
            }
            @__w.Write("\r\n            </div></td>\r\n        <td valign=\"top\" width=\"40%\"><div class=\"newtitle\" style=\"margin-right:0;\">&nbsp;&nbsp;<b>最新公告</b></div>\r\n            <div class=\"newborder\" style=\"margin-right:0;\">\r\n                ");
            // getList output is written as-is, because getList does its own encoding of news
            // titles and content.
            @__w.Write(this.getList());
            @__w.Write("\r\n            </div></td>\r\n      </tr>\r\n    </tbody>\r\n  </table>\r\n</div>\r\n</body>\r\n</html>\r\n\r\n\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Turns on request validation, so form, query string and cookie values read later are
            // checked for markup.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            // Returns a fixed value that identifies this page type and is the same for every
            // instance.
            return 2103191765;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(HttpContext context)
        {
            // Hands the request to the base page, which runs the lifecycle, including Page_Load
            // and then the render delegate.
            base.ProcessRequest(context);
        }
    }
}
