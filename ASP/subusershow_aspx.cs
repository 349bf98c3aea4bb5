/*
 * Renders an HTML form for viewing and editing one sub-user's settings by writing fixed markup and
 * per-user values straight to the response writer. The constructor loads a shared string resource
 * and a file-dependency list into static fields once. FrameworkInitialize then points each
 * instance at that resource and installs __Render__control1 as the render delegate, so all page
 * output comes from that one method. Rendering interleaves resource chunks, read by offset and
 * length, with fields of userinfo and text from helpers inherited from _subusershow. Radio buttons
 * are pre-checked by comparing stored codes, and whole rows are shown, hidden or replaced by
 * hidden inputs according to checkright results and the IsSms, IsMms and IsVms flags.
 */
using System;
using System.Web;
using System.Web.Util;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ASP {
    /// <summary>
    /// Inherits userinfo, checkright and the other helpers used while rendering from _subusershow.
    /// Implementing IHttpHandler lets ASP.NET hand a request straight to ProcessRequest below.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class subusershow_aspx : _subusershow, System.Web.IHttpHandler {
        
        #pragma warning disable 1998
        /// <summary>
        /// Runs for every instance. The block guarded by __initialized runs only while the flag is
        /// false, so later instances share the same resource object and dependency list instead of
        /// reloading them.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public subusershow_aspx() {
            AppRelativeVirtualPath = @"~/subusershow.aspx";
            if ((__initialized == false)) {
                // The object returned here holds every static markup chunk.
                // WriteUTF8ResourceString later reads slices of it by offset and length, so fixed
                // text can only render after SetStringResourcePointer has been given this object.
                __stringResource = this.ReadStringResource();
                // Two entries: the markup file and its code-behind. The wrapped list is added to
                // each instance in FrameworkInitialize, so both files are registered as
                // dependencies of the page.
                string[] dependencies = new string[2];
                dependencies[0] = "~/subusershow.aspx";
                dependencies[1] = "~/subusershow.aspx.cs";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after both statics are filled. If ReadStringResource or
                // GetWrappedFileDependencies throws, the flag stays false and the next
                // construction tries again.
                __initialized = true;
            }
            // ScriptTimeout is measured in seconds, so 30000000 allows about 347 days (30000000 /
            // 86400 ≈ 347.2). It is assigned on every construction, not only the first.
            Server.ScriptTimeout = 30000000;
        }
        #pragma warning restore 1998
        
        /// <summary>
        /// Shared by all instances in the application domain. It stays false until the constructor
        /// has filled the two fields below.
        /// </summary>
        private static bool __initialized = false;
        
        /// <summary>
        /// Resource handle from ReadStringResource. It is passed to SetStringResourcePointer on
        /// each instance so the offsets used by WriteUTF8ResourceString resolve against it.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Wrapped dependency list, built once and added to each instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Called from FrameworkInitialize with the page itself as __ctrl. No child controls are
        /// added: the page's whole output comes from the render delegate set here, so markup
        /// changes belong in __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(subusershow_aspx @__ctrl) {
            // Runs InitializeCulture before the render delegate is attached, so whatever culture
            // it applies is in place by the time values are written.
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole form in one fixed order. Each WriteUTF8ResourceString call emits the
        /// next slice of static markup, and the Write calls between them fill in values, checked
        /// flags and helper output. The slices are contiguous: 0 with length 1590, then 1590 with
        /// length 356, then 1946 (1590 + 356) with length 434, and so on. Adding or removing a
        /// resource call without adjusting the later offsets would shift every following chunk.
        /// parameterContainer is not used.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The first chunk ends inside the value attribute of the userid input, so the userid
            // written next lands between its quotes. It is written without encoding.
            WriteUTF8ResourceString(@__w, 0, 1590, false);
            __w.Write(userinfo.userid);
            __w.Write("\" name=\"userid\" >\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t账号\r\n\t\t\t\t\t：</td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t\r\n\t\t\t\t\t\t<input id=\"account\" style=\"width:125px\" type=\"text\" value=\"");
            // HtmlAttributeEncode escapes double quotes, ampersands and less-than signs, so the
            // account text stays inside the value attribute opened by the preceding literal.
            __w.Write(HttpUtility.HtmlAttributeEncode(userinfo.account));
            WriteUTF8ResourceString(@__w, 1590, 356, false);
            __w.Write(HttpUtility.HtmlEncode(userinfo.password));
            WriteUTF8ResourceString(@__w, 1946, 434, false);
            // The result of getCustomGroup is written as markup with no encoding, so whatever HTML
            // it returns for custgroupid goes into the form as is.
            __w.Write( getCustomGroup(userinfo.custgroupid));
            WriteUTF8ResourceString(@__w, 2380, 288, false);
            // This field and the contact fields that follow are HTML-encoded, so characters such
            // as < or & in stored text display as text instead of changing the form's structure.
            __w.Write(HttpUtility.HtmlEncode(userinfo.extno));
            WriteUTF8ResourceString(@__w, 2668, 524, false);
            __w.Write(HttpUtility.HtmlEncode(userinfo.company));
            WriteUTF8ResourceString(@__w, 3192, 389, false);
            __w.Write(HttpUtility.HtmlEncode(userinfo.companyAddr));
            WriteUTF8ResourceString(@__w, 3581, 373, false);
            __w.Write(HttpUtility.HtmlEncode(userinfo.manager));
            WriteUTF8ResourceString(@__w, 3954, 341, false);
            __w.Write(HttpUtility.HtmlEncode(userinfo.realname));
            WriteUTF8ResourceString(@__w, 4295, 369, false);
            __w.Write(HttpUtility.HtmlEncode(userinfo.telephone));
            WriteUTF8ResourceString(@__w, 4664, 346, false);
            __w.Write(HttpUtility.HtmlEncode(userinfo.mobile));
            WriteUTF8ResourceString(@__w, 5010, 343, false);
            __w.Write(HttpUtility.HtmlEncode(userinfo.qq));
            WriteUTF8ResourceString(@__w, 5353, 335, false);
            __w.Write(HttpUtility.HtmlEncode(userinfo.email));
            WriteUTF8ResourceString(@__w, 5688, 360, false);
            __w.Write(HttpUtility.HtmlEncode(userinfo.valiipaddruse));
            WriteUTF8ResourceString(@__w, 6048, 386, false);
            // Radio pairs follow one pattern: an input gets checked="checked" only when the stored
            // code equals its own value. Codes outside the listed values leave every radio
            // unchecked. For example, valiipaddr = 2 writes neither attribute, and the browser
            // then submits no valiipaddr field unless the user picks one.
            if(userinfo.valiipaddr == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"0\"  />不绑定\r\n\t\t\t\t\t<input type=\"radio\" name=\"valiipaddr\" ");
            if(userinfo.valiipaddr == 1){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"1\" />绑定\r\n\t\t\t\t\t<br />是否进行强制绑定IP，绑定之后，强制使用固定的IP发送，强制继承\r\n\t\t\t\t</td></tr>\r\n\t\t\t\t\t");
            // The deduct and deductstart inputs exist only when checkright(424) returns true.
            // There is no else branch, so otherwise the form has no deduct inputs at all, unlike
            // later sections that fall back to hidden fields.
            if(checkright(424)) {
                __w.Write("\r\n\t\t\t\t    <tr>\r\n\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t    扣量百分比\r\n\t\t\t\t    ：</td>\r\n\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t    <input id=\"deduct\" style=\"width:125px\" type=\"text\" name=\"deduct\" value=\"");
                // Numeric settings such as deduct and deductstart are written unencoded into value
                // attributes, formatted as text by Write.
                __w.Write(userinfo.deduct);
                __w.Write("\" maxlength=\"6\" minLength=\"0\" nullable=\"true\" errMsg=\"扣量百分比\" valueType=\"INTEGER\"/>\r\n                        扣量初始值：<input id=\"deductstart\" style=\"width:125px\" type=\"text\" name=\"deductstart\" value=\"");
                __w.Write(userinfo.deductstart);
                __w.Write("\" maxlength=\"6\" minLength=\"0\" nullable=\"true\" errMsg=\"扣量初始值\" valueType=\"INTEGER\">\r\n\t\t\t\t    </td>\r\n                    \r\n\t\t\t\t    </tr>\r\n\t\t\t\t    ");
            }
            __w.Write("\r\n\t\t\t\t\t\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t是否支持自动收集号码白名单\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"iscollectwhite\"  ");
            // The value of iscollectwhite also controls whether the isusewhite radios below are
            // disabled.
            if(userinfo.iscollectwhite == 0) { 
                __w.Write("checked=\"checked\"");
            }
            __w.Write("  value=\"0\" onclick=\"showusewhite(0);\" />不支持\r\n\t\t\t\t\t<input type=\"radio\" name=\"iscollectwhite\"  ");
            if(userinfo.iscollectwhite == 1) { 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 6434, 478, false);
            // The isusewhite radios are checked from isusewhite but disabled whenever
            // iscollectwhite is 0. A disabled radio is left out of a form submission. Any
            // iscollectwhite other than 0 leaves them enabled.
            if(userinfo.isusewhite == 0){ 
                __w.Write("checked=\"checked\"");
            }
            if(userinfo.iscollectwhite == 0){ 
                __w.Write("disabled");
            }
            __w.Write(" />不启用\r\n\t\t\t\t\t<input type=\"radio\" name=\"isusewhite\" value=\"1\" ");
            if(userinfo.isusewhite == 1){ 
                __w.Write("checked=\"checked\"");
            }
            if(userinfo.iscollectwhite == 0){ 
                __w.Write("disabled");
            }
            WriteUTF8ResourceString(@__w, 6912, 350, false);
            // IsNullOrEmpty runs first, so a null showupTime short-circuits before Equals is
            // called. Null, empty, or any text other than "0" or "1" leaves both showupTime radios
            // unchecked.
            if(!string.IsNullOrEmpty(userinfo.showupTime) && userinfo.showupTime.Equals("0")){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" />显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"showupTime\" value=\"1\" ");
            if(!string.IsNullOrEmpty(userinfo.showupTime) && userinfo.showupTime.Equals("1")){ 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 7262, 335, false);
            // UseBackSeg follows the same 0/1 rule, with 0 first.
            if(userinfo.UseBackSeg == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write("/>不启用\r\n\t\t\t\t\t<input type=\"radio\" name=\"useBackSeg\" value=\"1\" ");
            if(userinfo.UseBackSeg == 1){ 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 7597, 363, false);
            if(userinfo.issub == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" />不支持\r\n\t\t\t\t\t<input type=\"radio\" name=\"issub\" value=\"1\" ");
            if(userinfo.issub == 1){ 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 7960, 574, false);
            if(userinfo.isdownload == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" />不支持\r\n\t\t\t\t\t<input type=\"radio\" name=\"isdownload\" value=\"1\"  ");
            if(userinfo.isdownload == 1){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" />支持\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t\r\n\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t付费方式\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"payinfo\" value=\"0\"  ");
            // payinfo also decides further down whether the message total and remaining rows
            // appear; only 0 shows them.
            if(userinfo.payinfo == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" >预付费\r\n\t\t\t\t\t<input type=\"radio\" name=\"payinfo\" value=\"1\" ");
            if(userinfo.payinfo == 1){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" >后付费  \r\n\t\t\t\t</td></tr>\r\n\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t是否支持查看状态报告\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t    <input type=\"radio\" name=\"isstatus\" ");
            // isstatus has three options, 0, 1 and 2. The third radio's checked flag is written
            // just before the resource chunk that completes that input.
            if(userinfo.isstatus == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"0\" />不显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"isstatus\" ");
            if(userinfo.isstatus == 1){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"1\" />只显示提交失败为发送失败状态\r\n\t\t\t\t\t<input type=\"radio\" name=\"isstatus\" ");
            if(userinfo.isstatus == 2){ 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 8534, 827, false);
            // charge checks one of two radios and also sets the initial visibility of the isshow
            // span below.
            if(userinfo.charge == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(">提交量  \r\n\t\t\t\t\t<input type=\"radio\" name=\"charge\" value=\"1\" onclick=\"showres(1)\" ");
            if(userinfo.charge == 1){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" >成功量\r\n\t\t\t\t\t<span id=\"isshow\" style=\"");
            // The span holding the isrestore radios starts hidden only when charge is 0. For
            // charge 1, or any other value, display:none is omitted and the span is visible on
            // load.
            if(userinfo.charge == 0){ 
                __w.Write("display:none;");
            }
            __w.Write("color:Blue;\" > 是否自动返还：<input type=\"radio\" name=\"isrestore\" ");
            if(userinfo.isrestore == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"0\" />不自动返还\r\n\t\t\t\t\t<input type=\"radio\" name=\"isrestore\" ");
            if(userinfo.isrestore == 1){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"1\" />自动返还\r\n\t\t\t\t\t</span>\r\n\t\t\t\t</td></tr>\r\n\t\t\t\t\r\n                <tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t是否显示扣量数据\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"showdedcutes\" ");
            if(userinfo.showdedcutes == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"0\" />显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"showdedcutes\" ");
            if(userinfo.showdedcutes == 1){ 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 9361, 325, false);
            if(userinfo.dedcutescont == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"0\" />采用默认\r\n\t\t\t\t\t<input type=\"radio\" name=\"dedcutescont\" ");
            if(userinfo.dedcutescont == 1){ 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 9686, 350, false);
            // Same showupTime test as earlier. It writes another pair of radios with the same name
            // attribute, and both pairs reflect the one stored value.
            if(!string.IsNullOrEmpty(userinfo.showupTime) && userinfo.showupTime.Equals("0")){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" />显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"showupTime\" value=\"1\" ");
            if(!string.IsNullOrEmpty(userinfo.showupTime) && userinfo.showupTime.Equals("1")){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" />不显示\r\n\t\t\t\t\t<br />客户查询状态的时候，能够显示报告回执时间\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t\r\n\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t是否失败补发\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t    <input type=\"radio\" name=\"isresend\"");
            if(userinfo.isresend == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write("  checked=\"checked\" value=\"0\" />不支持\r\n\t\t\t\t\t<input type=\"radio\" name=\"isresend\"");
            if(userinfo.isresend == 1){ 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 10036, 330, false);
            if(userinfo.islongsms == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" />不支持\r\n\t\t\t\t\t<input type=\"radio\" name=\"islongsms\" value=\"1\"");
            if(userinfo.islongsms == 1){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" />支持\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t是否接收短信\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t    <input type=\"radio\" name=\"iscall\" ");
            // iscall is compared with the string literals "0" and "1", not with integers, so only
            // those exact texts check a radio.
            if(userinfo.iscall == "0"){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"0\" />不接受\r\n\t\t\t\t\t<input type=\"radio\" name=\"iscall\" value=\"1\"");
            if(userinfo.iscall == "1"){ 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 10366, 318, false);
            // Another isstatus group with the same name and values, checked from the same stored
            // code as the earlier group.
            if(userinfo.isstatus == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"0\" />不显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"isstatus\" ");
            if(userinfo.isstatus == 1){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"1\" />只显示提交失败为发送失败状态\r\n\t\t\t\t\t<input type=\"radio\" name=\"isstatus\" ");
            if(userinfo.isstatus == 2){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"2\" />显示全部状态\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t\t\r\n\t\t\t\t<tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t发送是否审核\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"isaudit\" ");
            if(userinfo.isaudit == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"0\"  onclick=\"showaud(0)\" />不审核\r\n\t\t\t\t\t<input type=\"radio\" name=\"isaudit\" ");
            if(userinfo.isaudit == 1){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"1\" onclick=\"showaud(1)\" />审核\r\n\t\t\t\t\t<span id=\"showaudit\" style=\"");
            // The showaudit span, holding the audit count and accumulation settings, starts hidden
            // only when isaudit is 0.
            if(userinfo.isaudit == 0){ 
                __w.Write("display:none;");
            }
            __w.Write("color:Blue;\"> <br />审核条数：<input type=\"text\" id=\"auditnum\" style=\"width:60px;\" name=\"auditnum\" value=\"");
            // auditnum is written unencoded into the auditnum value attribute.
            __w.Write(userinfo.auditnum);
            __w.Write("\" /><font color=\"red\">该用户单次提交短信条数大于审核条数时就需要等待审核后才能发送</font><br />是否累计审核：<input type=\"radio\" ");
            if(userinfo.isaccumulate == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" name=\"isaccumulate\" onclick=\"showaccu(0)\" value=\"0\"  />否\r\n\t\t\t\t\t<input type=\"radio\" name=\"isaccumulate\" ");
            if(userinfo.isaccumulate == 1){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"1\" onclick=\"showaccu(1)\" />是  <font color=\"red\">用于客户每次提交几条的情况</font><a id=\"showacc\" style=\"");
            // The showacc element is opened inside the showaudit span, so its fields are hidden on
            // load if either isaudit or isaccumulate is 0. For example, with isaudit 1 and
            // isaccumulate 0, the audit count shows but the accumulate and previoustime fields do
            // not.
            if(userinfo.isaccumulate == 0){ 
                __w.Write("display:none;");
            }
            __w.Write("color:Blue;\"><br />累计条数：<input type=\"text\" id=\"accumulate\" style=\"width:60px;\" name=\"accumulate\" value=\"");
            __w.Write(userinfo.accumulate);
            __w.Write("\" /> 累计时间：<input type=\"text\" id=\"previoustime\" style=\"width:60px;\" name=\"previoustime\" value=\"");
            __w.Write(userinfo.previoustime);
            WriteUTF8ResourceString(@__w, 10684, 449, false);
            // subpackage is written unencoded between two resource chunks.
            __w.Write(userinfo.subpackage);
            WriteUTF8ResourceString(@__w, 11133, 394, false);
            // isshowinterface uses the same 0/1 checked rule.
            if(userinfo.isshowinterface == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write("  value=\"0\" />不显示\r\n\t\t\t\t\t<input type=\"radio\" name=\"isshowinterface\"  ");
            if(userinfo.isshowinterface == 1){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write("value=\"1\" />显示\r\n\t\t\t\t\t<font color=\"red\">表示是否在客户端状态报告列表里面显示使用的那个发送通道（网关接口）</font>\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t\t\r\n\t\t\t\t\t");
            // The total and remaining rows appear only when payinfo is 0. Remaining is computed
            // here as point minus isusedpoint, with no clamping in this code: point 1000 and
            // isusedpoint 250 print 750.
            if(userinfo.payinfo == 0) { 
                __w.Write("\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t    短信总数\r\n\t\t\t\t\t    ：</td>\r\n\t\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">");
                __w.Write(userinfo.point);
                __w.Write("\r\n\t\t\t\t\t\t    条\r\n\t\t\t\t\t    </td></tr>\r\n\t\t\t\t\t    <tr>\r\n\t\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t    剩余短信\r\n\t\t\t\t\t    ：</td>\r\n\t\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">");
                __w.Write(userinfo.point - userinfo.isusedpoint);
                __w.Write("\r\n\t\t\t\t\t\t    条\r\n\t\t\t\t\t    </td>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t\t");
            } 
            __w.Write("\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\r\n\t\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t\t    单价\r\n\t\t\t\t\t    ：</td>\r\n\t\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t\t    <input style=\"width:80px\" type=\"text\" id=\"price\" name=\"price\" value=\"");
            // price, smslong and Priority are each written unencoded between resource chunks,
            // completing the value of an input that the surrounding markup opens.
            __w.Write(userinfo.price);
            WriteUTF8ResourceString(@__w, 11527, 391, false);
            __w.Write(userinfo.smslong);
            WriteUTF8ResourceString(@__w, 11918, 536, false);
            __w.Write(userinfo.Priority);
            WriteUTF8ResourceString(@__w, 12454, 405, false);
            // UseBlack lists value 1 before value 0, the reverse of most pairs. Each radio is
            // still checked only on an exact match.
            if(userinfo.UseBlack == 1){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write("  value=\"1\" />启用\r\n\t\t\t\t\t        <input type=\"radio\" name=\"useBlack\"  ");
            if(userinfo.UseBlack == 0){ 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 12859, 334, false);
            // UseForceInterface and UseForceInterface2 below use the same 1-then-0 ordering.
            if(userinfo.UseForceInterface == 1){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"1\" />启用\r\n\t\t\t\t\t        <input type=\"radio\" name=\"useForceInterface\" ");
            if(userinfo.UseForceInterface == 0){ 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 13193, 559, false);
            if(userinfo.UseForceInterface2 == 1){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"1\" />启用\r\n\t\t\t\t\t        <input type=\"radio\" name=\"useForceInterface2\" ");
            if(userinfo.UseForceInterface2 == 0){ 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 13752, 572, false);
            // sendForceSign picks between 0 and 1. The forceSign text written after it is
            // HTML-encoded.
            if(userinfo.sendForceSign == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"0\" />否\r\n\t\t\t\t\t        <input type=\"radio\" name=\"sendForceSign\" ");
            if(userinfo.sendForceSign == 1){ 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 14324, 430, false);
            __w.Write(HttpUtility.HtmlEncode(userinfo.forceSign));
            WriteUTF8ResourceString(@__w, 14754, 407, false);
            if(userinfo.MustSign == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"0\" />否\r\n\t\t\t\t\t        <input type=\"radio\" name=\"mustSign\" ");
            if(userinfo.MustSign == 1){ 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 15161, 456, false);
            // sendForceSignLocs has three radios, with values 0, 1 and 2. The third is completed
            // by the resource chunk that follows its checked flag.
            if(userinfo.sendForceSignLocs == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write("  value=\"0\" />任意位置签名\r\n\t\t\t\t        <input type=\"radio\" name=\"sendForceSignLocs\" ");
            if(userinfo.sendForceSignLocs == 1){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" value=\"1\" />后置签名\r\n\t\t\t\t        <input type=\"radio\" name=\"sendForceSignLocs\" ");
            if(userinfo.sendForceSignLocs == 2){ 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 15617, 536, false);
            if(userinfo.sendForceSignAuto == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write("  value=\"0\" />不自动调节\r\n\t\t\t\t        <input type=\"radio\" name=\"sendForceSignAuto\" ");
            if(userinfo.sendForceSignAuto == 1){ 
                __w.Write("checked=\"checked\"");
            }
            WriteUTF8ResourceString(@__w, 16153, 494, false);
            // Remark is HTML-encoded inside a textarea, so a stored < or </textarea> in the remark
            // shows as text and cannot end the element early.
            __w.Write(HttpUtility.HtmlEncode(userinfo.Remark));
            __w.Write("</textarea>\r\n\t\t\t\t        </td>\r\n\t\t\t\t    </tr>\r\n                    \r\n\t\t\t\t    ");
            // With checkright(41001) true, the report and MO settings are editable. Otherwise the
            // else branch writes the current getreportmotype, reporturls and mourls as hidden
            // inputs, so a submitted form still carries the stored values.
            if(checkright(41001)) {
                __w.Write("\r\n                <tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t报告上行获取方式\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"getreportmotype\" ");
                if(userinfo.getreportmotype == 0){ 
                    __w.Write("checked=\"checked\"");
                }
                __w.Write("  value=\"0\" />主动获取\r\n\t\t\t\t\t<input type=\"radio\" name=\"getreportmotype\" ");
                if(userinfo.getreportmotype == 1){ 
                    __w.Write("checked=\"checked\"");
                }
                WriteUTF8ResourceString(@__w, 16647, 370, false);
                // reporturls and mourls go into value attributes, so they are attribute-encoded to
                // keep a quote in a URL from ending the attribute.
                __w.Write(HttpUtility.HtmlAttributeEncode(userinfo.reporturls));
                WriteUTF8ResourceString(@__w, 17017, 357, false);
                __w.Write(HttpUtility.HtmlAttributeEncode(userinfo.mourls));
                __w.Write("\" name=\"mourls\"  maxlength=\"512\" nullable=\"false\" errMsg=\"推送上行地址\" valueType=\"STRING\" />\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                ");
            } else {  
                __w.Write("  \r\n                  <tr>\r\n                  <td colspan=\"2\">\r\n                  <input type=\"hidden\" name=\"getreportmotype\" id=\"getreportmotype\"  value=\"");
                __w.Write(userinfo.getreportmotype);
                __w.Write("\" />\r\n                  <input type=\"hidden\" name=\"reporturls\" id=\"reporturls\"  value=\"");
                // HtmlEncode also escapes double quotes, so the hidden value attributes stay
                // intact for any stored URL.
                __w.Write(HttpUtility.HtmlEncode(userinfo.reporturls));
                __w.Write("\" />\r\n                  <input type=\"hidden\" name=\"mourls\" id=\"mourls\"  value=\"");
                __w.Write(HttpUtility.HtmlEncode(userinfo.mourls));
                __w.Write("\" />\r\n                  </td>\r\n                  </tr>\r\n                  ");
            }
            // The minsend rows appear only with checkright(41081). minsendused, minsendsorts,
            // minsendwaits and minsenddedcut are each 0/1 radio pairs, and minsendnum is written
            // unencoded into its field.
            if(checkright(41081)) {
                WriteUTF8ResourceString(@__w, 17374, 362, false);
                if(userinfo.minsendused == 0){ 
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsendused\" value=\"1\" ");
                if(userinfo.minsendused == 1){ 
                    __w.Write("checked=\"checked\"");
                }
                WriteUTF8ResourceString(@__w, 17736, 584, false);
                __w.Write(userinfo.minsendnum);
                WriteUTF8ResourceString(@__w, 18320, 695, false);
                if(userinfo.minsendsorts == 0){ 
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" />不允许\r\n                            <input type=\"radio\" name=\"minsendsorts\" value=\"1\" ");
                if(userinfo.minsendsorts == 1){ 
                    __w.Write("checked=\"checked\"");
                }
                WriteUTF8ResourceString(@__w, 19015, 595, false);
                if(userinfo.minsendwaits == 0){ 
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsendwaits\" value=\"1\" ");
                if(userinfo.minsendwaits == 1){ 
                    __w.Write("checked=\"checked\"");
                }
                WriteUTF8ResourceString(@__w, 19610, 601, false);
                if(userinfo.minsenddedcut == 0){ 
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsenddedcut\" value=\"1\" ");
                if(userinfo.minsenddedcut == 1){ 
                    __w.Write("checked=\"checked\"");
                }
                WriteUTF8ResourceString(@__w, 20211, 733, false);
            } else { 
                // When checkright(41081) is false, one resource chunk at offset 20944, length 501,
                // is written in place of those rows. This call and the one at offset 27630 are the
                // only resource calls passing true as the last argument.
                WriteUTF8ResourceString(@__w, 20944, 501, true);
            }
            // Without checkright(41082), the hidden mobilemaxsend input carries the literal 0, not
            // userinfo.mobilemaxsend, so a submitted form sends 0 for that field.
            if(checkright(41082)) {
                WriteUTF8ResourceString(@__w, 21445, 302, false);
                // mobilemaxsend is written unencoded. The text after the input states that 0 means
                // no limit.
                __w.Write(userinfo.mobilemaxsend);
                __w.Write("\" maxlength=\"10\" minLength=\"1\" nullable=\"true\" errMsg=\"每个号码每天提交次数不超过\" valueType=\"INTEGER\" />\r\n                    0表示提交无限制\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                  ");
            } else { 
                __w.Write(" \r\n                  <tr>\r\n                  <td colspan=\"2\">\r\n                   <input type=\"hidden\" name=\"mobilemaxsend\" value=\"0\" />\r\n                   </td>\r\n                   </tr>\r\n                  ");
            }
            __w.Write("\r\n\r\n\t\t\t\t     <tr>\r\n\t\t\t\t        <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t        短信通道组\r\n\t\t\t\t        ：</td>\r\n\t\t\t\t        <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t        ");
            // The text returned by GetInterfaceGroupName for interfaceGroupId is written
            // unencoded. It is followed by a table whose rows each hold one getInterface result.
            __w.Write(GetInterfaceGroupName(userinfo.interfaceGroupId));
            WriteUTF8ResourceString(@__w, 21747, 432, false);
            // In this block the second argument is 0. The first argument runs 1, 5, 4, 2, 3, one
            // per row, and each result is placed after the row label written just before it.
            __w.Write(getInterface(1, 0));
            __w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">电信灵通</td>\r\n\t\t\t\t            <td align=\"left\">");
            __w.Write(getInterface(5, 0));
            __w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">电信CDMA</td>\r\n\t\t\t\t            <td align=\"left\">");
            __w.Write(getInterface(4, 0));
            __w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">移动</td>\r\n\t\t\t\t            <td align=\"left\">");
            __w.Write(getInterface(2, 0));
            __w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;border-bottom:none;\" width=\"80\">联通</td>\r\n\t\t\t\t            <td align=\"left\">");
            __w.Write(getInterface(3, 0));
            WriteUTF8ResourceString(@__w, 22179, 316, false);
            // The same five first arguments repeat with second argument 1 in the block headed by
            // interfaceMMSGroupId.
            __w.Write(GetInterfaceGroupName(userinfo.interfaceMMSGroupId));
            WriteUTF8ResourceString(@__w, 22495, 428, false);
            __w.Write( getInterface(1, 1));
            __w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">电信灵通</td>\r\n\t\t\t\t            <td align=\"left\">");
            __w.Write(getInterface(5, 1));
            __w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">电信CDMA</td>\r\n\t\t\t\t            <td align=\"left\">");
            __w.Write(getInterface(4, 1));
            __w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">移动</td>\r\n\t\t\t\t            <td align=\"left\">");
            __w.Write(getInterface(2, 1));
            __w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;border-bottom:none;\" width=\"80\">联通</td>\r\n\t\t\t\t            <td align=\"left\">");
            __w.Write(getInterface(3, 1));
            __w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            </table>\r\n\t\t\t\t\t        \r\n\t\t\t\t        </td>\r\n\t\t\t\t    </tr>\r\n\t\t\t\t\t\r\n                ");
            // The package group row and its three getPackage rows, with arguments 0, 1 and 2,
            // appear only with checkright(300105). There is no hidden fallback, so these fields
            // are absent otherwise.
            if(checkright(300105)){ 
                __w.Write("\r\n                  <tr>\r\n\t\t\t\t        <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t        充值套餐组\r\n\t\t\t\t        ：</td>\r\n\t\t\t\t        <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t        ");
                __w.Write(GetPackagesGroupName(userinfo.packageGroupId));
                WriteUTF8ResourceString(@__w, 22923, 402, false);
                __w.Write(getPackage(0));
                __w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">彩信</td>\r\n\t\t\t\t            <td align=\"left\">");
                __w.Write(getPackage(1));
                __w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            <tr>\r\n\t\t\t\t            <td style=\"padding-left:5px;\" width=\"80\">语音</td>\r\n\t\t\t\t            <td align=\"left\">");
                __w.Write(getPackage(2));
                __w.Write("</td>\r\n\t\t\t\t            </tr>\r\n\t\t\t\t            </table>\r\n\t\t\t\t\t        \r\n\t\t\t\t        </td>\r\n\t\t\t\t    </tr>\r\n                ");
            }
            WriteUTF8ResourceString(@__w, 23325, 394, false);
            // Request["userid"] is placed inside a quoted script argument within an attribute. The
            // browser decodes the attribute first and then parses the script, which is why
            // JavaScriptStringEncode is applied innermost and HtmlAttributeEncode outermost.
            // Reading Request here is also one of the accesses that triggers the validation
            // enabled in FrameworkInitialize.
            __w.Write(HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Request["userid"])));
            __w.Write("');\" value=\"清空\" /><br/>\r\n                            <div class=\"imgInfo\">");
            // ImgUnfoHtml is written as raw markup into the imgInfo div.
            __w.Write(ImgUnfoHtml);
            WriteUTF8ResourceString(@__w, 23719, 359, false);
            // A second Remark textarea, encoded the same way as the first.
            __w.Write(HttpUtility.HtmlEncode(userinfo.Remark));
            __w.Write("</textarea>\r\n\t\t\t\t        </td>\r\n\t\t\t\t    </tr>\r\n\r\n\t\t\t\t    ");
            // Second report/MO block, keyed on the same checkright(41001). Its hidden fallback
            // uses the ids Hidden1 to Hidden3, so those element ids differ from the ids in the
            // first block. The field names stay the same.
            if(checkright(41001)) {
                __w.Write("\r\n                <tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t报告上行获取方式\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" name=\"getreportmotype\" ");
                if(userinfo.getreportmotype == 0){ 
                    __w.Write("checked=\"checked\"");
                }
                __w.Write("  value=\"0\" />主动获取\r\n\t\t\t\t\t<input type=\"radio\" name=\"getreportmotype\" ");
                if(userinfo.getreportmotype == 1){ 
                    __w.Write("checked=\"checked\"");
                }
                WriteUTF8ResourceString(@__w, 24078, 365, false);
                __w.Write(HttpUtility.HtmlEncode(userinfo.reporturls));
                WriteUTF8ResourceString(@__w, 24443, 355, false);
                __w.Write(HttpUtility.HtmlEncode(userinfo.mourls));
                __w.Write("\" name=\"mourls\"  maxlength=\"512\" nullable=\"true\" errMsg=\"推送上行地址\" valueType=\"STRING\" />\r\n\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                ");
            } else {  
                __w.Write("  \r\n                  <tr>\r\n                  <td colspan=\"2\">\r\n                  <input type=\"hidden\" name=\"getreportmotype\" id=\"Hidden1\"  value=\"");
                __w.Write(userinfo.getreportmotype);
                __w.Write("\" />\r\n                  <input type=\"hidden\" name=\"reporturls\" id=\"Hidden2\"  value=\"");
                __w.Write(HttpUtility.HtmlEncode(userinfo.reporturls));
                __w.Write("\" />\r\n                  <input type=\"hidden\" name=\"mourls\" id=\"Hidden3\"  value=\"");
                __w.Write(HttpUtility.HtmlEncode(userinfo.mourls));
                __w.Write("\" />\r\n                  </td>\r\n                  </tr>\r\n                  ");
            }
            // Same minsend rows and checkright(41081) test as earlier, using resource offsets from
            // 24798 onward.
            if(checkright(41081)) {
                WriteUTF8ResourceString(@__w, 24798, 362, false);
                if(userinfo.minsendused == 0){ 
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsendused\" value=\"1\" ");
                if(userinfo.minsendused == 1){ 
                    __w.Write("checked=\"checked\"");
                }
                WriteUTF8ResourceString(@__w, 25160, 579, false);
                __w.Write(userinfo.minsendnum);
                WriteUTF8ResourceString(@__w, 25739, 695, false);
                if(userinfo.minsendsorts == 0){ 
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" />不允许\r\n                            <input type=\"radio\" name=\"minsendsorts\" value=\"1\" ");
                if(userinfo.minsendsorts == 1){ 
                    __w.Write("checked=\"checked\"");
                }
                WriteUTF8ResourceString(@__w, 26434, 595, false);
                if(userinfo.minsendwaits == 0){ 
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsendwaits\" value=\"1\" ");
                if(userinfo.minsendwaits == 1){ 
                    __w.Write("checked=\"checked\"");
                }
                WriteUTF8ResourceString(@__w, 27029, 601, false);
                if(userinfo.minsenddedcut == 0){ 
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsenddedcut\" value=\"1\" ");
                if(userinfo.minsenddedcut == 1){ 
                    __w.Write("checked=\"checked\"");
                }
                __w.Write("/>启用\r\n                            <br />\r\n                            <span class=\"tip\">客户提的数据包小于起发量是否启用扣量，扣量后少于起发量会按起发量扣</span>\r\n                        </td>\r\n                    </tr>\r\n\r\n                  ");
            } else { 
                // Fallback chunk at offset 27630, length 501, written when checkright(41081) is
                // false.
                WriteUTF8ResourceString(@__w, 27630, 501, true);
            } 
            // Same mobilemaxsend handling as earlier: the visible input uses the stored value, and
            // the hidden fallback posts 0.
            if(checkright(41082)) {
                WriteUTF8ResourceString(@__w, 28131, 294, false);
                __w.Write(userinfo.mobilemaxsend);
                __w.Write("\" maxlength=\"10\" minLength=\"1\" nullable=\"true\" errMsg=\"每个号码每天提交次数不超过\" valueType=\"INTEGER\" />\r\n                    0表示提交无限制\r\n                    \r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n                  ");
            } else { 
                __w.Write(" \r\n                  <tr>\r\n                  <td colspan=\"2\">\r\n                   <input type=\"hidden\" name=\"mobilemaxsend\" value=\"0\" />\r\n                   </td>\r\n                   </tr>\r\n                  ");
            }
            // Each white-list row needs both a true checkright result and the matching IsSms,
            // IsMms or IsVms flag equal to "E". Because && short-circuits, the flag is not
            // compared when checkright returns false. getInterfacesGroups receives a kind (0, 1 or
            // 2), the form field name and the stored id, and its result is written unencoded.
            if(checkright(41002) && IsSms == "E") {
                __w.Write("\r\n\t\t\t\t<tr>\r\n\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t    短信白名单分流通道组\r\n\t\t\t\t    ：</td>\r\n\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t        ");
                __w.Write(getInterfacesGroups(0, "interfaceSmsWhiteGroupId", userinfo.interfaceSmsWhiteGroupId));
                __w.Write("\r\n\t\t\t\t    </td>\r\n\t\t\t\t</tr>\r\n                ");
            }
            if(checkright(41003) && IsMms == "E") {
                __w.Write("\r\n\t\t\t\t<tr>\r\n\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t    彩信白名单分流通道组\r\n\t\t\t\t    ：</td>\r\n\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t        ");
                __w.Write(getInterfacesGroups(1, "interfaceMmsWhiteGroupId", userinfo.interfaceMmsWhiteGroupId));
                __w.Write("\r\n\t\t\t\t    </td>\r\n\t\t\t\t</tr>\r\n                ");
            }
            if(checkright(41004) && IsVms == "E") {
                __w.Write("\r\n\t\t\t\t<tr>\r\n\t\t\t\t    <td height=\"25\" width=\"20%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t    语音白名单分流通道组\r\n\t\t\t\t    ：</td>\r\n\t\t\t\t    <td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t        ");
                __w.Write(getInterfacesGroups(2, "interfaceVmsWhiteGroupId", userinfo.interfaceVmsWhiteGroupId));
                __w.Write("\r\n\t\t\t\t    </td>\r\n\t\t\t\t</tr>\r\n                ");
            }
            // When checkright(41005) is false, a hidden setfocussignsort input with value 0 is
            // written, so the field is still posted, as 0, regardless of the stored value.
            if(checkright(41005)) {
                __w.Write("\r\n                <tr>\r\n\t\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\"><b>短信是否按签名内容分流：</b></td>\r\n\t\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n\t\t\t\t\t<input type=\"radio\" value=\"0\" ");
                if(userinfo.setfocussignsort == 0){ 
                    __w.Write(" checked=\"checked\"");
                }
                __w.Write(" name=\"setfocussignsort\" />不启用\r\n\t\t\t\t\t&nbsp;\r\n\t\t\t\t\t<input type=\"radio\" value=\"1\" ");
                if(userinfo.setfocussignsort == 1){ 
                    __w.Write(" checked=\"checked\"");
                }
                __w.Write(" name=\"setfocussignsort\" />启用\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t\t<tr>\r\n\t\t\t\t    <td></td>\r\n\t\t\t\t    <td><font color=\"red\">*</font>如果启用短信按签名内容分流，则根据通道配置的签名进行通道分流，这个时候请注意配置，否则会选择最后通道进行分流</td>\r\n\t\t\t\t</tr>\r\n                ");
            } else { 
                __w.Write("\r\n                <input type=\"hidden\" value=\"0\" name=\"setfocussignsort\" />\r\n                ");
            }
            __w.Write("\r\n                \r\n                <tr>\r\n\t\t\t\t<td height=\"25\" width=\"30%\" class=\"left\" align=\"right\">\r\n\t\t\t\t\t用户类型\r\n\t\t\t\t：</td>\r\n\t\t\t\t<td height=\"25\" width=\"*\" align=\"left\">\r\n                    <input type=\"radio\" name=\"userdefinetype\" value=\"0\" ");
            // userdefinetype follows the 0/1 checked rule.
            if(userinfo.userdefinetype == 0){ 
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" />会员用户\r\n\t\t\t\t\t<input type=\"radio\" name=\"userdefinetype\" value=\"1\" ");
            if(userinfo.userdefinetype == 1){ 
                __w.Write("checked=\"checked\"");
            }
            // The last chunk spans offsets 28425 to 28853 (28425 + 429 − 1); nothing is written
            // after it.
            WriteUTF8ResourceString(@__w, 28425, 429, false);
        }
        
        /// <summary>
        /// Order matters here. Base setup runs first. Then the string resource is attached before
        /// __BuildControlTree installs the render delegate, so every WriteUTF8ResourceString call
        /// during rendering has a resource to read. The static fields read here were filled by the
        /// constructor, which runs before any instance method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // ValidateInput turns on request validation for Form, QueryString and Cookies. The
            // check runs when those collections are next read, as Request["userid"] does during
            // rendering, and throws HttpRequestValidationException on input that ASP.NET flags as
            // dangerous.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns the same fixed number for every instance; nothing in the request or in userinfo
        /// changes it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 279729831;
        }
        
        /// <summary>
        /// Passes straight to Page.ProcessRequest, which runs the page lifecycle and ends with the
        /// render delegate set in __BuildControlTree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
