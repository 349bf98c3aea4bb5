/*
 * Renders an edit form for one sub-user's account settings as a single HTML page, with every value
 * read from the base page's userinfo object. The constructor and FrameworkInitialize load a shared
 * UTF-8 string resource and file-dependency list once per process, then hand all output to one
 * render delegate. The render method interleaves slices of that resource with field values and
 * radio-button states. Many sections pass through base.checkright: when it returns true, an
 * editable row is shown; otherwise the same field names are sent as hidden inputs, read-only
 * controls or fixed values.
 */
namespace ASP
{
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    /// <summary>
    /// Page handler for subuseredit.aspx that inherits its data (userinfo, IsSms, IsMms, IsVms) and
    /// helpers (checkright, getCustomGroup, getInterfaceGroup, getPackageGroup,
    /// getInterfacesGroups) from _subuseredit, and adds only resource setup and rendering.
    /// </summary>
    [CompilerGlobalScope]
    public class subuseredit_aspx : global::_subuseredit, IHttpHandler
    {
        /// <summary>
        /// Static, so the one-time resource and dependency loading in the constructor is shared by
        /// every instance in the application domain; once set it stays true.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Holds the page's string resource block, whose UTF-8 slices are later written by offset
        /// and length in __Render__control1.
        /// </summary>
        private static object __stringResource;
        /// <summary>
        /// Wrapped list of the .aspx and code-behind paths, registered as dependencies of each
        /// instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Runs for every request instance; the expensive resource reads happen only for the first
        /// instance, and later instances reuse the static fields.
        /// </summary>
        [DebuggerNonUserCode]
        public subuseredit_aspx()
        {
            // Sets the virtual path before anything that may resolve resources or dependencies
            // relative to the page.
            base.AppRelativeVirtualPath = "~/subuseredit.aspx";
            // Only the first construction reads the resource and dependencies; the flag is set
            // after both are stored, so a later instance never sees it true while they are still
            // unset.
            if (!__initialized)
            {
                __stringResource = base.ReadStringResource();
                // Both the markup file and its code-behind are listed, so the page depends on
                // changes to either.
                __fileDependencies = base.GetWrappedFileDependencies(new string[] { "~/subuseredit.aspx", "~/subuseredit.aspx.cs" }); 
                __initialized = true;
            }
            // ScriptTimeout is measured in seconds, so this value lets a request run for a very
            // long time before the runtime cuts it off.
            base.Server.ScriptTimeout = 0x1c9c380;
        }

        /// <summary>
        /// Builds no child controls; the page's whole body comes from the single render delegate
        /// registered here.
        /// </summary>
        [DebuggerNonUserCode]
        private void __BuildControlTree(subuseredit_aspx __ctrl)
        {
            // Culture is set before the render delegate is attached, so any culture-dependent
            // formatting in rendering uses it.
            this.InitializeCulture();
            // Routes all rendering of this page through __Render__control1, which writes the form
            // directly to the HtmlTextWriter.
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Sequence matters: the base setup runs first, the resource pointer must be in place
        /// before rendering can use resource offsets, and dependencies are added after the tree is
        /// built.
        /// </summary>
        [DebuggerNonUserCode]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Points the page at the shared resource block starting at offset 0; every
            // WriteUTF8ResourceString offset below is measured from this start.
            base.SetStringResourcePointer(__stringResource, 0);
            // Passes the page itself as the container, so the render delegate is set on this
            // instance.
            this.__BuildControlTree(this);
            // Registers the same dependency list cached by the first constructor call.
            base.AddWrappedFileDependencies(__fileDependencies);
            // Turns on request validation, so posted form, query string and cookie values are
            // checked when they are read later in the request.
            base.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed hash for this page type, identical for every instance.
        /// </summary>
        [DebuggerNonUserCode]
        public override int GetTypeHashCode()
        {
            return -1334598692;
        }

        /// <summary>
        /// Adds nothing to the base handling; it exists so the class serves as the IHttpHandler for
        /// this page.
        /// </summary>
        [DebuggerNonUserCode]
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }

