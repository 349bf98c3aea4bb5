/*
 * Renders a customer search and list page as raw HTML for SMS, MMS and voice accounts. The page
 * has a filter form that echoes the current filter values, action buttons shown according to
 * `checkright`, a table body and pager, and script that embeds the current query parameters. The
 * constructor fills static caches once per type. `FrameworkInitialize` then points the page at the
 * cached string resource, installs `__Render__control1` as the render delegate, registers file
 * dependencies and enables request validation. Rendering interleaves byte ranges of that resource
 * with literal markup and with values inherited from `_user`.
 */
namespace ASP {
    
    
    /// <summary>
    /// ASP.user_aspx /user.aspx:2
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class user_aspx : global::_user, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time static setup in the constructor; it is shared by every instance, so
        /// only the first page built reads the resource and dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// String resource read on first construction; `FrameworkInitialize` hands it to
        /// `SetStringResourcePointer`, and every `WriteUTF8ResourceString` call copies a byte range
        /// out of it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependency list for the markup file and its code file, built once and attached
        /// to each instance in `FrameworkInitialize`.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public user_aspx() {
            base.AppRelativeVirtualPath = "~/user.aspx";
            // Later instances skip this block and reuse the cached resource and dependencies, so
            // the two statics are only valid after one constructor has run.
            if ((global::ASP.user_aspx.@__initialized == false)) {
                global::ASP.user_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/user.aspx";
                dependencies[1] = "~/user.aspx.cs";
                global::ASP.user_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.user_aspx.@__initialized = true;
            }
            // Set outside the guard, so every instance applies the script timeout, not only the
            // first.
            this.Server.ScriptTimeout = 30000000;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.user_aspx @__ctrl) {
            // Culture is initialized while the tree is built, before any rendering, so
            // culture-dependent values written during render see it.
            this.InitializeCulture();
            // The page has no child controls; all output comes from this single delegate, which
            // writes the whole document in order.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Resource ranges are contiguous offset and length pairs: 0+1595=1595, 1595+293=1888,
            // 1888+1197=3085, and so on up to 8235+342=8577. Editing one literal range means
            // shifting every later offset.
            this.WriteUTF8ResourceString(@__w, 0, 1595, false);
            
            // `else if` means at most one add link is written; when 411 passes, the 410 link is
            // not shown even if that right also holds.
            if (checkright(411)) {
                
                @__w.Write("\r\n\t\t\t<div class=\"top_dep\">\r\n                <a href=\"useradd.aspx\" class=\"add_dep\">新增客户 </a>\r\n\t\t\t" +
                        "</div>\r\n\t\t\t");
                
            }
            else if (checkright(410)) {
                
                @__w.Write("\r\n\t\t\t<div class=\"top_dep\">\r\n\t\t\t\t<a href=\"useraddFast.aspx\" class=\"add_dep\">快速开户 </a>\r\n\t\t\t</div>\r\n\t\t\t");
                
            }
            
            @__w.Write("\r\n            \r\n\t\t\t\r\n\t\t\t<div class=\"searchgrid\">\r\n\t\t\t<form method=\"post" +
                    "\" action=\"user.aspx\" name=\"Form\" id=\"Form1\">\r\n\t\t\t<label>客户I D ： </label><input id=\"suse" +
                    "rid\" style=\"width:90px\" name=\"suserid\" value=\"");
            
            // Each echoed filter value is HTML-encoded because it lands inside a double-quoted
            // `value` attribute; a raw quote would end the attribute early.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(suserid));
            
            @__w.Write("\" type=\"text\" />\r\n\t\t\t<label>客户账号：</label><input id=\"account\" style=\"wid" +
                    "th:90px\" name=\"account\" value=\"");
            
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(account));
            
            @__w.Write("\" type=\"text\" />\r\n\t\t\t<label>短信余量大等于：</label><input id=\"sleavepoint\" styl" +
                    "e=\"width:90px\" name=\"sleavepoint\" value=\"");
            
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(sleavepoint));
            
            @__w.Write("\" type=\"text\" />\r\n\t\t\t<label>联系人名称：</label><input id=\"realname\" style=\"wid" +
                    "th:90px\" name=\"realname\" value=\"");
            
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(realname));
            
            @__w.Write("\" type=\"text\" />\r\n\t\t\t<br />\r\n\t\t\t<label>客户手机：</label><input id=\"mobile\" style=" +
                    "\"width:90px\" name=\"mobile\" value=\"");
            
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(mobile));
            
            @__w.Write("\" type=\"text\" />\r\n\t\t\t<label>客户名称：</label><input id=\"company\" style=\"width" +
                    ":90px\" name=\"company\" value=\"");
            
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(company));
            
            @__w.Write("\" type=\"text\" />\r\n\t\t\t<label>彩信余量大等于：</label><input id=\"sleavemmspoint\" s" +
                    "tyle=\"width:90px\" name=\"sleavemmspoint\" value=\"");
            
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(sleavemmspoint));
            
            @__w.Write("\" type=\"text\" />\r\n\t\t\t<label>业务员名称：</label><input id=\"businessaccount\" sty" +
                    "le=\"width:90px\" name=\"businessaccount\" value=\"");
            
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(businessaccount));
            
            @__w.Write("\" type=\"text\" />\t\t\t\r\n\t\t\t<br />\r\n            <label>短信余量小等于：</label><inp" +
                    "ut id=\"minsmspoint\" style=\"width:90px\" name=\"minsmspoint\" value=\"");
            
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(minsmspoint));
            
            @__w.Write("\" type=\"text\" />\r\n\t\t\t<label>彩信余量小等于：</label><input id=\"minmmspoint\" styl" +
                    "e=\"width:90px\" name=\"minmmspoint\" value=\"");
            
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(minmmspoint));
            
            @__w.Write("\" type=\"text\" />\r\n\t\t\t<label>客户状态：</label><select name=\"suisuse\" id" +
                    "=\"suisuse\" style=\"line-height:30px;height:24px;padding-top:3px;padding-bottom:3p" +
                    "x;\">\r\n\t\t\t<option value=\"\">全部</option>\r\n\t\t\t<option value=\"0\"");
            
            // C# string `==` compares by value and is false for null, so only exactly "0" or "1"
            // marks an option; any other value, including empty or null, leaves the first option
            // (empty value) selected by default.
            if ((suisuse == "0")) {
                
                @__w.Write(" selected ");
                
                 }
            
            @__w.Write(">停用</option>\r\n\t\t\t<option value=\"1\"");
            
            if ((suisuse == "1")) {
                
                @__w.Write(" selected ");
                
                 }
            
            @__w.Write(">启用</option>\r\n\t\t\t</select>\r\n\t\t\t<label>是否审核：</label><select name=\"is" +
                    "audit\" id=\"isaudit\" style=\"line-height:30px;height:24px;padding-top:3px;padding-" +
                    "bottom:3px;\">\r\n\t\t\t<option value=\"\">全部</option>\r\n\t\t\t<option value=\"0\"");
            
            // Same selection rule as the status list: only the exact strings "0" and "1" mark an
            // option.
            if ((isaudit == "0")) {
                
                @__w.Write(" selected ");
                
                 }
            
            @__w.Write(">不审核</option>\r\n\t\t\t<option value=\"1\"");
            
            if ((isaudit == "1")) {
                
                @__w.Write(" selected ");
                
                 }
            
            @__w.Write(">审核</option>\r\n\t\t\t</select>\r\n            <br />\r\n            <label>活跃小于" +
                    "时间：</label><input id=\"starttime\" style=\"width:87px\" name=\"starttime\" value=\"");
            
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(starttime));
            
            // The date picker fills the field as yyyy-MM-dd, so the echoed `starttime` and
            // `endtime` round-trip in that format.
            @__w.Write("\" type=\"text\" onfocus=\"WdatePicker({skin:'whyGreen',dateFmt:'yyyy-MM-dd'})\" class=\"Wdate\"/> \r\n" +
                    "            <label>活跃大于时间：</label><input id=\"endtime\" style=\"width:87px\" name=\"endtime\" value=\"");
            
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(endtime));
            
            // This range (bytes 1595 to 1888) must end inside an open select element, because the
            // next literal begins with its closing tag.
            this.WriteUTF8ResourceString(@__w, 1595, 293, false);
            
            // The helper's return value is inserted unencoded between select tags, so it has to be
            // option markup. The arguments 1 and 2 below fill the selects named
            // `mmsinterfacegroup` and `vmsinterfacegroup`.
            @__w.Write(getInterfacegroupList(0));
            
            @__w.Write("\r\n\t\t\t</select>\r\n            <label>彩信通道组：</label><select name=\"mmsinterfac" +
                    "egroup\" id=\"mmsinterfacegroup\" style=\"line-height:30px;height:24px;padding-top:3p" +
                    "x;padding-bottom:3px;\">\r\n\t\t\t");
            
            @__w.Write(getInterfacegroupList(1));
            
            @__w.Write("\r\n\t\t\t</select>\r\n            <label>语音通道组：</label><select name=\"vmsinterfac" +
                    "egroup\" id=\"vmsinterfacegroup\" style=\"line-height:30px;height:24px;padding-top:3p" +
                    "x;padding-bottom:3px;\">\r\n\t\t\t");
            
            @__w.Write(getInterfacegroupList(2));
            
            @__w.Write("\r\n\t\t\t</select>\r\n\t\t\t<label>客户归属组：</label><select name=\"usergrou" +
                    "pses\" id=\"usergroupses\" style=\"line-height:30px;height:24px;padding-top:3px;padd" +
                    "ing-bottom:3px;\">\r\n\t\t\t");
            
            // Like the channel-group lists, the group options are written as-is into the
            // `usergroupses` select.
            @__w.Write(getCustomgroup());
            
            @__w.Write("\r\n\t\t\t</select>\r\n\t\t\t\r\n\t\t\t<label>强制通道：</label><select name=\"useForceI" +
                    "nterface\" id=\"useForceInterface\" style=\"line-height:30px;height:24px;padding-top" +
                    ":3px;padding-bottom:3px;\">\r\n\t\t\t<option value=\"\">全部</option>\r\n\t\t\t<option " +
                    "value=\"0\"");
            
            // Same exact-match rule: "0" or "1" selects an option, anything else shows the
            // empty-value option.
            if ((useForceInterface == "0")) {
                
                @__w.Write(" selected ");
                
                 }
            
            @__w.Write(">已停用</option>\r\n\t\t\t<option value=\"1\"");
            
            if ((useForceInterface == "1")) {
                
                @__w.Write(" selected ");
                
                 }
            
            @__w.Write(">已启用</option>\r\n\t\t\t</select>\r\n\t\t\t\r\n\t\t\t<input type=\"submit\" c" +
                    "lass=\"button\" value=\"查询\" />\r\n\t\t\t");
            
            // Each action button is gated separately, so a user may see any subset; the buttons
            // pass a base URL ending in `ids=` to script functions defined in the resource ranges.
            if (checkright(417)) {
                
                @__w.Write("\r\n\t\t\t<input type=\"button\" class=\"button\" onclick=\"opt(\'user.aspx?action=use&ids=\');\" value=\"启用\" />\r\n\t\t\t");
                
                 }
            
            if (checkright(418)) {
                
                @__w.Write("\r\n\t\t\t<input type=\"button\" class=\"button\" onclick=\"opt(\'user.aspx?action=nouse&ids=\');\" value=\"停用\" />\r\n\t\t\t");
                
                 }
            
            @__w.Write("\r\n            <!--");
            
            if (checkright(419)) {
                
                @__w.Write("\r\n\t\t\t<input type=\"button\" class=\"button\" onclick=\"setpriority(\'设置优先级\',\'setpriority.aspx?action=priority&userid=\');\" value=\"优先级\" />\r\n\t\t\t");
                
                 }
            
            @__w.Write("-->\r\n\t\t\t");
            
            if (checkright(412)) {
                
                @__w.Write("\r\n\t\t\t<input type=\"button\" class=\"button\" onclick=\"optdel(\'user.aspx?action=del&" +
                        "ids=\');\" value=\"删除\" />\r\n\t\t\t");
                
                 }
            
            @__w.Write("\r\n\t\t\t\r\n\t\t\t<br />\r\n\t\t\t");
            
            if (checkright(4111)) {
                
                @__w.Write("\r\n\t\t\t<input type=\"button\" class=\"button\" onclick=\"excel();\" value=\"导出用户余额\" />\r\n\t\t\t");
                
                 }
            
            // This check and the next both test 4118, so the two replace buttons always appear or
            // disappear together.
            if (checkright(4118)) {
                
                @__w.Write("\r\n\t\t\t<input type=\"button\" class=\"button\" onclick=\"gotiponuserinterfacegroup();\" value=\"替换用户通道组\" />\r\n\t\t\t");
                
                 }
            
            if (checkright(4118)) {
                
                @__w.Write("\r\n\t\t\t<input type=\"button\" class=\"button\" onclick=\"gotiponuserinterfacenum();\" value=\"替换用户计费字数\" />\r\n\t\t\t");
                
                 }
            
            @__w.Write("\r\n\t\t\t</form>\r\n\r\n\t\t</div>\r\n\t\t<div class=\"tab-content default-tab\" >\r\n\t\t\t<" +
                    "table>\r\n\t\t\t\t<thead>\r\n\t\t\t\t\t<tr>\r\n\t\t\t<th style=\"padding-left:5px;border-le" +
                    "ft:1px solid #C1DAD7\">客户ID</th><th>客户账号</th><th>客户名称</th>");
            
            // Each enabled channel adds one header column; the count ranges from 8 headers with
            // none enabled to 11 with all three. The rows in `userList` need the same column
            // layout.
            if ((IsSms == "E")) {
                
                @__w.Write("<th>短信/剩余/返还</th>");
                
                 }
            
            if ((IsMms == "E")) {
                
                @__w.Write("<th>彩信/剩余/返还</th>");
                
                 }
            
            if ((IsVms == "E")) {
                
                @__w.Write("<th>语音/剩余/返还</th>");
                
                 }
            
            @__w.Write("<th>状态</th><th>归属业务</th><th>创建时间</th><th>活跃时间</th><th>操作</th>\r\n\t\t\t\t\t</t" +
                    "r>\r\n\t\t\t\t</thead>\r\n\t\t\t\t<tbody>\r\n\t\t\t\t\t");
            
            // `Write(object)` writes the value's string form without encoding, so the view-state
            // entry must already hold row markup; a null entry writes nothing.
            @__w.Write(this.ViewState["userList"]);
            
            @__w.Write("\r\n\t\t\t\t</tbody>\r\n\t\t\t\t<tfoot>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t<td colspan=\"13\">\r\n\t\t\t\t\t\t\t<div cla" +
                    "ss=\"pagination\">\r\n\t\t\t\t\t\t\t\t");
            
            // Pager markup is written raw inside the footer cell, like the row markup above.
            @__w.Write(pageStr);
            
            this.WriteUTF8ResourceString(@__w, 1888, 1197, false);
            
            // `JavaScriptStringEncode` escapes quotes and backslashes because the value is placed
            // inside a script string literal; without it a quote in `param` would end the literal.
            @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(param));
            
            this.WriteUTF8ResourceString(@__w, 3085, 965, false);
            
            // The first replacement turns "rw10" into "=", the second turns "lornenix" into "&",
            // and the third drops "cylaniastr=". The result is appended to URLs as a query
            // string. The order matters: changing "=" first means the third Replace can match a
            // "cylaniastr=" that came from "cylaniastrrw10". For example,
            // "cylaniastrrw10alornenixb" becomes "a&b".
            @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(param.Replace("rw10", "=").Replace("lornenix", "&").Replace("cylaniastr=", "")));
            
            this.WriteUTF8ResourceString(@__w, 4050, 549, false);
            
            @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(param));
            
            this.WriteUTF8ResourceString(@__w, 4599, 662, false);
            
            // The converted form (see the comment above the earlier conversion) is used where
            // script builds a navigation URL, while the raw form appears where the resource ranges
            // expect it unchanged.
            @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(param.Replace("rw10", "=").Replace("lornenix", "&").Replace("cylaniastr=", "")));
            
            // The generated script joins the base URL, the selected id, an ampersand and the
            // converted parameters into the address it navigates to.
            @__w.Write("\');\r\n            location.href = url + id + \"&\" + \'");
            
            @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(param.Replace("rw10", "=").Replace("lornenix", "&").Replace("cylaniastr=", "")));
            
            this.WriteUTF8ResourceString(@__w, 5261, 1460, true);
            
            // The raw, unconverted `param` is embedded here, again escaped for a script string.
            @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(param));
            
            this.WriteUTF8ResourceString(@__w, 6721, 1514, false);
            
            @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(param));
            
            this.WriteUTF8ResourceString(@__w, 8235, 342, false);
            
            // The last embedded value closes a script string; the literal below ends the open
            // function and script blocks, then the document.
            @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(param.Replace("rw10", "=").Replace("lornenix", "&").Replace("cylaniastr=", "")));
            
            @__w.Write("\';\r\n        }\r\n    }\r\n</script>\r\n</body>\r\n</html>");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then the resource pointer is set; the render
            // delegate reads from that resource, so the pointer must be in place before any
            // rendering.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.user_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Attaches the static dependency list cached by the first constructor.
            this.AddWrappedFileDependencies(global::ASP.user_aspx.@__fileDependencies);
            // Enables ASP.NET request validation, so request collections are checked when the code
            // reads them later, not at this call.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Fixed hash identifying this page type; it does not depend on instance state.
            return -1892615788;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Delegates straight to the base page's request pipeline, which runs
            // `FrameworkInitialize` and then rendering.
            base.ProcessRequest(context);
        }
    }
}
