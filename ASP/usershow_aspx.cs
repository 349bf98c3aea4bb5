/*
 * Renders an edit form for one user account, built from the inherited userinfo record, as a single
 * pass of writes to the response. The first construction fills three static fields: the shared
 * markup resource and the file dependency list. FrameworkInitialize, which the page pipeline runs
 * after construction, points the page at that resource, installs __Render__control1 as the render
 * delegate and turns on request validation. The render method alternates fixed markup slices, read
 * from the resource by offset and length, with field values and radio states taken from the
 * record. Some sections depend on checkright permissions or on IsSms, IsMms or IsVms equalling
 * "E", and closing script calls set the initial visibility of dependent inputs.
 */
namespace ASP {
    using System;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI.HtmlControls;
    using System.Xml.XPath;
    
    
    /// <summary>
    /// Page handler for the usershow.aspx address. It inherits the record (userinfo), the
    /// permission check (checkright), the service switches (IsSms, IsMms, IsVms) and the markup
    /// helpers (getUser, getInterface, getPackage and similar) from _usershow, and only adds the
    /// wiring and the rendering that use them.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class usershow_aspx : global::_usershow, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set once the statics below are filled, so later instances skip reading the resource and
        /// building the dependency list again.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Shared handle to the block of fixed page markup. Every WriteUTF8ResourceString call in
        /// the render method reads a slice of it, so it must be set before the first render.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependency list built from the .aspx and .aspx.cs paths. It is attached to each
        /// instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Runs for each request's page instance. It sets the virtual path and the per-instance
        /// timeout every time, but fills the three statics only on the first construction.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public usershow_aspx() {
            string[] dependencies;
            // Virtual path of the page. Links written later, such as the parent-user link, point
            // back to usershow.aspx with a different userid.
            this.AppRelativeVirtualPath = "~/usershow.aspx";
            // After the first instance the flag is true, so this block is skipped and all
            // instances reuse the same resource and dependency objects.
            if ((global::ASP.usershow_aspx.@__initialized == false)) {
                // The resource is read here, before FrameworkInitialize hands it to
                // SetStringResourcePointer. If the order changes, the render method has no markup
                // source.
                global::ASP.usershow_aspx.@__stringResource = this.ReadStringResource();
                // Two entries: the markup file and its code file. A change to either one is
                // tracked through the wrapped list.
                dependencies = new string[2];
                dependencies[0] = "~/usershow.aspx";
                dependencies[1] = "~/usershow.aspx.cs";
                global::ASP.usershow_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set last, so the flag is raised only after both statics have been assigned.
                global::ASP.usershow_aspx.@__initialized = true;
            }
            // Server.ScriptTimeout is measured in seconds. It is assigned on every construction,
            // not only inside the one-time block.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Wires the page for rendering. It prepares culture settings first, then replaces normal
        /// control rendering with the single render method below, so the page has no child controls
        /// and all output comes from that method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.usershow_aspx @__ctrl) {
            // Culture is set up before any rendering, so values written later (numbers such as
            // price or point) are formatted under that culture.
            this.InitializeCulture();
            // Once this delegate is set, rendering the page calls __Render__control1 with the
            // response writer. Markup added outside that method would not appear.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole response in document order. Each WriteUTF8ResourceString(writer,
        /// offset, length, flag) copies fixed markup from the shared resource. The slices are laid
        /// end to end: the first spans 0 to 1581, the next starts at 1581 with length 464 and ends
        /// at 2045, where the following slice starts. Every dynamic write sits between two slices,
        /// so an offset or length can only change together with the resource. The page reads
        /// everything from userinfo and the inherited helpers and assumes userinfo is non-null.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            base.WriteUTF8ResourceString(@__w, 0, 1581, false);
            // For parentuserid 10 nothing is written here. For any other value, for example 25, a
            // link to usershow.aspx?userid=25 appears, reusing this same page for the parent
            // account.
            if (userinfo.parentuserid != 10)
            {
                @__w.Write("&nbsp;&nbsp;[<a href=\"usershow.aspx?userid=");
                // An integer-valued property, so it goes into the link unencoded.
                @__w.Write(userinfo.parentuserid);
                @__w.Write("\">上级信息</a>]");
            }
            base.WriteUTF8ResourceString(@__w, 1581, 464, false);
            // Fills the value of the hidden userid input whose opening tag ends the previous
            // slice. Unlike the text fields below, it is written without HTML encoding.
            @__w.Write(userinfo.userid);
            @__w.Write("\" name=\"userid\" >\r\n\t\t\t\t<tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t账号\r\n\t\t\t\t\t：</td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t\r\n\t\t\t\t\t\t<input id=\"account\" style=\"width:125px\" type=\"text\" value=\"");
            // Text fields go through HttpUtility.HtmlEncode. A quote or angle bracket in the
            // stored value is encoded rather than ending the value attribute early.
            @__w.Write(HttpUtility.HtmlEncode(userinfo.account));
            base.WriteUTF8ResourceString(@__w, 2045, 375, false);
            // The stored password is put into an input's value attribute in encoded form, so it is
            // present in the page source.
            @__w.Write(HttpUtility.HtmlEncode(userinfo.password));
            base.WriteUTF8ResourceString(@__w, 2420, 388, false);
            @__w.Write(HttpUtility.HtmlEncode(userinfo.extno));
            base.WriteUTF8ResourceString(@__w, 2808, 597, false);
            // getCustomGroup returns markup, presumably a select list with the current group
            // chosen. It is written as-is, not encoded.
            @__w.Write(getCustomGroup(userinfo.custgroupid));
            base.WriteUTF8ResourceString(@__w, 3405, 380, false);
            // getUser takes a numeric first argument, 1 here, 3 and 2 below, plus the id stored in
            // the record for that row. Its output is written as markup.
            @__w.Write(getUser(1,userinfo.businessuserid));
            base.WriteUTF8ResourceString(@__w, 3785, 419, false);
            @__w.Write(getUser(3,userinfo.financialuserid));
            base.WriteUTF8ResourceString(@__w, 4204, 406, false);
            @__w.Write(getUser(2,userinfo.serviceuserid));
            base.WriteUTF8ResourceString(@__w, 4610, 305, false);
            @__w.Write(HttpUtility.HtmlEncode(userinfo.company));
            base.WriteUTF8ResourceString(@__w, 4915, 389, false);
            @__w.Write(HttpUtility.HtmlEncode(userinfo.companyAddr));
            base.WriteUTF8ResourceString(@__w, 5304, 373, false);
            @__w.Write(HttpUtility.HtmlEncode(userinfo.manager));
            base.WriteUTF8ResourceString(@__w, 5677, 341, false);
            @__w.Write(HttpUtility.HtmlEncode(userinfo.realname));
            base.WriteUTF8ResourceString(@__w, 6018, 369, false);
            @__w.Write(HttpUtility.HtmlEncode(userinfo.telephone));
            base.WriteUTF8ResourceString(@__w, 6387, 346, false);
            @__w.Write(HttpUtility.HtmlEncode(userinfo.mobile));
            base.WriteUTF8ResourceString(@__w, 6733, 343, false);
            @__w.Write(HttpUtility.HtmlEncode(userinfo.qq));
            base.WriteUTF8ResourceString(@__w, 7076, 335, false);
            @__w.Write(HttpUtility.HtmlEncode(userinfo.email));
            base.WriteUTF8ResourceString(@__w, 7411, 360, false);
            // Encoded into the field that precedes the IP binding radios.
            @__w.Write(HttpUtility.HtmlEncode(userinfo.valiipaddruse));
            base.WriteUTF8ResourceString(@__w, 7771, 386, false);
            // Two-state pattern used throughout: value 0 checks the first radio and value 1 checks
            // the second. For example, valiipaddr 1 skips this block and checks the 'bind' radio
            // below. Any value other than 0 or 1 leaves both radios unchecked.
            if (userinfo.valiipaddr == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\"  />不绑定\r\n\t\t\t\t\t<input type=\"radio\" name=\"valiipaddr\" ");
            if (userinfo.valiipaddr == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"1\" />绑定\r\n\t\t\t\t\t<br />是否进行强制绑定IP，绑定之后，强制使用固定的IP发送，强制继承\r\n\t\t\t\t</td></tr>\r\n\t\t\t\t\t");
            // Only a holder of permission 416 gets the deduct and deductstart inputs. Without it
            // the two fields are not in the form at all, so nothing is posted for them.
            if (checkright(416))
            {
                @__w.Write("\r\n\t\t\t\t    <tr>\r\n\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t    扣量百分比\r\n\t\t\t\t    ：</td>\r\n\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t    <input id=\"deduct\" style=\"width:125px\" type=\"text\" name=\"deduct\" value=\"");
                @__w.Write(userinfo.deduct);
                @__w.Write("\" maxlength=\"6\" minLength=\"0\" nullable=\"true\" errMsg=\"扣量百分比\" valueType=\"INTEGER\"/>\r\n                        扣量初始值：<input id=\"deductstart\" style=\"width:125px\" type=\"text\" name=\"deductstart\" value=\"");
                @__w.Write(userinfo.deductstart);
                @__w.Write("\" maxlength=\"6\" minLength=\"0\" nullable=\"true\" errMsg=\"扣量初始值\" valueType=\"INTEGER\"/>\r\n\t\t\t\t    </td>\r\n                    \r\n\t\t\t\t    </tr>\r\n\t\t\t\t    ");
            }
            @__w.Write("\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t是否支持自动收集号码白名单\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"iscollectwhite\"  ");
            // iscollectwhite drives two things. It picks its own radio, and below, when it is 0,
            // it writes "disabled" on both isusewhite radios, so disabled radios are not
            // submitted. The inline onclick handlers call showusewhite, and the closing script
            // calls showusewhite(1) when the stored value is 1.
            if (userinfo.iscollectwhite == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("  value=\"0\" onclick=\"showusewhite(0);\" />不支持\r\n\t\t\t\t\t<input type=\"radio\" name=\"iscollectwhite\"  ");
            if (userinfo.iscollectwhite == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 8157, 478, false);
            // Each isusewhite radio gets its checked state from isusewhite and its disabled state
            // from iscollectwhite. With isusewhite 1 and iscollectwhite 0, the second radio is
            // written checked and disabled.
            if (userinfo.isusewhite == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            if (userinfo.iscollectwhite == 0)
            {
                @__w.Write("disabled");
            }
            @__w.Write(" />不启用\r\n\t\t\t\t\t<input type=\"radio\" name=\"isusewhite\" value=\"1\" ");
            if (userinfo.isusewhite == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            if (userinfo.iscollectwhite == 0)
            {
                @__w.Write("disabled");
            }
            base.WriteUTF8ResourceString(@__w, 8635, 350, false);
            // showupTime is a string. The IsNullOrEmpty guard comes first, so a null value skips
            // both comparisons, and only the exact strings "0" and "1" check a radio.
            if (!string.IsNullOrEmpty(userinfo.showupTime) && userinfo.showupTime.Equals("0"))
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" />显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"showupTime\" value=\"1\" ");
            if (!string.IsNullOrEmpty(userinfo.showupTime) && userinfo.showupTime.Equals("1"))
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 8985, 335, false);
            // UseBackSeg follows the same 0/1 rule: 0 checks 'not enabled', 1 checks 'enabled'.
            if (userinfo.UseBackSeg == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("/>不启用\r\n\t\t\t\t\t<input type=\"radio\" name=\"useBackSeg\" value=\"1\" ");
            if (userinfo.UseBackSeg == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 9320, 361, false);
            // issub 0 checks 'not supported', 1 checks 'supported'.
            if (userinfo.issub == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" />不支持\r\n\t\t\t\t\t<input type=\"radio\" name=\"issub\" value=\"1\" ");
            if (userinfo.issub == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" />支持\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t<input type=\"hidden\" value=\"1\" name=\"ismms\" />\r\n\t\t\t\t");
            // The MMS choice is shown as radios only when IsMms is "E". Otherwise a hidden input
            // posts ismms as 0 in place of the radios.
            if (IsMms == "E")
            {
                @__w.Write("\r\n\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t是否支持彩信\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n                    <input type=\"radio\" name=\"ismms\" value=\"0\" ");
                if (userinfo.ismms == 0)
                {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write("/>不支持\r\n\t\t\t\t\t<input type=\"radio\" name=\"ismms\" value=\"1\" ");
                if (userinfo.ismms == 1)
                {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write("/>支持\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                ");
            }
            else
            {
                @__w.Write("\r\n                <input type=\"hidden\" name=\"ismms\" value=\"0\" />\r\n                ");
            }
            // Same switch for voice through IsVms. Note that the record property here is Isvms
            // while the posted field name is isvms.
            if (IsVms == "E")
            {
                @__w.Write("\r\n\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t是否支持语音\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n                    <input type=\"radio\" name=\"isvms\" value=\"0\" ");
                if (userinfo.Isvms == 0)
                {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write("/>不支持\r\n\t\t\t\t\t<input type=\"radio\" name=\"isvms\" value=\"1\" ");
                if (userinfo.Isvms == 1)
                {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write("/>支持\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                ");
            }
            else
            {
                @__w.Write("\r\n                <input type=\"hidden\" name=\"isvms\" value=\"0\" />\r\n                ");
            }
            @__w.Write("\r\n\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t是否支持号码下载\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"isdownload\" value=\"0\"  ");
            // isdownload follows the 0/1 rule.
            if (userinfo.isdownload == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" />不支持\r\n\t\t\t\t\t<input type=\"radio\" name=\"isdownload\" value=\"1\"  ");
            if (userinfo.isdownload == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" />支持\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t\r\n\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t付费方式\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"payinfo\" value=\"0\"  ");
            // payinfo 0 checks prepaid and 1 checks postpaid. The same value later decides whether
            // the message totals block is written.
            if (userinfo.payinfo == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" >预付费\r\n\t\t\t\t\t<input type=\"radio\" name=\"payinfo\" value=\"1\" ");
            if (userinfo.payinfo == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" >后付费  \r\n\t\t\t\t</td></tr>\r\n\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t是否支持查看状态报告\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t    <input type=\"radio\" name=\"isstatus\" ");
            // isstatus has three states, 0, 1 and 2, each checking one of three radios. The third
            // radio's label is in the resource slice that follows.
            if (userinfo.isstatus == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />不显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"isstatus\" ");
            if (userinfo.isstatus == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"1\" />只显示提交失败为发送失败状态\r\n\t\t\t\t\t<input type=\"radio\" name=\"isstatus\" ");
            if (userinfo.isstatus == 2)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 9681, 827, false);
            // charge 0 checks the first radio, and the isshow span holding the isrestore radios is
            // written with display:none. With charge 1 the span is visible. The inline onclick
            // handlers call showres to toggle it on the client.
            if (userinfo.charge == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(">提交量  \r\n\t\t\t\t\t<input type=\"radio\" name=\"charge\" value=\"1\" onclick=\"showres(1)\" ");
            if (userinfo.charge == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" >成功量\r\n\t\t\t\t\t<span id=\"isshow\" style=\"");
            if (userinfo.charge == 0)
            {
                @__w.Write("display:none;");
            }
            @__w.Write("color:Blue;\" > 是否自动返还：<input type=\"radio\" name=\"isrestore\" ");
            // isrestore is rendered inside the isshow span. Its radios are posted whatever the
            // span's visibility, since hidden elements are still submitted.
            if (userinfo.isrestore == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />不自动返还\r\n\t\t\t\t\t<input type=\"radio\" name=\"isrestore\" ");
            if (userinfo.isrestore == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"1\" />自动返还\r\n\t\t\t\t\t</span>\r\n\t\t\t\t</td></tr>\r\n\t\t\t\t\r\n                <tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t是否显示扣量数据\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"showdedcutes\" ");
            // showdedcutes 0 checks 'show' and 1 checks the second option.
            if (userinfo.showdedcutes == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"showdedcutes\" ");
            if (userinfo.showdedcutes == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 10508, 325, false);
            // dedcutescont 0 checks 'use default' and 1 checks the alternative.
            if (userinfo.dedcutescont == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />采用默认\r\n\t\t\t\t\t<input type=\"radio\" name=\"dedcutescont\" ");
            if (userinfo.dedcutescont == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 10833, 350, false);
            if (!string.IsNullOrEmpty(userinfo.showupTime) && userinfo.showupTime.Equals("0"))
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" />显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"showupTime\" value=\"1\" ");
            if (!string.IsNullOrEmpty(userinfo.showupTime) && userinfo.showupTime.Equals("1"))
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" />不显示\r\n\t\t\t\t\t<br />客户查询状态的时候，能够显示报告回执时间\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t\r\n\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t是否失败补发\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t    <input type=\"radio\" name=\"isresend\"");
            if (userinfo.isresend == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("  checked=\"checked\" value=\"0\" />不支持\r\n\t\t\t\t\t<input type=\"radio\" name=\"isresend\"");
            if (userinfo.isresend == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 11183, 324, false);
            // islongsms follows the 0/1 rule.
            if (userinfo.islongsms == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" />不支持\r\n\t\t\t\t\t<input type=\"radio\" name=\"islongsms\" value=\"1\"");
            if (userinfo.islongsms == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" />支持\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t是否接收短信\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t    <input type=\"radio\" name=\"iscall\" ");
            // iscall is compared as a string with ==, which compares text in C#. Only "0" or "1"
            // checks a radio, and null checks neither.
            if (userinfo.iscall == "0")
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />不接受\r\n\t\t\t\t\t<input type=\"radio\" name=\"iscall\" value=\"1\"");
            if (userinfo.iscall == "1")
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 11507, 351, false);
            // isaudit 0 checks 'no review' and hides the showaudit span. isaudit 1 shows it. The
            // span holds auditnum and the accumulate options.
            if (userinfo.isaudit == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\"  onclick=\"showaud(0)\" />不审核\r\n\t\t\t\t\t<input type=\"radio\" name=\"isaudit\" ");
            if (userinfo.isaudit == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"1\" onclick=\"showaud(1)\" />审核\r\n\t\t\t\t\t<span id=\"showaudit\" style=\"");
            if (userinfo.isaudit == 0)
            {
                @__w.Write("display:none;");
            }
            @__w.Write("color:Blue;\"> <br />审核条数：<input type=\"text\" id=\"auditnum\" style=\"width:60px;\" name=\"auditnum\" value=\"");
            // A numeric value written unencoded into the auditnum value attribute.
            @__w.Write(userinfo.auditnum);
            @__w.Write("\" /><font color=\"red\">该用户单次提交短信条数大于审核条数时就需要等待审核后才能发送</font><br />是否累计审核：<input type=\"radio\" ");
            // isaccumulate picks its radio and, when 0, hides the showacc element with the
            // accumulate count and time inputs. The onclick handlers call showaccu to toggle it.
            if (userinfo.isaccumulate == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" name=\"isaccumulate\" onclick=\"showaccu(0)\" value=\"0\"  />否\r\n\t\t\t\t\t<input type=\"radio\" name=\"isaccumulate\" ");
            if (userinfo.isaccumulate == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"1\" onclick=\"showaccu(1)\" />是  <font color=\"red\">用于客户每次提交几条的情况</font><a id=\"showacc\" style=\"");
            if (userinfo.isaccumulate == 0)
            {
                @__w.Write("display:none;");
            }
            @__w.Write("color:Blue;\"><br />累计条数：<input type=\"text\" id=\"accumulate\" style=\"width:60px;\" name=\"accumulate\" value=\"");
            // Numeric accumulate settings written directly into their input values.
            @__w.Write(userinfo.accumulate);
            @__w.Write("\" /> 累计时间：<input type=\"text\" id=\"previoustime\" style=\"width:60px;\" name=\"previoustime\" value=\"");
            @__w.Write(userinfo.previoustime);
            base.WriteUTF8ResourceString(@__w, 11858, 399, false);
            // subpackage is written unencoded into the markup that surrounds it in the resource.
            @__w.Write(userinfo.subpackage);
            base.WriteUTF8ResourceString(@__w, 12257, 394, false);
            // From here a run of flag pairs each follows the 0/1 rule, with the field label and
            // the second radio's tail held in the resource slices between them.
            if (userinfo.isshowinterface == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("  value=\"0\" />不显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"isshowinterface\"  ");
            if (userinfo.isshowinterface == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 12651, 384, false);
            if (userinfo.isbtnfilter == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("  value=\"0\" />否\r\n\t\t\t\t\t<input type=\"radio\" name=\"isbtnfilter\" ");
            if (userinfo.isbtnfilter == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 13035, 349, false);
            if (userinfo.isbtnsecfilter == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />否\r\n\t\t\t\t\t<input type=\"radio\" name=\"isbtnsecfilter\" ");
            if (userinfo.isbtnsecfilter == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 13384, 466, false);
            if (userinfo.isbtnsame == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("  value=\"0\" />否\r\n\t\t\t\t\t<input type=\"radio\" name=\"isbtnsame\" ");
            if (userinfo.isbtnsame == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 13850, 359, false);
            if (userinfo.isqueryphone == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("  value=\"0\" />不支持\r\n\t\t\t\t\t<input type=\"radio\" name=\"isqueryphone\" ");
            if (userinfo.isqueryphone == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 14209, 367, false);
            if (userinfo.isqueryvoucher == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("  value=\"0\" />不支持\r\n\t\t\t\t\t<input type=\"radio\" name=\"isqueryvoucher\" ");
            if (userinfo.isqueryvoucher == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 14576, 359, false);
            // The See* and Show* flags below all use 0 to check 'do not show' and 1 to check
            // 'show'.
            if (userinfo.SeeOperater == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />不显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"seeOperater\" ");
            if (userinfo.SeeOperater == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 14935, 369, false);
            if (userinfo.SeeVoucherMark == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />不显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"seeVoucherMark\" ");
            if (userinfo.SeeVoucherMark == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 15304, 336, false);
            if (userinfo.SeeRealname == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />不显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"seeRealname\" ");
            if (userinfo.SeeRealname == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 15640, 343, false);
            if (userinfo.SeeSubmitRe == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />不显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"SeeSubmitRe\" ");
            if (userinfo.SeeSubmitRe == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 15983, 347, false);
            if (userinfo.SeeSendRe == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />不显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"SeeSendRe\" ");
            if (userinfo.SeeSendRe == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 16330, 343, false);
            if (userinfo.ShowPU == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />不显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"showPU\" ");
            if (userinfo.ShowPU == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 16673, 358, false);
            if (userinfo.ShowBU == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />不显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"showBU\" ");
            if (userinfo.ShowBU == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"1\" />显示\r\n\t\t\t\t\t<font color=\"red\">表示在客户端是否业务员的姓名和联系电话</font>\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\r\n\t\t\t\t\t<input type=\"hidden\" value=\"0\" name=\"isreissue\" />\r\n\t\t\t\t\t\r\n\t\t\t\t\t");
            // The totals appear only for payinfo 0. Remaining messages are computed, not stored:
            // with point 1000 and isusedpoint 250 the page shows 1000 total and 750 remaining. A
            // postpaid record (payinfo 1) shows neither row.
            if (userinfo.payinfo == 0)
            {
                @__w.Write("\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t    短信总数\r\n\t\t\t\t\t    ：</td>\r\n\t\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">");
                @__w.Write(userinfo.point);
                @__w.Write("\r\n\t\t\t\t\t\t    条\r\n\t\t\t\t\t    </td></tr>\r\n\t\t\t\t\t    <tr>\r\n\t\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t    剩余短信\r\n\t\t\t\t\t    ：</td>\r\n\t\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">");
                @__w.Write(userinfo.point - userinfo.isusedpoint);
                @__w.Write("\r\n\t\t\t\t\t\t    条\r\n\t\t\t\t\t    </td>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t\t");
            }
            // When SMS is enabled, the price input is completed from the resource slice and the
            // record's price. Otherwise a hidden price of 0 is posted.
            if (IsSms == "E")
            {
                base.WriteUTF8ResourceString(@__w, 17031, 288, false);
                @__w.Write(userinfo.price);
                @__w.Write("\" valueType=\"FLOAT\">分 <font color=\"red\">*</font>\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                ");
            }
            else
            {
                @__w.Write("\r\n                <input type=\"hidden\" name=\"price\" value=\"0\" />\r\n                ");
            }
            // Same pattern for mmsprice, switched by IsMms.
            if (IsMms == "E")
            {
                base.WriteUTF8ResourceString(@__w, 17319, 305, false);
                @__w.Write(userinfo.mmsprice);
                @__w.Write("\" valueType=\"FLOAT\">分 <font color=\"red\">*</font>\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                ");
            }
            else
            {
                @__w.Write("\r\n                <input type=\"hidden\" name=\"mmsprice\" value=\"0\" />\r\n                ");
            }
            // Same pattern for vmsprice, switched by IsVms, using the Vmsprice property.
            if (IsVms == "E")
            {
                base.WriteUTF8ResourceString(@__w, 17624, 305, false);
                @__w.Write(userinfo.Vmsprice);
                @__w.Write("\" valueType=\"FLOAT\">分 <font color=\"red\">*</font>\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                ");
            }
            else
            {
                @__w.Write("\r\n                <input type=\"hidden\" name=\"vmsprice\" value=\"0\" />\r\n                ");
            }
            @__w.Write("\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t        <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t        短信长度\r\n\t\t\t\t        ：</td>\r\n\t\t\t\t        <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t        <input id=\"smslong\" style=\"width:40px\" value=\"");
            // smslong and, in the next write, Priority are numeric values written unencoded into
            // their inputs.
            @__w.Write(userinfo.smslong);
            base.WriteUTF8ResourceString(@__w, 17929, 536, false);
            @__w.Write(userinfo.Priority);
            base.WriteUTF8ResourceString(@__w, 18465, 405, false);
            // The order is reversed here. The first radio is value 1 (enabled) and the second is
            // value 0, so UseBlack 1 checks the first one.
            if (userinfo.UseBlack == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("  value=\"1\" />启用\r\n\t\t\t\t\t        <input type=\"radio\" name=\"useBlack\"  ");
            if (userinfo.UseBlack == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 18870, 334, false);
            // UseForceInterface and UseForceInterface2 use the same reversed order, with 1
            // checking the first radio.
            if (userinfo.UseForceInterface == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"1\" />启用\r\n\t\t\t\t\t        <input type=\"radio\" name=\"useForceInterface\" ");
            if (userinfo.UseForceInterface == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 19204, 554, false);
            if (userinfo.UseForceInterface2 == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"1\" />启用\r\n\t\t\t\t\t        <input type=\"radio\" name=\"useForceInterface2\" ");
            if (userinfo.UseForceInterface2 == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 19758, 609, false);
            // UseMobileArea returns to the usual order, with 0 checking 'no'.
            if (userinfo.UseMobileArea == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />否\r\n\t\t\t\t\t        <input type=\"radio\" name=\"useMobileArea\" ");
            if (userinfo.UseMobileArea == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 20367, 533, false);
            // MinNum and MaxNum fill two numeric inputs separated by a resource slice.
            @__w.Write(userinfo.MinNum);
            base.WriteUTF8ResourceString(@__w, 20900, 503, false);
            @__w.Write(userinfo.MaxNum);
            base.WriteUTF8ResourceString(@__w, 21403, 509, false);
            // sendForceSign 0 checks 'no' and 1 checks 'yes'.
            if (userinfo.sendForceSign == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />否\r\n\t\t\t\t\t        <input type=\"radio\" name=\"sendForceSign\" ");
            if (userinfo.sendForceSign == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 21912, 469, false);
            // Encoded, so signature text containing quotes or brackets stays inside its input.
            @__w.Write(HttpUtility.HtmlEncode(userinfo.forceSign));
            base.WriteUTF8ResourceString(@__w, 22381, 517, false);
            if (userinfo.MustSign == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"0\" />否\r\n\t\t\t\t\t        <input type=\"radio\" name=\"mustSign\" ");
            if (userinfo.MustSign == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 22898, 456, false);
            // sendForceSignLocs has three states: 0 is 'any position', 1 is 'trailing', and the
            // third radio (value 2) is labelled in the next slice.
            if (userinfo.sendForceSignLocs == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("  value=\"0\" />任意位置签名\r\n\t\t\t\t        <input type=\"radio\" name=\"sendForceSignLocs\" ");
            if (userinfo.sendForceSignLocs == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"1\" />后置签名\r\n\t\t\t\t        <input type=\"radio\" name=\"sendForceSignLocs\" ");
            if (userinfo.sendForceSignLocs == 2)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 23354, 536, false);
            // sendForceSignAuto 0 checks 'no automatic adjustment' and 1 checks the other radio.
            if (userinfo.sendForceSignAuto == 0)
            {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("  value=\"0\" />不自动调节\r\n\t\t\t\t        <input type=\"radio\" name=\"sendForceSignAuto\" ");
            if (userinfo.sendForceSignAuto == 1)
            {
                @__w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(@__w, 23890, 494, false);
            // Written inside a textarea. Encoding keeps a stored '</textarea>' from ending the
            // element early.
            @__w.Write(HttpUtility.HtmlEncode(userinfo.Remark));
            @__w.Write("</textarea>\r\n\t\t\t\t        </td>\r\n\t\t\t\t    </tr>\r\n                    \r\n\t\t\t\t    ");
            // With permission 41001 the report and reply settings are editable as radios and URL
            // inputs. Without it the same three fields are still posted, as hidden inputs holding
            // the stored values, so a submit keeps them as they were.
            if (checkright(41001))
            {
                @__w.Write("\r\n                <tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t报告上行获取方式\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"getreportmotype\" ");
                if (userinfo.getreportmotype == 0)
                {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write("  value=\"0\" />主动获取\r\n\t\t\t\t\t<input type=\"radio\" name=\"getreportmotype\" ");
                if (userinfo.getreportmotype == 1)
                {
                    @__w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(@__w, 24384, 370, false);
                // The report URL is encoded into the input value taken from the surrounding
                // resource markup.
                @__w.Write(HttpUtility.HtmlEncode(userinfo.reporturls));
                base.WriteUTF8ResourceString(@__w, 24754, 357, false);
                @__w.Write(HttpUtility.HtmlEncode(userinfo.mourls));
                @__w.Write("\" name=\"mourls\"  maxlength=\"512\" nullable=\"false\" errMsg=\"推送上行地址\" valueType=\"STRING\" />\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                ");
            }
            else
            {
                // The encoded stored values ride along in hidden inputs so the posted form always
                // contains getreportmotype, reporturls and mourls.
                @__w.Write("  \r\n                  <tr>\r\n                  <td colspan=\"2\">\r\n                  <input type=\"hidden\" name=\"getreportmotype\" id=\"getreportmotype\"  value=\"");
                @__w.Write(userinfo.getreportmotype);
                @__w.Write("\" />\r\n                  <input type=\"hidden\" name=\"reporturls\" id=\"reporturls\"  value=\"");
                @__w.Write(HttpUtility.HtmlEncode(userinfo.reporturls));
                @__w.Write("\" />\r\n                  <input type=\"hidden\" name=\"mourls\" id=\"mourls\"  value=\"");
                @__w.Write(HttpUtility.HtmlEncode(userinfo.mourls));
                @__w.Write("\" />\r\n                  </td>\r\n                  </tr>\r\n                  ");
            }
            // With permission 41081 the four minimum-send options are rendered from the record.
            // Without it a fixed 501-byte slice is written, read with the last flag set to true,
            // in place of the whole block.
            if (checkright(41081))
            {
                base.WriteUTF8ResourceString(@__w, 25111, 362, false);
                // minsendused, minsendsorts, minsendwaits and minsenddedcut each follow the 0/1
                // rule. minsendnum is written as a number between them.
                if (userinfo.minsendused == 0)
                {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsendused\" value=\"1\" ");
                if (userinfo.minsendused == 1)
                {
                    @__w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(@__w, 25473, 584, false);
                @__w.Write(userinfo.minsendnum);
                base.WriteUTF8ResourceString(@__w, 26057, 695, false);
                if (userinfo.minsendsorts == 0)
                {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write(" />不允许\r\n                            <input type=\"radio\" name=\"minsendsorts\" value=\"1\" ");
                if (userinfo.minsendsorts == 1)
                {
                    @__w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(@__w, 26752, 595, false);
                if (userinfo.minsendwaits == 0)
                {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsendwaits\" value=\"1\" ");
                if (userinfo.minsendwaits == 1)
                {
                    @__w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(@__w, 27347, 601, false);
                if (userinfo.minsenddedcut == 0)
                {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsenddedcut\" value=\"1\" ");
                if (userinfo.minsenddedcut == 1)
                {
                    @__w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(@__w, 27948, 733, false);
            }
            else
            {
                base.WriteUTF8ResourceString(@__w, 28681, 501, true);
            }
            // With permission 41082 the stored mobilemaxsend is editable, and 0 means unlimited
            // per the label. Without it the hidden input posts 0 regardless of the stored value.
            if (checkright(41082))
            {
                base.WriteUTF8ResourceString(@__w, 29182, 302, false);
                @__w.Write(userinfo.mobilemaxsend);
                @__w.Write("\" maxlength=\"10\" minLength=\"1\" nullable=\"true\" errMsg=\"每个号码每天提交次数不超过\" valueType=\"INTEGER\" />\r\n                    0表示提交无限制\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                  ");
            }
            else
            {
                @__w.Write(" \r\n                  <tr>\r\n                  <td colspan=\"2\">\r\n                   <input type=\"hidden\" name=\"mobilemaxsend\" value=\"0\" />\r\n                   </td>\r\n                   </tr>\r\n                  ");
            }
            @__w.Write("\r\n\r\n\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t        <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t        短信通道组\r\n\t\t\t\t        ：</td>\r\n\t\t\t\t        <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t        ");
            // The assigned group is shown as returned text, not as an input.
            @__w.Write(GetInterfaceGroupName(userinfo.interfaceGroupId));
            @__w.Write("\r\n\t\t\t\t        </td>\r\n\t\t\t\t    </tr>\r\n\t\t\t\t\t");
            // The SMS channel table calls getInterface with a row selector in the order 1, 5, 4,
            // 2, 3, matching the labelled carrier rows, and a second argument of 0. The MMS and
            // voice tables below repeat the same rows with 1 and 2.
            if (IsSms == "E")
            {
                base.WriteUTF8ResourceString(@__w, 29484, 379, false);
                @__w.Write(getInterface(1,0));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">电信灵通</td>\r\n\t\t\t\t            <td align=\"left\">");
                @__w.Write(getInterface(5,0));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">电信CDMA</td>\r\n\t\t\t\t            <td align=\"left\">");
                @__w.Write(getInterface(4,0));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">移动</td>\r\n\t\t\t\t            <td align=\"left\">");
                @__w.Write(getInterface(2,0));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">联通</td>\r\n\t\t\t\t            <td align=\"left\">");
                @__w.Write(getInterface(3,0));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            </table>\r\n\t\t\t\t\t        \r\n\t\t\t\t        </td>\r\n\t\t\t\t    </tr>\r\n\t\t\t\t    ");
            }
            if (IsMms == "E")
            {
                @__w.Write("\r\n\t\t\t\t    <tr>\r\n\t\t\t\t        <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t        彩信通道组\r\n\t\t\t\t        ：</td>\r\n\t\t\t\t        <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t        ");
                // The MMS table is headed by the name of interfaceMMSGroupId and uses second
                // argument 1.
                @__w.Write(GetInterfaceGroupName(userinfo.interfaceMMSGroupId));
                base.WriteUTF8ResourceString(@__w, 29863, 402, false);
                @__w.Write(getInterface(1,1));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">电信灵通</td>\r\n\t\t\t\t            <td align=\"left\">");
                @__w.Write(getInterface(5,1));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">电信CDMA</td>\r\n\t\t\t\t            <td align=\"left\">");
                @__w.Write(getInterface(4,1));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">移动</td>\r\n\t\t\t\t            <td align=\"left\">");
                @__w.Write(getInterface(2,1));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">联通</td>\r\n\t\t\t\t            <td align=\"left\">");
                @__w.Write(getInterface(3,1));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            </table>\r\n\t\t\t\t\t        \r\n\t\t\t\t        </td>\r\n\t\t\t\t    </tr>\r\n                    ");
            }
            if (IsVms == "E")
            {
                @__w.Write("\r\n                  <tr>\r\n\t\t\t\t        <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t        语音通道组\r\n\t\t\t\t        ：</td>\r\n\t\t\t\t        <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t        ");
                // The voice table is headed by the name of InterfacevmsGroupId and uses second
                // argument 2.
                @__w.Write(GetInterfaceGroupName(userinfo.InterfacevmsGroupId));
                base.WriteUTF8ResourceString(@__w, 30265, 402, false);
                @__w.Write(getInterface(1,2));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">电信灵通</td>\r\n\t\t\t\t            <td align=\"left\">");
                @__w.Write(getInterface(5,2));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">电信CDMA</td>\r\n\t\t\t\t            <td align=\"left\">");
                @__w.Write(getInterface(4,2));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">移动</td>\r\n\t\t\t\t            <td align=\"left\">");
                @__w.Write(getInterface(2,2));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">联通</td>\r\n\t\t\t\t            <td align=\"left\">");
                @__w.Write(getInterface(3,2));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            </table>\r\n\t\t\t\t\t        \r\n\t\t\t\t        </td>\r\n\t\t\t\t    </tr>\r\n                  ");
            }
            // The package group section needs permission 300105. getPackage is called with 0, 1
            // and 2 for the rows labelled SMS, MMS and voice.
            if (checkright(300105))
            {
                @__w.Write("\r\n                  <tr>\r\n\t\t\t\t        <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t        充值套餐组\r\n\t\t\t\t        ：</td>\r\n\t\t\t\t        <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t        ");
                @__w.Write(GetPackagesGroupName(userinfo.packageGroupId));
                base.WriteUTF8ResourceString(@__w, 30667, 402, false);
                @__w.Write(getPackage(0));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">彩信</td>\r\n\t\t\t\t            <td align=\"left\">");
                @__w.Write(getPackage(1));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">语音</td>\r\n\t\t\t\t            <td align=\"left\">");
                @__w.Write(getPackage(2));
                @__w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            </table>\r\n\t\t\t\t\t        \r\n\t\t\t\t        </td>\r\n\t\t\t\t    </tr>\r\n                ");
            }
            base.WriteUTF8ResourceString(@__w, 31069, 374, false);
            // The raw userid query value sits in a JavaScript string inside an HTML attribute, so
            // it is encoded twice. JavaScriptStringEncode escapes quotes and backslashes for the
            // script, then HtmlAttributeEncode escapes it for the attribute. A missing userid
            // becomes an empty string.
            @__w.Write(HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Request["userid"])));
            @__w.Write("');\" value=\"清空\" /><br/>\r\n                            <div class=\"imgInfo\">");
            // ImgUnfoHtml is written as ready-made markup without encoding.
            @__w.Write(ImgUnfoHtml);
            base.WriteUTF8ResourceString(@__w, 31443, 359, false);
            @__w.Write(HttpUtility.HtmlEncode(userinfo.Remark));
            @__w.Write("</textarea>\r\n\t\t\t\t        </td>\r\n\t\t\t\t    </tr>\r\n\r\n\t\t\t\t    ");
            if (checkright(41001))
            {
                @__w.Write("\r\n                <tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t报告上行获取方式\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"getreportmotype\" ");
                if (userinfo.getreportmotype == 0)
                {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write("  value=\"0\" />主动获取\r\n\t\t\t\t\t<input type=\"radio\" name=\"getreportmotype\" ");
                if (userinfo.getreportmotype == 1)
                {
                    @__w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(@__w, 31802, 365, false);
                @__w.Write(HttpUtility.HtmlEncode(userinfo.reporturls));
                base.WriteUTF8ResourceString(@__w, 32167, 355, false);
                @__w.Write(HttpUtility.HtmlEncode(userinfo.mourls));
                @__w.Write("\" name=\"mourls\"  maxlength=\"512\" nullable=\"true\" errMsg=\"推送上行地址\" valueType=\"STRING\" />\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                ");
            }
            else
            {
                @__w.Write("  \r\n                  <tr>\r\n                  <td colspan=\"2\">\r\n                  <input type=\"hidden\" name=\"getreportmotype\" id=\"Hidden1\"  value=\"");
                @__w.Write(userinfo.getreportmotype);
                @__w.Write("\" />\r\n                  <input type=\"hidden\" name=\"reporturls\" id=\"Hidden2\"  value=\"");
                @__w.Write(HttpUtility.HtmlEncode(userinfo.reporturls));
                @__w.Write("\" />\r\n                  <input type=\"hidden\" name=\"mourls\" id=\"Hidden3\"  value=\"");
                @__w.Write(HttpUtility.HtmlEncode(userinfo.mourls));
                @__w.Write("\" />\r\n                  </td>\r\n                  </tr>\r\n                  ");
            }
            if (checkright(41081))
            {
                base.WriteUTF8ResourceString(@__w, 32522, 362, false);
                if (userinfo.minsendused == 0)
                {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsendused\" value=\"1\" ");
                if (userinfo.minsendused == 1)
                {
                    @__w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(@__w, 32884, 579, false);
                @__w.Write(userinfo.minsendnum);
                base.WriteUTF8ResourceString(@__w, 33463, 695, false);
                if (userinfo.minsendsorts == 0)
                {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write(" />不允许\r\n                            <input type=\"radio\" name=\"minsendsorts\" value=\"1\" ");
                if (userinfo.minsendsorts == 1)
                {
                    @__w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(@__w, 34158, 595, false);
                if (userinfo.minsendwaits == 0)
                {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsendwaits\" value=\"1\" ");
                if (userinfo.minsendwaits == 1)
                {
                    @__w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(@__w, 34753, 601, false);
                if (userinfo.minsenddedcut == 0)
                {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsenddedcut\" value=\"1\" ");
                if (userinfo.minsenddedcut == 1)
                {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write("/>启用\r\n                            <br />\r\n                            <span class=\"tip\">客户提的数据包小于起发量是否启用扣量，扣量后少于起发量会按起发量扣</span>\r\n                        </td>\r\n                    </tr>\r\n\r\n                  ");
            }
            else
            {
                base.WriteUTF8ResourceString(@__w, 35354, 501, true);
            }
            if (checkright(41082))
            {
                base.WriteUTF8ResourceString(@__w, 35855, 294, false);
                @__w.Write(userinfo.mobilemaxsend);
                @__w.Write("\" maxlength=\"10\" minLength=\"1\" nullable=\"true\" errMsg=\"每个号码每天提交次数不超过\" valueType=\"INTEGER\" />\r\n                    0表示提交无限制\r\n                    \r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                  ");
            }
            else
            {
                @__w.Write(" \r\n                  <tr>\r\n                  <td colspan=\"2\">\r\n                   <input type=\"hidden\" name=\"mobilemaxsend\" value=\"0\" />\r\n                   </td>\r\n                   </tr>\r\n                  ");
            }
            // The white-list routing group for SMS needs both permission 41002 and SMS enabled. If
            // either is missing, the row and its field are left out.
            if (checkright(41002) && IsSms == "E")
            {
                @__w.Write("\r\n\t\t\t\t<tr>\r\n\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t    短信白名单分流通道组\r\n\t\t\t\t    ：</td>\r\n\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t        ");
                // getInterfacesGroups takes a kind (0 here, 1 and 2 below), the form field name to
                // emit, and the current group id to preselect.
                @__w.Write(getInterfacesGroups(0, "interfaceSmsWhiteGroupId", userinfo.interfaceSmsWhiteGroupId));
                @__w.Write("\r\n\t\t\t\t    </td>\r\n\t\t\t\t</tr>\r\n                ");
            }
            if (checkright(41003) && IsMms == "E")
            {
                @__w.Write("\r\n\t\t\t\t<tr>\r\n\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t    彩信白名单分流通道组\r\n\t\t\t\t    ：</td>\r\n\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t        ");
                @__w.Write(getInterfacesGroups(1, "interfaceMmsWhiteGroupId", userinfo.interfaceMmsWhiteGroupId));
                @__w.Write("\r\n\t\t\t\t    </td>\r\n\t\t\t\t</tr>\r\n                ");
            }
            if (checkright(41004) && IsVms == "E")
            {
                @__w.Write("\r\n\t\t\t\t<tr>\r\n\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t    语音白名单分流通道组\r\n\t\t\t\t    ：</td>\r\n\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t        ");
                @__w.Write(getInterfacesGroups(2, "interfaceVmsWhiteGroupId", userinfo.interfaceVmsWhiteGroupId));
                @__w.Write("\r\n\t\t\t\t    </td>\r\n\t\t\t\t</tr>\r\n                ");
            }
            // setfocussignsort is editable only with permission 41005. Otherwise a hidden input
            // posts 0.
            if (checkright(41005))
            {
                @__w.Write("\r\n                <tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\"><b>短信是否按签名内容分流：</b></td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" value=\"0\" ");
                if (userinfo.setfocussignsort == 0)
                {
                    @__w.Write(" checked=\"checked\"");
                }
                @__w.Write(" name=\"setfocussignsort\" />不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1\" ");
                if (userinfo.setfocussignsort == 1)
                {
                    @__w.Write(" checked=\"checked\"");
                }
                @__w.Write(" name=\"setfocussignsort\" />启用\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t<tr>\r\n\t\t\t\t    <td></td>\r\n\t\t\t\t    <td><font color=\"red\">*</font>如果启用短信按签名内容分流，则根据通道配置的签名进行通道分流，这个时候请注意配置，否则会选择最后通道进行分流</td>\r\n\t\t\t\t</tr>\r\n                ");
            }
            else
            {
                @__w.Write("\r\n                <input type=\"hidden\" value=\"0\" name=\"setfocussignsort\" />\r\n                ");
            }
            @__w.Write("\r\n                \r\n                <tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t用户类型\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n                    <input type=\"radio\" name=\"userdefinetype\" value=\"0\" ");
        // The user type radios use inline conditionals. userdefinetype 0 checks 'member', 1 checks
        // the second option, and any other value checks neither.
        @__w.Write(userinfo.userdefinetype==0?"checked=\"checked\"":"");
            @__w.Write(" />会员用户\r\n\t\t\t\t\t<input type=\"radio\" name=\"userdefinetype\" value=\"1\" ");
        @__w.Write(userinfo.userdefinetype==1?"checked=\"checked\"":"");
            base.WriteUTF8ResourceString(@__w, 36149, 549, false);
            // This userid lands inside script rather than an attribute, so only JavaScript string
            // encoding is applied.
            @__w.Write(HttpUtility.JavaScriptStringEncode(Request["userid"]));
            base.WriteUTF8ResourceString(@__w, 36698, 3290, false);
            // Each conditional call below runs once the page's static script has defined the
            // helpers, so the client display matches the stored record. For example, isrestore 1
            // emits showrestore(1).
            if (userinfo.isrestore == 1)
            {
                @__w.Write("\r\nshowrestore(1);\r\n");
            }
            base.WriteUTF8ResourceString(@__w, 39988, 1349, true);
            // isstatus 0 emits showcharge(0), and iscollectwhite 1 emits showusewhite(1), which
            // pairs with the disabled attributes written server-side when it is 0.
            if (userinfo.isstatus == 0)
            {
                @__w.Write("\r\nshowcharge(0);\r\n");
            }
            if (userinfo.iscollectwhite == 1)
            {
                @__w.Write("\r\nshowusewhite(1);\r\n");
            }
            // Closes the script, body and html elements. It has to stay the final write.
            @__w.Write("\r\n</script>\r\n</BODY>\r\n</html>");
        }
        
        /// <summary>
        /// Runs the setup in a fixed order. Base initialization comes first, then the resource
        /// pointer must be set before any render can read slices. Building the tree installs the
        /// render delegate, dependencies are attached, and request validation is turned on before
        /// the render method reads Request["userid"].
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The offset argument 0 means slice offsets in the render method are counted from the
            // start of this resource.
            this.SetStringResourcePointer(global::ASP.usershow_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.usershow_aspx.@__fileDependencies);
            // After this call, reading request collections such as Request["userid"] throws
            // HttpRequestValidationException when the value looks like markup, rather than
            // returning it.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed number for this page type rather than one computed at run time.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 762488040;
        }
        
        /// <summary>
        /// Hands the request to the base page pipeline, which calls FrameworkInitialize and then
        /// renders through the installed delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