        /// <summary>
        /// Writes the form in one pass from top to bottom. Resource slices are contiguous: each
        /// call's offset equals the previous offset plus its length, e.g. 0+1590=1590,
        /// 1590+308=1898, 1898+552=2450. Slices of both branches of an if/else sit next to each
        /// other in the block (the audit section uses 3750..4131 when checkright(41007) is true and
        /// 4132..4522 otherwise), and exactly one of them is written per request. Reordering or
        /// removing a call would break the markup structure between values.
        /// </summary>
        private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
        {
            // The first slice, bytes 0 to 1589, comes before the user id; the final slice at the
            // end of the method ends at 25467+3645=29112.
            base.WriteUTF8ResourceString(__w, 0, 1590, false);
            __w.Write(userinfo.userid);
            base.WriteUTF8ResourceString(__w, 1590, 308, false);
            __w.Write(getCustomGroup(userinfo.custgroupid));
            base.WriteUTF8ResourceString(__w, 1898, 552, false);
            // The value written for the password box is always empty, so no stored password is
            // echoed into the page; the accompanying text says a filled-in password means a
            // password change.
            __w.Write(string.Empty);
            __w.Write("\" name=\"password\"  maxlength=\"30\" nullable=\"true\" valueType=\"STRING\">\r\n\t\t\t\t\t    \r\n                        <br />填入密码表示修改密码，为了系统安全，密码长度尽量八位以上，至少要包含字母和数字，尽量包含大小写字母和数字组合\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t</tr>\r\n                    ");
            // When checkright(438) is true, extno is an editable text box; the HtmlEncode keeps
            // quotes and angle brackets in the stored value from ending the value attribute early.
            if (base.checkright(438))
            {
                __w.Write("\r\n\t\t\t\t    <tr>\r\n\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t    自定义扩展号\r\n\t\t\t\t    ：</td>\r\n\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t    <input id=\"extno\" style=\"width:125px\" type=\"text\" name=\"extno\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(userinfo.extno));
                base.WriteUTF8ResourceString(__w, 2450, 483, false);
            }
            else
            {
                // Without that right, the current extno still posts as a hidden field, and an
                // extra hidden isSetChildextno=1 is sent, which appears only on this path.
                __w.Write("\r\n       <input type=\"hidden\" name=\"extno\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(userinfo.extno));
                __w.Write("\"  />\r\n       <input type=\"hidden\" name=\"isSetChildextno\" value=\"1\"  />\r\n       ");
            }
            // With checkright(444), deduct and deductstart become editable integer fields of at
            // most six characters; otherwise they post unchanged as hidden inputs.
            if (base.checkright(444))
            {
                __w.Write("\r\n\t\t\t\t    <tr>\r\n\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t    扣量百分比\r\n\t\t\t\t    ：</td>\r\n\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t    <input id=\"deduct\" style=\"width:125px\" type=\"text\" name=\"deduct\" value=\"");
                __w.Write(userinfo.deduct);
                __w.Write("\" maxlength=\"6\" minLength=\"0\" nullable=\"true\" errMsg=\"扣量百分比\" valueType=\"INTEGER\"/>\r\n                        扣量初始值：<input id=\"deductstart\" style=\"width:125px\" type=\"text\" name=\"deductstart\" value=\"");
                __w.Write(userinfo.deductstart);
                __w.Write("\" maxlength=\"6\" minLength=\"0\" nullable=\"true\" errMsg=\"扣量初始值\" valueType=\"INTEGER\">\r\n\t\t\t\t    </td>\r\n                    \r\n\t\t\t\t    </tr>\r\n\t\t\t\t    ");
            }
            else
            {
                // Numeric values are written as-is with no encoding, unlike the text fields
                // elsewhere on the page.
                __w.Write("<input type=\"hidden\" name=\"deduct\" value=\"");
                __w.Write(userinfo.deduct);
                __w.Write("\"  />\r\n       <input type=\"hidden\" name=\"deductstart\" value=\"");
                __w.Write(userinfo.deductstart);
                __w.Write("\"  />\r\n       ");
            }
            __w.Write("\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t是否支持自动收集号码白名单\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"iscollectwhite\"  ");
            // Each radio group checks one button only when the stored value is exactly that
            // button's value; a value such as 2 here leaves both buttons unchecked.
            if (userinfo.iscollectwhite == 0)
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("  value=\"0\" />不支持\r\n\t\t\t\t\t<input type=\"radio\" name=\"iscollectwhite\"  ");
            if (userinfo.iscollectwhite == 1)
            {
                __w.Write("checked=\"checked\"");
            }
            // This slice begins the isusewhite group, whose value-0 radio the next test checks.
            base.WriteUTF8ResourceString(__w, 2933, 439, false);
            if (userinfo.isusewhite == 0)
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" />不启用\r\n\t\t\t\t\t<input type=\"radio\" name=\"isusewhite\" value=\"1\" ");
            if (userinfo.isusewhite == 1)
            {
                __w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(__w, 3372, 378, false);
            // The SMS totals rows appear only when payinfo is 0; for any other value they are
            // omitted entirely.
            if (userinfo.payinfo == 0)
            {
                __w.Write("\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t    短信总数\r\n\t\t\t\t\t    ：</td>\r\n\t\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">");
                __w.Write(userinfo.point);
                __w.Write("\r\n\t\t\t\t\t\t    条\r\n\t\t\t\t\t    </td></tr>\r\n\t\t\t\t\t    <tr>\r\n\t\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t    剩余短信\r\n\t\t\t\t\t    ：</td>\r\n\t\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">");
                // The remaining count is computed here, not stored: point 1000 and isusedpoint 250
                // display as 750, and a used count larger than point shows a negative number.
                __w.Write(userinfo.point - userinfo.isusedpoint);
                __w.Write("\r\n\t\t\t\t\t\t    条\r\n\t\t\t\t\t    </td>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t\t");
            }
            // With checkright(41007), the audit radios carry the real names isaudit and
            // isaccumulate and call showaud/showaccu on click to toggle the detail spans.
            if (base.checkright(41007))
            {
                __w.Write("\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t发送是否审核\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"isaudit\" ");
                if (userinfo.isaudit == 0)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" value=\"0\"  onclick=\"showaud(0)\" />不审核\r\n\t\t\t\t\t<input type=\"radio\" name=\"isaudit\" ");
                if (userinfo.isaudit == 1)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" value=\"1\" onclick=\"showaud(1)\" />审核\r\n\t\t\t\t\t<span id=\"showaudit\" style=\"");
                // The audit-count span starts hidden only when isaudit is 0; with value 1, or any
                // other value, it is visible on load.
                if (userinfo.isaudit == 0)
                {
                    __w.Write("display:none;");
                }
                __w.Write("color:Blue;\"> <br />审核条数：<input type=\"text\" id=\"auditnum\" style=\"width:60px;\" name=\"auditnum\" value=\"");
                __w.Write(userinfo.auditnum);
                __w.Write("\" /><font color=\"red\">该用户单次提交短信条数大于审核条数时就需要等待审核后才能发送</font><br />是否累计审核：<input type=\"radio\" ");
                if (userinfo.isaccumulate == 0)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" name=\"isaccumulate\" onclick=\"showaccu(0)\" value=\"0\"  />否\r\n\t\t\t\t\t<input type=\"radio\" name=\"isaccumulate\" ");
                if (userinfo.isaccumulate == 1)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" value=\"1\" onclick=\"showaccu(1)\" />是  <font color=\"red\">用于客户每次提交几条的情况</font><a id=\"showacc\" style=\"");
                if (userinfo.isaccumulate == 0)
                {
                    __w.Write("display:none;");
                }
                __w.Write("color:Blue;\"><br />累计条数：<input type=\"text\" id=\"accumulate\" style=\"width:60px;\" name=\"accumulate\" value=\"");
                __w.Write(userinfo.accumulate);
                __w.Write("\" /> 累计时间：<input type=\"text\" id=\"previoustime\" style=\"width:60px;\" name=\"previoustime\" value=\"");
                __w.Write(userinfo.previoustime);
                base.WriteUTF8ResourceString(__w, 3750, 382, false);
            }
            else
            {
                // Without the right, the radios are disabled and renamed isaudit1 and
                // isaccumulate1, so they only display the state; browsers do not submit disabled
                // inputs.
                __w.Write("  \r\n                  <tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t发送是否审核\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" disabled=\"true\" name=\"isaudit1\" ");
                if (userinfo.isaudit == 0)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" value=\"0\"  onclick=\"showaud(0)\" />不审核\r\n\t\t\t\t\t<input type=\"radio\" disabled=\"true\" name=\"isaudit1\" ");
                if (userinfo.isaudit == 1)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" value=\"1\" onclick=\"showaud(1)\" />审核\r\n\t\t\t\t\t<span style=\"");
                if (userinfo.isaudit == 0)
                {
                    __w.Write("display:none;");
                }
                // The read-only text boxes keep the names auditnum, accumulate and previoustime,
                // and read-only inputs are still submitted, so these values post unchanged.
                __w.Write("color:Blue;\"> \r\n                    <br />审核条数：<input type=\"text\" readonly=\"readonly\" style=\"width:60px;\" name=\"auditnum\" value=\"");
                __w.Write(userinfo.auditnum);
                __w.Write("\" /><font color=\"red\">该用户单次提交短信条数大于审核条数时就需要等待审核后才能发送</font>\r\n                    <br />是否累计审核：<input type=\"radio\" disabled=\"disabled\" ");
                if (userinfo.isaccumulate == 0)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" name=\"isaccumulate1\" onclick=\"showaccu(0)\" value=\"0\"  />否\r\n\t\t\t\t\t<input type=\"radio\" disabled=\"disabled\" name=\"isaccumulate1\" ");
                if (userinfo.isaccumulate == 1)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" value=\"1\" onclick=\"showaccu(1)\" />是  \r\n                    <font color=\"red\">用于客户每次提交几条的情况</font><a style=\"");
                if (userinfo.isaccumulate == 0)
                {
                    __w.Write("display:none;");
                }
                __w.Write("color:Blue;\">\r\n                    <br />累计条数：<input type=\"text\" readonly=\"readonly\" style=\"width:60px;\" name=\"accumulate\" value=\"");
                __w.Write(userinfo.accumulate);
                __w.Write("\" /> \r\n                    累计时间：<input type=\"text\" readonly=\"readonly\" style=\"width:60px;\" name=\"previoustime\" value=\"");
                __w.Write(userinfo.previoustime);
                base.WriteUTF8ResourceString(__w, 4132, 391, false);
                // isaudit is written into the attribute opened by the preceding slice, which the
                // following text closes; together with the isaccumulate box after it, this carries
                // the real audit settings that the disabled radios cannot post.
                __w.Write(userinfo.isaudit);
                // A text input hidden with display:none supplies isaccumulate in place of the
                // renamed radio group.
                __w.Write("\" />\r\n                    <input type=\"text\" style=\"width:60px; display:none;\" name=\"isaccumulate\" value=\"");
                __w.Write(userinfo.isaccumulate);
                __w.Write("\" />\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                  ");
            }
            // From here on the common section resumes at offset 4523, the point where both audit
            // branches' slices end.
            base.WriteUTF8ResourceString(__w, 4523, 334, false);
            __w.Write(userinfo.subpackage);
            base.WriteUTF8ResourceString(__w, 4857, 414, false);
            __w.Write(userinfo.smslong);
            base.WriteUTF8ResourceString(__w, 5271, 533, false);
            // HtmlEncode keeps the stored IP text intact inside its attribute, including
            // characters such as quotes and ampersands.
            __w.Write(HttpUtility.HtmlEncode(userinfo.valiipaddruse));
            base.WriteUTF8ResourceString(__w, 5804, 393, false);
            // The valiipaddr radios follow the same exact-match rule, with value 0 the first
            // button.
            if (userinfo.valiipaddr == 0)
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"0\"  />不绑定\r\n\t\t\t\t\t<input type=\"radio\" name=\"valiipaddr\" ");
            if (userinfo.valiipaddr == 1)
            {
                __w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(__w, 6197, 368, false);
            if (userinfo.showdedcutes == 0)
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"0\" />显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"showdedcutes\" ");
            if (userinfo.showdedcutes == 1)
            {
                __w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(__w, 6565, 488, false);
            if (userinfo.dedcutescont == 0)
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"0\" />采用默认\r\n\t\t\t\t\t<input type=\"radio\" name=\"dedcutescont\" ");
            if (userinfo.dedcutescont == 1)
            {
                __w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(__w, 7053, 522, false);
            __w.Write(userinfo.Priority);
            base.WriteUTF8ResourceString(__w, 7575, 708, false);
            // Order flips here: for useBlack, useForceInterface and useForceInterface2 the value-1
            // button comes first, so its test precedes the test for 0.
            if (userinfo.UseBlack == 1)
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"1\" />启用\r\n\t\t\t\t\t        <input type=\"radio\" name=\"useBlack\" ");
            if (userinfo.UseBlack == 0)
            {
                __w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(__w, 8283, 617, false);
            if (userinfo.UseForceInterface == 1)
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"1\" />启用\r\n\t\t\t\t\t        <input type=\"radio\" name=\"useForceInterface\" ");
            if (userinfo.UseForceInterface == 0)
            {
                __w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(__w, 8900, 846, false);
            if (userinfo.UseForceInterface2 == 1)
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"1\" />启用\r\n\t\t\t\t\t        <input type=\"radio\" name=\"useForceInterface2\" ");
            if (userinfo.UseForceInterface2 == 0)
            {
                __w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(__w, 9746, 872, false);
            if (userinfo.sendForceSign == 0)
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"0\" />否\r\n\t\t\t\t\t        <input type=\"radio\" name=\"sendForceSign\" ");
            if (userinfo.sendForceSign == 1)
            {
                __w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(__w, 10618, 973, false);
            __w.Write(HttpUtility.HtmlEncode(userinfo.forceSign));
            base.WriteUTF8ResourceString(__w, 11591, 906, false);
            if (userinfo.MustSign == 0)
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"0\" />否\r\n\t\t\t\t\t        <input type=\"radio\" name=\"mustSign\" ");
            if (userinfo.MustSign == 1)
            {
                __w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(__w, 12497, 441, false);
            // sendForceSignLocs is the only group on the page with three buttons, values 0, 1 and
            // 2; any other value checks none of them.
            if (userinfo.sendForceSignLocs == 0)
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("  value=\"0\" />任意位置签名\r\n\t\t\t\t        <input type=\"radio\" name=\"sendForceSignLocs\" ");
            if (userinfo.sendForceSignLocs == 1)
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"1\" />后置签名\r\n\t\t\t\t        <input type=\"radio\" name=\"sendForceSignLocs\" ");
            if (userinfo.sendForceSignLocs == 2)
            {
                __w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(__w, 12938, 848, false);
            if (userinfo.sendForceSignAuto == 0)
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("  value=\"0\" />不自动调节\r\n\t\t\t\t        <input type=\"radio\" name=\"sendForceSignAuto\" ");
            if (userinfo.sendForceSignAuto == 1)
            {
                __w.Write("checked=\"checked\"");
            }
            base.WriteUTF8ResourceString(__w, 13786, 725, false);
            // The second argument chooses between the two channel-group lists: 0 for the SMS group
            // here and 1 for the MMS group right after. The helper's return string is written
            // unencoded as markup.
            __w.Write(getInterfaceGroup(userinfo.interfaceGroupId, 0));
            __w.Write("\r\n\t\t\t\t        </td>\r\n\t\t\t\t    </tr>\r\n\t\t\t\t    <tr>\r\n\t\t\t\t        <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t        彩信通道组\r\n\t\t\t\t        ：</td>\r\n\t\t\t\t        <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t            ");
            __w.Write(getInterfaceGroup(userinfo.interfaceMMSGroupId, 1));
            base.WriteUTF8ResourceString(__w, 14511, 473, false);
            // The package-group row is rendered only with checkright(300105); without the right,
            // no packageGroupId field is output at all, unlike the hidden fallbacks elsewhere.
            if (base.checkright(300105))
            {
                __w.Write("\r\n\t\t\t\t<tr>\r\n\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t    充值套餐组\r\n\t\t\t\t    ：</td>\r\n\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t        ");
                __w.Write(getPackageGroup(userinfo.packageGroupId));
                base.WriteUTF8ResourceString(__w, 14984, 509, false);
            }
            base.WriteUTF8ResourceString(__w, 15493, 276, false);
            // The remark is written between the textarea tags, so encoding keeps stored text such
            // as a closing tag from ending the textarea.
            __w.Write(HttpUtility.HtmlEncode(userinfo.Remark));
            __w.Write("</textarea>\r\n\t\t\t\t        </td>\r\n\t\t\t\t    </tr>\r\n                    \r\n\t\t\t\t    ");
            // With checkright(41001), the report/MO retrieval mode and both push URLs become
            // editable; otherwise all three post their stored values through hidden inputs.
            if (base.checkright(41001))
            {
                __w.Write("\r\n                <tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t报告上行获取方式\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"getreportmotype\" ");
                if (userinfo.getreportmotype == 0)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write("  value=\"0\" />主动获取\r\n\t\t\t\t\t<input type=\"radio\" name=\"getreportmotype\" ");
                if (userinfo.getreportmotype == 1)
                {
                    __w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(__w, 15769, 370, false);
                __w.Write(HttpUtility.HtmlEncode(userinfo.reporturls));
                base.WriteUTF8ResourceString(__w, 16139, 356, false);
                __w.Write(HttpUtility.HtmlEncode(userinfo.mourls));
                __w.Write("\" name=\"mourls\"  maxlength=\"512\" nullable=\"true\" errMsg=\"推送上行地址\" valueType=\"STRING\" />\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                ");
            }
            else
            {
                // This fallback wraps its hidden inputs in a table row spanning two columns,
                // keeping the table structure valid.
                __w.Write("  \r\n                  <tr>\r\n                  <td colspan=\"2\">\r\n                  <input type=\"hidden\" name=\"getreportmotype\" id=\"getreportmotype\"  value=\"");
                __w.Write(userinfo.getreportmotype);
                __w.Write("\" />\r\n                  <input type=\"hidden\" name=\"reporturls\" id=\"reporturls\"  value=\"");
                __w.Write(HttpUtility.HtmlEncode(userinfo.reporturls));
                __w.Write("\" />\r\n                  <input type=\"hidden\" name=\"mourls\" id=\"mourls\"  value=\"");
                __w.Write(HttpUtility.HtmlEncode(userinfo.mourls));
                __w.Write("\" />\r\n                  </td>\r\n                  </tr>\r\n                  ");
            }
            // checkright(41081) controls the four minimum-send radio groups and the minsendnum
            // value. When it is false, a single ASCII-only slice is written instead, and no
            // userinfo value is included.
            if (base.checkright(41081))
            {
                base.WriteUTF8ResourceString(__w, 16495, 362, false);
                if (userinfo.minsendused == 0)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsendused\" value=\"1\" ");
                if (userinfo.minsendused == 1)
                {
                    __w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(__w, 16857, 584, false);
                __w.Write(userinfo.minsendnum);
                base.WriteUTF8ResourceString(__w, 17441, 695, false);
                if (userinfo.minsendsorts == 0)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" />不允许\r\n                            <input type=\"radio\" name=\"minsendsorts\" value=\"1\" ");
                if (userinfo.minsendsorts == 1)
                {
                    __w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(__w, 18136, 595, false);
                if (userinfo.minsendwaits == 0)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsendwaits\" value=\"1\" ");
                if (userinfo.minsendwaits == 1)
                {
                    __w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(__w, 18731, 601, false);
                if (userinfo.minsenddedcut == 0)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsenddedcut\" value=\"1\" ");
                if (userinfo.minsenddedcut == 1)
                {
                    __w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(__w, 19332, 733, false);
            }
            else
            {
                // The only call with the ASCII-only flag true; its slice follows directly after
                // the slice at 19332 in the block.
                base.WriteUTF8ResourceString(__w, 20065, 501, true);
            }
            // With checkright(41082), the stored mobilemaxsend is shown between two slices;
            // without it, a hidden field posts 0 rather than the stored value.
            if (base.checkright(41082))
            {
                base.WriteUTF8ResourceString(__w, 20566, 302, false);
                __w.Write(userinfo.mobilemaxsend);
                base.WriteUTF8ResourceString(__w, 20868, 509, false);
            }
            else
            {
                __w.Write(" \r\n                  <tr>\r\n                  <td colspan=\"2\">\r\n                   <input type=\"hidden\" name=\"mobilemaxsend\" value=\"0\" />\r\n                   </td>\r\n                   </tr>\r\n                  ");
            }
            // Each whitelist routing row needs both the right and the matching IsSms, IsMms or
            // IsVms flag equal to "E"; if either is missing, no field is written for that group.
            if (base.checkright(41002) && IsSms == "E")
            {
                __w.Write("\r\n\t\t\t\t<tr>\r\n\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t    短信白名单分流通道组\r\n\t\t\t\t    ：</td>\r\n\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t        ");
                // The first argument selects the group kind (0, 1 or 2 in these three calls), and
                // the string names the form field that the helper's markup posts under.
                __w.Write(getInterfacesGroups(0, "interfaceSmsWhiteGroupId", userinfo.interfaceSmsWhiteGroupId));
                base.WriteUTF8ResourceString(__w, 21377, 380, false);
            }
            if (base.checkright(41003) && IsMms == "E")
            {
                __w.Write("\r\n\t\t\t\t<tr>\r\n\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t    彩信白名单分流通道组\r\n\t\t\t\t    ：</td>\r\n\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t        ");
                __w.Write(getInterfacesGroups(1, "interfaceMmsWhiteGroupId", userinfo.interfaceMmsWhiteGroupId));
                base.WriteUTF8ResourceString(__w, 21757, 376, false);
            }
            if (base.checkright(41004) && IsVms == "E")
            {
                __w.Write("\r\n\t\t\t\t<tr>\r\n\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t    语音白名单分流通道组\r\n\t\t\t\t    ：</td>\r\n\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t        ");
                __w.Write(getInterfacesGroups(2, "interfaceVmsWhiteGroupId", userinfo.interfaceVmsWhiteGroupId));
                base.WriteUTF8ResourceString(__w, 22133, 376, false);
            }
            // With checkright(41005) the setfocussignsort radios appear; without it, a hidden
            // input always posts 0, whatever is stored.
            if (base.checkright(41005))
            {
                __w.Write("\r\n                <tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\"><b>短信是否按签名内容分流：</b></td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" value=\"0\" ");
                if (userinfo.setfocussignsort == 0)
                {
                    __w.Write(" checked=\"checked\"");
                }
                __w.Write(" name=\"setfocussignsort\" />不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1\" ");
                if (userinfo.setfocussignsort == 1)
                {
                    __w.Write(" checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(__w, 22509, 630, false);
            }
            else
            {
                // Unlike the extno and deduct fallbacks, this fixed value does not reflect
                // userinfo.setfocussignsort.
                __w.Write("\r\n                <input type=\"hidden\" value=\"0\" name=\"setfocussignsort\" />\r\n                ");
            }
            if (base.checkright(6503))
            {
                base.WriteUTF8ResourceString(__w, 23139, 530, false);
                if (userinfo.rechargemessageused == 0)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" name=\"rechargemessageused\" />全部不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1\" ");
                if (userinfo.rechargemessageused == 1)
                {
                    __w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(__w, 23669, 330, false);
                __w.Write(HttpUtility.HtmlEncode(userinfo.rechargemessage));
                base.WriteUTF8ResourceString(__w, 23999, 543, false);
            }
            else
            {
                // Without checkright(6503), fixed values are posted: rechargemessageused 0 and
                // rechargemessage 7, not the user's stored text.
                __w.Write("\r\n                <input type=\"hidden\" name=\"rechargemessageused\" value=\"0\" />\r\n                <input type=\"hidden\" name=\"rechargemessage\" value=\"7\" />\r\n                ");
            }
            if (base.checkright(6505))
            {
                base.WriteUTF8ResourceString(__w, 24542, 497, false);
                if (userinfo.containstextused == 0)
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" name=\"containstextused\" />全部不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1\" ");
                if (userinfo.containstextused == 1)
                {
                    __w.Write("checked=\"checked\"");
                }
                base.WriteUTF8ResourceString(__w, 25039, 428, false);
            }
            else
            {
                __w.Write("\r\n                <input type=\"hidden\" value=\"0\" name=\"containstextused\" />\r\n                ");
            }
            // The user-type radios are always rendered, with no rights check, and follow the usual
            // exact-match rule for values 0 and 1.
            __w.Write("\r\n                \r\n                <tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t用户类型\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n                    <input type=\"radio\" name=\"userdefinetype\" value=\"0\" ");
            if (userinfo.userdefinetype == 0)
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" />会员用户\r\n\t\t\t\t\t<input type=\"radio\" name=\"userdefinetype\" value=\"1\" ");
            if (userinfo.userdefinetype == 1)
            {
                __w.Write("checked=\"checked\"");
            }
            // The last and largest slice, 3645 bytes from offset 25467, closes the form with no
            // further values.
            base.WriteUTF8ResourceString(__w, 25467, 3645, false);
        }
    }
}

namespace __ASP
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Holds a single factory method that builds a new page instance directly with new, with no
    /// reflection.
    /// </summary>
    internal class FastObjectFactory_app_web_subuseredit_aspx_cdcab7d2
    {
        /// <summary>
        /// The private constructor means this type is never instantiated; its only use is the
        /// static method.
        /// </summary>
        private FastObjectFactory_app_web_subuseredit_aspx_cdcab7d2()
        {
        }

        /// <summary>
        /// Returns a new subuseredit_aspx on each call, so each caller gets its own page object,
        /// while the static resources stay shared.
        /// </summary>
        private static object Create_ASP_subuseredit_aspx()
        {
            return new ASP.subuseredit_aspx();
        }
    }
}
