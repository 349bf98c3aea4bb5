/*
 * Renders the HTML edit form for one staff account held in the inherited userinfo object, writing
 * markup straight to the response and filling each input with the account's current values. The
 * constructor fixes the page's virtual path and script timeout. FrameworkInitialize builds the
 * control tree, which registers __Render__control1 as the page's render delegate, and then turns
 * on request validation. While rendering, usertype decides between a role dropdown and a hidden
 * usertype field, payinfo picks the checked payment radio, and checkright(416) decides whether the
 * two deduction fields are editable or posted as fixed hidden values.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///_manageredit 的类。
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class manageredit_aspx : global::_manageredit, System.Web.IHttpHandler {
        
        #pragma warning disable 219
        
        /// <summary>
        /// Runs once per page instance, before FrameworkInitialize, so the path and timeout are in
        /// place for the rest of the request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public manageredit_aspx() {
            // Ties this handler to the ~/manageredit.aspx path, which relative URLs and the page
            // framework resolve against.
            base.AppRelativeVirtualPath = "~/manageredit.aspx";
            // ScriptTimeout is measured in seconds, so 30000000 allows about 347 days (30,000,000
            // / 86,400) before the request is cut off.
            base.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// The page has no child controls. Its whole output comes from the render delegate set
        /// here, and InitializeCulture runs first so that culture settings are in place before
        /// anything is rendered.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(manageredit_aspx __ctrl) {
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes fixed markup fragments in page order with account values between them. Each value
        /// write must stay between a fragment ending in value=" and the next fragment starting with
        /// the closing quote, or the attribute breaks.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("<table class=\"tbform\">\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t联系人账号\r\n\t\t\t\t\t：</td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t\t<input  type=\"hidden\" value=\"");
            
            #line 61 "manageredit.aspx"
            // The hidden userid field makes the posted form carry the id of the account being
            // edited.
            __w.Write(userinfo.userid);
            
            #line default
            #line hidden
            __w.Write("\" name=\"userid\" >\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t账号\r\n\t\t\t\t\t：</td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t\r\n\t\t\t\t\t\t<input id=\"account\" style=\"width:125px\" type=\"text\" value=\"");
            
            #line 69 "manageredit.aspx"
            __w.Write(userinfo.account);
            
            #line default
            #line hidden
            // The account box is read-only, so its current value is shown and posted but cannot be
            // edited here. The maxlength, minLength, nullable, errMsg and valueType attributes are
            // written into the markup unchanged.
            __w.Write("\" name=\"account\" maxlength=\"64\" minLength=\"1\" nullable=\"false\" errMsg=\"账号\" readonly=\"readonly\" readonly='readonly' style=\'border-width:0px;backgroundcolor =#fff;\'valueType=\"STRING\"><font color=\"red\">*</font> \r\n\t\t\t\t\t    <br />不可修改，需要修改登录账号请联系：000-00000000 \r\n\t\t\t\t\t</td></tr>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t密码<span class=\"STYLE1\">*</span>\r\n\t\t\t\t\t：</td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t\t<input id=\"password\" style=\"width:125px\" type=\"text\" value=\"");
            
            #line 76 "manageredit.aspx"
            // Pre-fills the password box with the stored value, so a submit without edits posts
            // the same password back.
            __w.Write(userinfo.password);
            
            #line default
            #line hidden
            __w.Write("\" name=\"password\"  maxlength=\"30\" minLength=\"4\" nullable=\"false\" errMsg=\"密码\" valueType=\"STRING\"><font color=\"red\">*</font>\r\n\t\t\t\t\t    <br />为了系统安全，密码长度必须八位以上，至少要包含字母和数字，尽量包含大小写字母和数字组合\r\n\t\t\t\t\t</td></tr>\r\n\t\t\t\t\t");
            
            #line 79 "manageredit.aspx"
            // A non-zero usertype gets a role dropdown. A usertype of 0 gets only a hidden field,
            // so this form offers no way to change a type-0 account's role. For example, usertype
            // 6 renders the dropdown with the 6 option selected.
            if (userinfo.usertype != 0) {
            
            #line hidden
            __w.Write("\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t账户类型\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<select name=\"usertype\" id=\"usertype\">\r\n\t\t\t\t\t<option value=\"0\"");
            
            #line 85 "manageredit.aspx"
            // Each option compares usertype with its own value. A usertype outside 0, 6, 1, 2 and
            // 3, such as 4, marks no option selected, and the browser then shows the first option.
            if (userinfo.usertype == 0) {
            
            #line default
            #line hidden
            __w.Write("selected=\"selected\"");
            
            #line 85 "manageredit.aspx"
            }
            
            #line default
            #line hidden
            __w.Write(">管理员</option>\r\n\t\t\t\t\t<option value=\"6\"");
            
            #line 86 "manageredit.aspx"
            if (userinfo.usertype == 6) {
            
            #line default
            #line hidden
            __w.Write("selected=\"selected\"");
            
            #line 86 "manageredit.aspx"
            }
            
            #line default
            #line hidden
            __w.Write(">客户经理</option>\r\n                    <option value=\"1\"");
            
            #line 87 "manageredit.aspx"
            if (userinfo.usertype == 1) {
            
            #line default
            #line hidden
            __w.Write("selected=\"selected\"");
            
            #line 87 "manageredit.aspx"
            }
            
            #line default
            #line hidden
            __w.Write(">业务员</option>\r\n\t\t            <option value=\"2\"");
            
            #line 88 "manageredit.aspx"
            if (userinfo.usertype == 2) {
            
            #line default
            #line hidden
            __w.Write("selected=\"selected\"");
            
            #line 88 "manageredit.aspx"
            }
            
            #line default
            #line hidden
            __w.Write(">客服</option>\r\n\t\t            <option value=\"3\"");
            
            #line 89 "manageredit.aspx"
            if (userinfo.usertype == 3) {
            
            #line default
            #line hidden
            __w.Write("selected=\"selected\"");
            
            #line 89 "manageredit.aspx"
            }
            
            #line default
            #line hidden
            __w.Write(">财务</option>\r\n\t\t           \r\n                    </select>\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\r\n\t\t\t\t\t");
            
            #line 95 "manageredit.aspx"
            } else {
            
            #line default
            #line hidden
            // For type 0 the hidden usertype input posts the unchanged value, so the form still
            // sends a usertype field.
            __w.Write("\r\n       <input id=\"usertype\"  type=\"hidden\" value=\"");
            
            #line 96 "manageredit.aspx"
            __w.Write(userinfo.usertype);
            
            #line default
            #line hidden
            __w.Write("\" name=\"usertype\" >\r\n       ");
            
            #line 97 "manageredit.aspx"
            }
            
            #line default
            #line hidden
            __w.Write("\r\n       <tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t付费方式\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"payinfo\" value=\"0\"  ");
            
            #line 103 "manageredit.aspx"
            // Radio 0 is prepaid and radio 1 is postpaid. A payinfo of any other value checks
            // neither, and because browsers do not submit unchecked radios, no payinfo is posted
            // unless the user picks one.
            if (userinfo.payinfo == 0) {
            
            #line default
            #line hidden
            __w.Write("checked=\"checked\"");
            
            #line 103 "manageredit.aspx"
            }
            
            #line default
            #line hidden
            __w.Write(" >预付费\r\n\t\t\t\t\t<input type=\"radio\" name=\"payinfo\" value=\"1\" ");
            
            #line 104 "manageredit.aspx"
            if (userinfo.payinfo == 1) {
            
            #line default
            #line hidden
            __w.Write("checked=\"checked\"");
            
            #line 104 "manageredit.aspx"
            }
            
            #line default
            #line hidden
            __w.Write(" >后付费\r\n\t\t\t\t</td></tr>\r\n                ");
            
            #line 106 "manageredit.aspx"
            // checkright comes from the base class. When it returns true for 416, the deduction
            // percentage and its starting value are shown as editable inputs filled from userinfo.
            if (base.checkright(416)) {
            
            #line default
            #line hidden
            __w.Write("\r\n                <tr>\r\n\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t    客户扣量百分比\r\n\t\t\t\t    ：</td>\r\n\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t    <input id=\"deduct\" style=\"width:125px\" ty" +
                    "pe=\"text\" name=\"deduct\" value=\"");
            
            #line 112 "manageredit.aspx"
            __w.Write(userinfo.deduct);
            
            #line default
            #line hidden
            // Both deduction inputs are marked nullable="true" with valueType INTEGER and a
            // six-character maxlength.
            __w.Write("\" maxlength=\"6\" minLength=\"0\" nullable=\"true\" errMsg=\"扣量百分比\" valueType=\"INTEGER\"/>\r\n                        \r\n                        客户扣量初始值：<input id=\"deductstart\" style=\"width:60px\" type=\"text\" name=\"deductstart\" value=\"");
            
            #line 114 "manageredit.aspx"
            __w.Write(userinfo.deductstart);
            
            #line default
            #line hidden
            __w.Write("\" maxlength=\"6\" minLength=\"0\" nullable=\"true\" errMsg=\"扣量初始值\" valueType=\"INTEGER\">该员工快速开户时，客户继承该属性\r\n                       \r\n\t\t\t\t    </td>\r\n                    \r\n\t\t\t\t    </tr>\r\n                     ");
            
            #line 119 "manageredit.aspx"
            } else {
            
            #line default
            #line hidden
            // Without the right, hidden defaults are posted instead: deduct 0 and deductstart 50.
            // The form therefore always carries both fields, whatever the account's stored values
            // are.
            __w.Write("<input type=\"hidden\" name=\"deduct\" value=\"0\"  /><input type=\"hidden\" name=\"deductstart" +
                    "\" value=\"50\"  />\r\n       ");
            
            #line 120 "manageredit.aspx"
            }
            
            #line default
            #line hidden
            __w.Write("\r\n\t\t\t\t<tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t联系人\r\n\t\t\t\t\t：</td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t\t<input id=\"realname\" style=\"width:125px\" type=\"text\" value=\"");
            
            #line 125 "manageredit.aspx"
            // HtmlAttributeEncode escapes characters such as quotes and ampersands, so a name
            // containing " is written as &quot; and cannot end the value attribute early.
            __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(userinfo.realname));
            
            #line default
            #line hidden
            __w.Write("\" name=\"realname\" maxlength=\"64\" minLength=\"0\" nullable=\"false\" errMsg=\"公司\" valueType=\"STRING\">\r\n\t\t\t\t\t</td></tr>\r\n\t\t\t\t    <tr>\r\n\t\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t固定电话\r\n\t\t\t\t\t：</td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t\t<input id=\"telephone\"  style=\"width:125px\" type=\"text\" value=\"");
            
            #line 130 "manageredit.aspx"
            __w.Write(userinfo.telephone);
            
            #line default
            #line hidden
            // The regular attribute allows digits, hyphens and both ASCII and full-width
            // parentheses, up to 64 characters, while maxlength limits typing to 32.
            __w.Write("\" name=\"telephone\" maxlength=\"32\" minLength=\"0\" nullable=\"true\" errMsg=\"固定电话\" regula" +
                    "r=\"[\\d\\-\\(\\)\\（\\）]{1,64}\">\r\n\t\t\t\t\t</td></tr>\r\n\t\t\t\t    <tr>\r\n\t\t\t\t\t\t<td height=\"25\" width=\"30%\" cla" +
                    "ss=\"left\" align=\"right\">\r\n\t\t\t\t\t\t手机\r\n\t\t\t\t\t：</td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"l" +
                    "eft\">\r\n\t\t\t\t\t\t<input id=\"mobile\"  value=\"");
            
            #line 133 "manageredit.aspx"
            // The mobile value is attribute-encoded in the same way as realname before it goes
            // into the value attribute.
            __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(userinfo.mobile));
            
            #line default
            #line hidden
            __w.Write("\" name=\"mobile\"  >\r\n\t\t\t\t\t</td></tr>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t腾讯QQ\r\n\t\t\t\t\t：</td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t\t<input id=\"qq\" style=\"width:125px\" type=\"text\" name=\"qq\" value=\"");
            
            #line 138 "manageredit.aspx"
            __w.Write(userinfo.qq);
            
            #line default
            #line hidden
            // The qq and email inputs are written into the same table row.
            __w.Write("\">\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t邮箱\r\n\t\t\t\t\t：</td" +
                    ">\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t\t<input id=\"email\" style=\"width:185p" +
                    "x\" type=\"text\" value=\"");
            
            #line 142 "manageredit.aspx"
            // The email value is attribute-encoded before it goes into the value attribute.
            __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(userinfo.email));
            
            #line default
            #line hidden
            // Closes the email input, then writes the memo row's label cell and the opening
            // textarea tag.
            __w.Write("\" name=\"email\"  >\r\n\t\t\t\t\t</td></tr>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t备注\r\n\t\t\t\t\t：</t" +
                    "d>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t\t<textarea id=\"memo\" style=\"width:250px;height:90px\" type=\"text\" name=\"memo\">");
        }
        
        /// <summary>
        /// Runs early in the page lifecycle, before any page code reads the request, so the
        /// validation turned on here covers later reads.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base framework setup runs first, and the control tree is built on top of it.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            // Marks the request so that its form, query string and cookie collections are checked
            // for markup-like input when they are next read, and a RequestValidationException is
            // thrown on a match.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// The page framework uses this value to identify the page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // A fixed constant, so it stays the same across requests and application restarts.
            return 1153906106;
        }
        
        /// <summary>
        /// Hands the request to the base page, which runs the full lifecycle, including
        /// FrameworkInitialize and the render delegate set above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        #pragma warning restore 1591
    }
}

#pragma warning restore 1591
