/*
 * Renders the system configuration form as HTML: fixed markup kept as one UTF-8 string resource is
 * written in slices, and between the slices the render method writes values from the inherited
 * configInfo object. Those values mark radio buttons checked, fill numeric text boxes, build
 * select lists and supply HTML-encoded free text. The constructor loads the shared string resource
 * and file dependency list once into static fields. FrameworkInitialize then points the page at
 * that resource, installs the render delegate and registers the dependencies, so it must run after
 * the constructor and before rendering. Permission checks through checkright and the Ismms flag
 * decide whether some settings appear as editable rows or only as hidden inputs with fixed values.
 */
namespace ASP {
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
    using Model;
    using BLL;
    using Common;
    
    
    /// <summary>
    /// Page class built on _config, which supplies configInfo, Ismms, checkright,
    /// getInterfacefortype and getInterfacegroups used while rendering; none of them is declared
    /// here. Implementing IHttpHandler lets the class serve requests directly through
    /// ProcessRequest.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class config_aspx : global::_config, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true once the first instance has filled the two static fields below, so later
        /// instances skip the loading work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Handle to the page's string resource, read once and shared by every instance; the render
        /// method's offset and length pairs index into it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependency list for the markup file and its code file, shared by all instances
        /// and registered on each page in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the page's virtual path and, only for the first instance, loads the shared static
        /// resource and dependency data.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public config_aspx() {
            // Assigned before ReadStringResource and GetWrappedFileDependencies run, so the page's
            // path is already set when they execute.
            this.AppRelativeVirtualPath = "~/config.aspx";
            // The check-then-set on the static flag means the first constructed instance does the
            // loading, and every later instance reuses the stored objects.
            if ((global::ASP.config_aspx.@__initialized == false)) {
                // Reads the string resource that holds the fixed markup. SetStringResourcePointer
                // in FrameworkInitialize and every WriteUTF8ResourceString call later depend on
                // this object.
                global::ASP.config_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                // Both the markup file and its code file are listed, so a change to either one
                // appears in the page's dependency list.
                dependencies = new string [] {
                        "~/config.aspx",
                        "~/config.aspx.cs"};
                // The list is wrapped once here and stored statically. AddWrappedFileDependencies
                // later attaches the same object to each request's page.
                global::ASP.config_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set last, after both static fields are assigned.
                global::ASP.config_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds, so 30000000 allows roughly 347 days before the
            // request is timed out. This runs on every construction, not only the first.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Builds the page's control tree. The page has no child controls, so all output comes from
        /// one render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.config_aspx @__ctrl) {
            // Runs InitializeCulture before the render method is attached, as part of building the
            // page.
            this.InitializeCulture();
            // Replaces normal child rendering with __Render__control1. Everything the page outputs
            // is written by that method when the page renders.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole form in document order, alternating fixed resource slices with dynamic
        /// parts. Each radio group compares one integer configInfo field against the option values
        /// and adds a checked attribute only to the matching option. For example, auditType 2
        /// checks only the third option. A value that matches no option leaves the whole group
        /// unchecked. The parameterContainer argument is not used.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Slices are given as byte offset and length into the UTF-8 resource, and each slice
            // starts where the previous one ended (0+1718=1718, 1718+487=2205, and so on). Any
            // change to the resource must keep every pair in step.
            this.WriteUTF8ResourceString(@__w, 0, 1718, false);
            // The status group has two options, 0 and 1, and the value attribute of the first
            // radio comes from the end of the preceding resource slice.
            if ((configInfo.status == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"status\" />手工模式\r\n\t\t\t\t\t    &nbsp;\r\n\t\t\t\t\t    <input type=\"radio\" value=\"1\" ");
            if ((configInfo.status == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            // This slice finishes the status row and opens the dfAuditType row, up to the
            // attribute position of its first radio.
            this.WriteUTF8ResourceString(@__w, 1718, 487, false);
            if ((configInfo.dfAuditType == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"dfAuditType\" />每条都需要审核\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1\" ");
            if ((configInfo.dfAuditType == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"dfAuditType\" />一次审核通过\r\n\t\t\t\t\t\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t<tr>\r\n\t\t\t\t\t<td" +
                    " height=\"25\" width=\"30%\" class=\"left\" align=\"right\"><b>新提交的审核过的重复内容短信：</b></" +
                    "td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radi" +
                    "o\" value=\"0\" ");
            // The auditType group has three options, 0, 1 and 2; each is tested on its own.
            if ((configInfo.auditType == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"auditType\" />仍然需要审核\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1\" ");
            if ((configInfo.auditType == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"auditType\" />24小时内不需要审核\r\n\t\t\t\t    &nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"2\" ");
            if ((configInfo.auditType == 2)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"auditType\" />不需要审核\r\n\t\t\t\t\t\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t\r\n\t\t\t\t<tr>\r\n\t\t\t\t\t<td" +
                    " height=\"25\" width=\"30%\" class=\"left\" align=\"right\"><b>审核短信发送模式：</b></td>\r\n\t\t\t\t\t<td" +
                    " height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" value=\"0\" ");
            // The isAlarmSmsSendOnce group has options 0 and 1, and its closing markup comes from
            // the next resource slice.
            if ((configInfo.isAlarmSmsSendOnce == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"isAlarmSmsSendOnce\" />每次都发送\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\"" +
                    " value=\"1\" ");
            if ((configInfo.isAlarmSmsSendOnce == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            // The stoptaskTypes group is tested against 1 and 2 only; there is no option 0. Any
            // other stored value therefore leaves both radios unchecked.
            this.WriteUTF8ResourceString(@__w, 2205, 361, false);
            if ((configInfo.stoptaskTypes == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"stoptaskTypes\" />直接返还，不生成报告\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\"" +
                    " value=\"2\" ");
            if ((configInfo.stoptaskTypes == 2)) {
                @__w.Write(" checked=\"checked\"");
            }
            // The isusewhite and iscollectwhite groups each follow the same two-option 0/1
            // pattern.
            this.WriteUTF8ResourceString(@__w, 2566, 422, false);
            if ((configInfo.isusewhite == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"isusewhite\" />不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1\" " +
                    "");
            if ((configInfo.isusewhite == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"isusewhite\" />按客户设置\r\n\t\t\t\t\t\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t<tr>\r\n\t\t\t\t\t<t" +
                    "d height=\"25\" width=\"30%\" class=\"left\" align=\"right\"><b>单次任务白名单收集模式：</b></td>\r\n" +
                    "\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" valu" +
                    "e=\"0\" ");
            if ((configInfo.iscollectwhite == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"iscollectwhite\" />不收集\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1\" " +
                    "");
            if ((configInfo.iscollectwhite == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(@__w, 2988, 353, false);
            // Numeric settings such as MaxWhiteNum are written raw, without encoding, into a value
            // attribute whose opening quote sits at the end of the preceding slice.
            @__w.Write(configInfo.MaxWhiteNum);
            this.WriteUTF8ResourceString(@__w, 3341, 410, false);
            if ((configInfo.IsCollectTimesWhite == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"isCollectTimesWhite\" />不收集\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"rad" +
                    "io\" value=\"1\" ");
            if ((configInfo.IsCollectTimesWhite == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(@__w, 3751, 397, false);
            // TimesWhiteStartNum fills a text box whose markup declares maxlength 10 and INTEGER
            // type. The page note asks for a value of at least 2, but nothing in this method
            // enforces it.
            @__w.Write(configInfo.TimesWhiteStartNum);
            @__w.Write("\" maxlength=\"10\" minLength=\"1\" nullable=\"false\" errMsg=\"每天发送多少次" +
                    "的号码才收集为白名单\" valueType=\"INTEGER\" />(不得小于2)\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t\r" +
                    "\n\t\t\t\t<tr>\r\n\t\t\t\t    <td></td>\r\n\t\t\t\t    <td><font color=\"red\">*</font>过多的" +
                    "白名单号码会导致分包变慢，请定期清理无效的白名单</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t");
            // Only when Ismms equals exactly "E" is an editable size row shown with the stored
            // MmsSizes. Any other value, including null, takes the else branch.
            if ((this.Ismms == "E")) {
                @__w.Write("\r\n                <tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" al" +
                        "ign=\"right\"><b>彩信大小限定：</b></td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r" +
                        "\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input id=\"mmsSizes\" style=\"width:125px\" type=\"text\" name=\"mms" +
                        "Sizes\" value=\"");
                @__w.Write(configInfo.MmsSizes);
                @__w.Write("\" maxlength=\"3\" minLength=\"1\" nullable=\"true\" errMsg=\"彩信大小限定\" valueType=" +
                        "\"INTEGER\" />K\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                ");
            } else {
                // Without the row, a hidden mmsSizes input fixed at 100 is written, so the form
                // still submits a value under that name.
                @__w.Write("\r\n                    <input id=\"mmsSizes\" style=\"width:125px\" type=\"hidden\" name=\"mmsSize" +
                        "s\" value=\"100\" />\r\n                ");
            }
            @__w.Write("\r\n                <tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right" +
                    "\"><b>客户端发送字数限定：</b></td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t&nbsp;" +
                    "\r\n\t\t\t\t\t<input id=\"smslongs\" style=\"width:125px\" type=\"text\" name=\"smslongs\" value=\"");
            // smslongs is written raw; the rest of its input tag and the next row's opening markup
            // come from the following slice.
            @__w.Write(configInfo.smslongs);
            this.WriteUTF8ResourceString(@__w, 4148, 546, false);
            // The MustSign group has options 0, 1 and 2. Its third radio's label and closing
            // markup come from the next resource slice.
            if ((configInfo.MustSign == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"mustSign\" />否\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1\" " +
                    "");
            if ((configInfo.MustSign == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"mustSign\" />按客户设置\r\n                    &nbsp;\r\n\t\t\t\t\t<input type=" +
                    "\"radio\" value=\"2\" ");
            if ((configInfo.MustSign == 2)) {
                @__w.Write(" checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(@__w, 4694, 552, false);
            // In the sendForceSignLocs group each radio's name attribute is written before the
            // checked test, and the value attribute after it; options run 0 to 3.
            if ((configInfo.sendForceSignLocs == 0)) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("  value=\"0\" />任意位置签名\r\n\t\t\t\t        <input type=\"radio\" name=\"sendForc" +
                    "eSignLocs\" ");
            if ((configInfo.sendForceSignLocs == 1)) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"1\" />全部后置签名\r\n\t\t\t\t        <input type=\"radio\" name=\"sendForce" +
                    "SignLocs\" ");
            if ((configInfo.sendForceSignLocs == 2)) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"2\" />全部前置签名\r\n\t\t\t\t        <input type=\"radio\" name=\"sendForce" +
                    "SignLocs\" ");
            if ((configInfo.sendForceSignLocs == 3)) {
                @__w.Write("checked=\"checked\"");
            }
            // The sendForceSignAuto group is built the same way, with options 0, 1 and 2.
            this.WriteUTF8ResourceString(@__w, 5246, 585, false);
            if ((configInfo.sendForceSignAuto == 0)) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("  value=\"0\" />不自动调节\r\n\t\t\t\t        <input type=\"radio\" name=\"sendForce" +
                    "SignAuto\" ");
            if ((configInfo.sendForceSignAuto == 1)) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write(" value=\"1\" />自动调节\r\n\t\t\t\t        <input type=\"radio\" name=\"sendForce" +
                    "SignAuto\" ");
            if ((configInfo.sendForceSignAuto == 2)) {
                @__w.Write("checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(@__w, 5831, 451, false);
            // ShowPU, ShowBU and UseMinMax are each three-option groups with values 0, 1 and 2.
            if ((configInfo.ShowPU == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"showPU\" />否\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1\" " +
                    "");
            if ((configInfo.ShowPU == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"showPU\" />按客户设置\r\n                    &nbsp;\r\n\t\t\t\t\t<input type=" +
                    "\"radio\" value=\"2\" ");
            if ((configInfo.ShowPU == 2)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"showPU\" />全部显示\r\n\t\t\t\t\t\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                <" +
                    "tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\"><b>客户端是否显" +
                    "示业务员信息：</b></td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type" +
                    "=\"radio\" value=\"0\" ");
            if ((configInfo.ShowBU == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"showBU\" />否\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1\" " +
                    "");
            if ((configInfo.ShowBU == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"showBU\" />按客户设置\r\n                    &nbsp;\r\n\t\t\t\t\t<input type=" +
                    "\"radio\" value=\"2\" ");
            if ((configInfo.ShowBU == 2)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"showBU\" />全部显示\r\n\t\t\t\t\t\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\r\n                " +
                    "<tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\"><b>是否启" +
                    "用条数限制：</b></td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"ra" +
                    "dio\" value=\"0\" ");
            if ((configInfo.UseMinMax == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"useMinMax\" />否\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1\" " +
                    "");
            if ((configInfo.UseMinMax == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"useMinMax\" />按客户设置\r\n                    &nbsp;\r\n\t\t\t\t\t<input type=" +
                    "\"radio\" value=\"2\" ");
            if ((configInfo.UseMinMax == 2)) {
                @__w.Write(" checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(@__w, 6282, 332, false);
            // MinNum and MaxNum are written raw into two separate text inputs, each framed by its
            // own resource slices.
            @__w.Write(configInfo.MinNum);
            this.WriteUTF8ResourceString(@__w, 6614, 467, false);
            @__w.Write(configInfo.MaxNum);
            this.WriteUTF8ResourceString(@__w, 7081, 472, false);
            // Free-text keyword lists are HTML-encoded before output. Appending "" turns a null
            // field into an empty string, so an unset keyword renders as empty.
            @__w.Write(HttpUtility.HtmlEncode(configInfo.PriorityKeyword + ""));
            this.WriteUTF8ResourceString(@__w, 7553, 566, false);
            // BlackKeyword gets the same encoding, so characters such as < or quotes cannot break
            // out of the surrounding markup.
            @__w.Write(HttpUtility.HtmlEncode(configInfo.BlackKeyword + ""));
            this.WriteUTF8ResourceString(@__w, 8119, 592, false);
            @__w.Write(HttpUtility.HtmlEncode(configInfo.WhiteKeyword + ""));
            this.WriteUTF8ResourceString(@__w, 8711, 335, false);
            // This row appears only if checkright(6502) returns true. Both branches write a field
            // named setuseagents, so the form always contains it.
            if (this.checkright(6502) == true) {
                @__w.Write("\r\n                <tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" " +
                        "align=\"right\"><b>是否启用代理模式：</b></td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left" +
                        "\">\r\n\t\t\t\t\t<input type=\"radio\" value=\"0\" ");
                if ((configInfo.setuseagents == 0)) {
                    @__w.Write(" checked=\"checked\"");
                }
                @__w.Write(" name=\"setuseagents\" />全部不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" va" +
                        "lue=\"1\" ");
                if ((configInfo.setuseagents == 1)) {
                    @__w.Write(" checked=\"checked\"");
                }
                @__w.Write(" name=\"setuseagents\" />全部启用\r\n\t\t\t\t\t\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t<" +
                        "tr>\r\n\t\t\t\t    <td></td>\r\n\t\t\t\t    <td><font color=\"red\">*</font>代理模式" +
                        "将业务员只能操作自己的接口</td>\r\n\t\t\t\t</tr>\r\n                ");
            } else {
                // Without the right, a hidden setuseagents input fixed at 0 takes the place of the
                // radio group.
                @__w.Write("\r\n                <input type=\"hidden\" value=\"0\" name=\"setuseagents\" />" +
                        "\r\n                ");
            }
            // The setfocussignsort row is gated the same way on checkright(6501), with a hidden
            // fallback of 0.
            if ((this.checkright(6501) == true)) {
                @__w.Write("\r\n                <tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" " +
                        "align=\"right\"><b>短信是否按签名内容分流：</b></td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left" +
                        "\">\r\n\t\t\t\t\t<input type=\"radio\" value=\"0\" ");
                if ((configInfo.setfocussignsort == 0)) {
                    @__w.Write(" checked=\"checked\"");
                }
                @__w.Write(" name=\"setfocussignsort\" />全部不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radi" +
                        "o\" value=\"1\" ");
                if ((configInfo.setfocussignsort == 1)) {
                    @__w.Write(" checked=\"checked\"");
                }
                @__w.Write(" name=\"setfocussignsort\" />按客户设置\r\n                    &nbsp;\r\n\t\t\t\t\t<inpu" +
                        "t type=\"radio\" value=\"2\" ");
                if ((configInfo.setfocussignsort == 2)) {
                    @__w.Write(" checked=\"checked\"");
                }
                @__w.Write(" name=\"setfocussignsort\" />全部启用\r\n\t\t\t\t\t\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr" +
                        ">\r\n\t\t\t\t<tr>\r\n\t\t\t\t    <td></td>\r\n\t\t\t\t    <td><font color=\"red\">*</font" +
                        ">如果启用短信按签名内容分流，则根据通道配置的签名进行通道分流，这个时" +
                        "候请注意配置，否则会选择最后通道进行分流</td>\r\n\t\t\t\t</tr>\r\n                ");
            } else {
                @__w.Write("\r\n                <input type=\"hidden\" value=\"0\" name=\"setfocussigns" +
                        "ort\" />\r\n                ");
            }
            @__w.Write("\r\n\r\n                <tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" a" +
                    "lign=\"right\"><b>是否启用通道组同类型通道分流：</b></td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align" +
                    "=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" value=\"0\" ");
            // The UseSplit group has options 0 and 1. The next slice closes that row and opens the
            // first alarm channel select.
            if ((configInfo.UseSplit == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"useSplit\" />不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1\" " +
                    "");
            if ((configInfo.UseSplit == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(@__w, 9046, 526, false);
            // getInterfacefortype returns option markup for a select and receives the stored
            // channel as a string, with "" standing in for null. Each of the three alarm selects
            // passes a different numeric second argument (21, 31, 41).
            @__w.Write(this.getInterfacefortype(configInfo.AlarmYD + "", 21));
            @__w.Write("\r\n\t\t\t\t\t</select>\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t<tr>\r\n\t\t\t\t\t<td hei" +
                    "ght=\"25\" width=\"30%\" class=\"left\" align=\"right\"><b>告警联通通道：</b></td>\r\n\t\t\t\t\t<" +
                    "td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<select name=\"alarmLT\" " +
                    "id=\"alarmLT\">\r\n\t\t\t\t\t");
            // Builds the options for the alarmLT select from the stored AlarmLT value.
            @__w.Write(this.getInterfacefortype(configInfo.AlarmLT + "", 31));
            @__w.Write("\r\n\t\t\t\t\t</select>\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t<tr>\r\n\t\t\t\t\t<td" +
                    " height=\"25\" width=\"30%\" class=\"left\" align=\"right\"><b>告警电信通道：</b></td>\r\n\t\t\t\t\t<td" +
                    " height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<select name=\"alarmDX" +
                    "\" id=\"alarmDX\">\r\n\t\t\t\t\t");
            // Builds the options for the alarmDX select from the stored AlarmDX value.
            @__w.Write(this.getInterfacefortype(configInfo.AlarmDX + "", 41));
            this.WriteUTF8ResourceString(@__w, 9572, 442, false);
            // AlarmSign is free text, so it is encoded the same way as the keyword fields.
            @__w.Write(HttpUtility.HtmlEncode(configInfo.AlarmSign + ""));
            this.WriteUTF8ResourceString(@__w, 10014, 344, false);
            // useAlarmTips and UseAlarmRing are each two-option 0/1 groups.
            if ((configInfo.useAlarmTips == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"useAlarmTips\" />不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=" +
                    "\"1\" ");
            if ((configInfo.useAlarmTips == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"useAlarmTips\" />启用\r\n\t\t\t\t\t\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                <" +
                    "tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\"><b>是否启用告" +
                    "警声音：</b></td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" value" +
                    "=\"0\" ");
            if ((configInfo.UseAlarmRing == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"useAlarmRing\" />不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1" +
                    "\" ");
            if ((configInfo.UseAlarmRing == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(@__w, 10358, 579, false);
            // The UseForceInterface group has options 0, 1 and 2, and it is followed by the
            // ForceLong length box and three channel selects.
            if ((configInfo.UseForceInterface == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"useForceInterface\" />不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" valu" +
                    "e=\"1\" ");
            if ((configInfo.UseForceInterface == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"useForceInterface\" />按客户设置\r\n                    &nbsp;\r\n\t\t\t\t\t<inp" +
                    "ut type=\"radio\" value=\"2\" ");
            if ((configInfo.UseForceInterface == 2)) {
                @__w.Write(" checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(@__w, 10937, 331, false);
            // ForceLong is written raw into a text input.
            @__w.Write(configInfo.ForceLong);
            this.WriteUTF8ResourceString(@__w, 11268, 578, false);
            // The three forced-channel selects reuse getInterfacefortype with the same 21, 31 and
            // 41 arguments as the alarm selects, passing the first set of ForceInterface fields.
            @__w.Write(this.getInterfacefortype(configInfo.ForceInterfaceYD + "", 21));
            this.WriteUTF8ResourceString(@__w, 11846, 271, false);
            @__w.Write(this.getInterfacefortype(configInfo.ForceInterfaceLT + "", 31));
            this.WriteUTF8ResourceString(@__w, 12117, 271, false);
            @__w.Write(this.getInterfacefortype(configInfo.ForceInterfaceDX + "", 41));
            this.WriteUTF8ResourceString(@__w, 12388, 680, false);
            // A second, parallel forced-channel block uses UseForceInterface2, ForceLong2 and the
            // ForceInterface*2 fields, with the same layout and arguments as the first.
            if ((configInfo.UseForceInterface2 == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"UseForceInterface2\" />不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio" +
                    "\" value=\"1\" ");
            if ((configInfo.UseForceInterface2 == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"UseForceInterface2\" />按客户设置\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"" +
                    "radio\" value=\"2\" ");
            if ((configInfo.UseForceInterface2 == 2)) {
                @__w.Write(" checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(@__w, 13068, 340, false);
            @__w.Write(configInfo.ForceLong2);
            this.WriteUTF8ResourceString(@__w, 13408, 632, false);
            @__w.Write(this.getInterfacefortype(configInfo.ForceInterfaceYD2 + "", 21));
            this.WriteUTF8ResourceString(@__w, 14040, 279, false);
            @__w.Write(this.getInterfacefortype(configInfo.ForceInterfaceLT2 + "", 31));
            this.WriteUTF8ResourceString(@__w, 14319, 279, false);
            @__w.Write(this.getInterfacefortype(configInfo.ForceInterfaceDX2 + "", 41));
            this.WriteUTF8ResourceString(@__w, 14598, 603, false);
            // The UseMobileArea group has options 0, 1 and 2 and is followed by the raw
            // mobilemaxsend number.
            if ((configInfo.UseMobileArea == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"useMobileArea\" />不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value" +
                    "=\"1\" ");
            if ((configInfo.UseMobileArea == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"useMobileArea\" />按客户设置\r\n                    &nbsp;\r\n\t\t\t\t\t<input typ" +
                    "e=\"radio\" value=\"2\" ");
            if ((configInfo.UseMobileArea == 2)) {
                @__w.Write(" checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(@__w, 15201, 350, false);
            @__w.Write(configInfo.mobilemaxsend);
            this.WriteUTF8ResourceString(@__w, 15551, 412, false);
            // The MustSendNums group has three options, 0, 1 and 2.
            if ((configInfo.MustSendNums == 0)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"MustSendNums\" />不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=" +
                    "\"1\" ");
            if ((configInfo.MustSendNums == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"MustSendNums\" />按客户设置\r\n                    &nbsp;\r\n\t\t\t\t\t<input type" +
                    "=\"radio\" value=\"2\" ");
            if ((configInfo.MustSendNums == 2)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"MustSendNums\" />按全局配置\r\n\t\t\t\t\t\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n         " +
                    "       ");
            // The paysconfig radios use values 1 and 2 with no 0 option. Without
            // checkright(1010901), a hidden paysconfig input fixed at 2 is written instead.
            if ((this.checkright(1010901) == true)) {
                @__w.Write("\r\n                \r\n                <tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" " +
                        "class=\"left\" align=\"right\"><b>是否启用支付配置：</b></td>\r\n\t\t\t\t\t<td height=\"25\" width=\"" +
                        "*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" value=\"1\" ");
                if ((configInfo.paysconfig == 1)) {
                    @__w.Write(" checked=\"checked\"");
                }
                @__w.Write(" name=\"paysconfig\" />启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value" +
                        "=\"2\" ");
                if ((configInfo.paysconfig == 2)) {
                    @__w.Write(" checked=\"checked\"");
                }
                @__w.Write(" name=\"paysconfig\" />停用\r\n\t\t\t\t\t\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</" +
                        "tr>\r\n\r\n                ");
            } else {
                @__w.Write("\r\n                    <input id=\"paysconfig\" style=\"width:125px\"" +
                        " type=\"hidden\" name=\"paysconfig\" value=\"2\" />\r\n                ");
            }
            // With checkright(6503), the recharge message rows render from resource slices and
            // configInfo values. Without it, a single resource slice is written in their place.
            if ((this.checkright(6503) == true)) {
                this.WriteUTF8ResourceString(@__w, 15963, 491, false);
                // rechargemessageused is a three-option group with values 0, 1 and 2.
                if ((configInfo.rechargemessageused == 0)) {
                    @__w.Write(" checked=\"checked\"");
                }
                @__w.Write(" name=\"rechargemessageused\" />全部不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=" +
                        "\"radio\" value=\"1\" ");
                if ((configInfo.rechargemessageused == 1)) {
                    @__w.Write(" checked=\"checked\"");
                }
                @__w.Write(" name=\"rechargemessageused\" />全部启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"r" +
                        "adio\" value=\"2\" ");
                if ((configInfo.rechargemessageused == 2)) {
                    @__w.Write(" checked=\"checked\"");
                }
                this.WriteUTF8ResourceString(@__w, 16454, 343, false);
                // rechargemessagetime is written raw into a text input.
                @__w.Write(configInfo.rechargemessagetime);
                this.WriteUTF8ResourceString(@__w, 16797, 436, false);
                // getInterfacegroups builds the selectable group list from the stored
                // rechargemessageigroup value.
                @__w.Write(this.getInterfacegroups(configInfo.rechargemessageigroup));
                this.WriteUTF8ResourceString(@__w, 17233, 294, false);
                // The message text and time fields are HTML-encoded, with null becoming an empty
                // string.
                @__w.Write(HttpUtility.HtmlEncode(configInfo.rechargemessagetext + ""));
                this.WriteUTF8ResourceString(@__w, 17527, 351, false);
                @__w.Write(HttpUtility.HtmlEncode(configInfo.rechargemessagedates + ""));
                // The time input opens the WdatePicker widget in HH:mm:ss format on focus.
                @__w.Write("\" type=\"text\" onFocus=\"WdatePicker({skin:\'whyGreen\',dateFmt:\'HH:mm:ss\'})\"" +
                        " class=\"Wdate\"/>\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\r\n                ");
            } else {
                // Fallback markup for users without the right, taken from its own resource slice.
                this.WriteUTF8ResourceString(@__w, 17878, 501, false);
            }
            // The containstext section, gated on checkright(6505), holds two groups
            // (containstextused with 0, 1, 2 and containstextsends with 0, 1) plus an encoded
            // textarea of phrases.
            if ((this.checkright(6505) == true)) {
                this.WriteUTF8ResourceString(@__w, 18379, 497, false);
                if ((configInfo.containstextused == 0)) {
                    @__w.Write(" checked=\"checked\"");
                }
                @__w.Write(" name=\"containstextused\" />全部不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"r" +
                        "adio\" value=\"1\" ");
                if ((configInfo.containstextused == 1)) {
                    @__w.Write(" checked=\"checked\"");
                }
                @__w.Write(" name=\"containstextused\" />全部启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio" +
                        "\" value=\"2\" ");
                if ((configInfo.containstextused == 2)) {
                    @__w.Write(" checked=\"checked\"");
                }
                this.WriteUTF8ResourceString(@__w, 18876, 314, false);
                if ((configInfo.containstextsends == 0)) {
                    @__w.Write(" checked=\"checked\"");
                }
                @__w.Write(" name=\"containstextsends\" />拒绝提交\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"ra" +
                        "dio\" value=\"1\" ");
                if ((configInfo.containstextsends == 1)) {
                    @__w.Write(" checked=\"checked\"");
                }
                this.WriteUTF8ResourceString(@__w, 19190, 320, false);
                // The encoded phrase list goes between the textarea tags, so a stored
                // "</textarea>" cannot end the element early.
                @__w.Write(HttpUtility.HtmlEncode(configInfo.containstextusedtext + ""));
                @__w.Write("</textarea>用换行分割，注意是换行\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\r\n                ");
            } else {
                // Without the right, three hidden inputs supply defaults: 0, 0 and an empty phrase
                // list.
                @__w.Write("\r\n                <input type=\"hidden\" value=\"0\" name=\"containstextused" +
                        "\" />\r\n                <input type=\"hidden\" value=\"0\" name=\"containstextsend" +
                        "s\" />\r\n                <input type=\"hidden\" value=\"\" name=\"containstextusedtex" +
                        "t\" />\r\n                ");
            }
            // This slice opens the autosorts row. That group is tested against 2 first and then 1,
            // and never against 0.
            this.WriteUTF8ResourceString(@__w, 19510, 832, false);
            if ((configInfo.autosorts == 2)) {
                @__w.Write(" checked=\"checked\"");
            }
            @__w.Write(" name=\"autosorts\" />停用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1" +
                    "\" ");
            if ((configInfo.autosorts == 1)) {
                @__w.Write(" checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(@__w, 20342, 317, false);
            // sortfirstuser is HTML-encoded, with null written as an empty string.
            @__w.Write(HttpUtility.HtmlEncode(configInfo.sortfirstuser + ""));
            // The final slice closes the form and the page; its offset and length end the chain of
            // resource slices.
            this.WriteUTF8ResourceString(@__w, 20659, 663, false);
        }
        
        /// <summary>
        /// Wires the page together for each request, in a fixed order that rendering depends on.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void @FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the page at the shared string resource. Without this, the
            // WriteUTF8ResourceString calls in the render method would have no data to read.
            this.SetStringResourcePointer(global::ASP.config_aspx.@__stringResource, 0);
            // Installs the render delegate. Passing the page itself makes the page both builder
            // and target.
            this.@__BuildControlTree(this);
            // Attaches the shared dependency list prepared in the constructor.
            this.AddWrappedFileDependencies(global::ASP.config_aspx.@__fileDependencies);
            // Turns on request validation, so the form, query string and cookie collections are
            // checked for dangerous input when they are read later in the request.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed value, the same for every instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1010743710;
        }
        
        /// <summary>
        /// Delegates to the base page, which runs the page lifecycle and in the end invokes the
        /// render delegate installed in __BuildControlTree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
