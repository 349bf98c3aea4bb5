/*
 * Renders a customer-list search page: a filter form whose inputs echo the current criteria,
 * select boxes that mark the active filter, action buttons gated by permission checks, a results
 * table with a pager, and script that reuses a decoded query string. The filter fields, userinfo,
 * param, pageStr and the helper methods it calls are inherited from _subuser. The first
 * constructor run caches a string resource and a file-dependency list in static fields.
 * FrameworkInitialize then points the page at that resource and installs the render delegate, so
 * output interleaves resource slices with dynamic writes. A separate factory class creates page
 * instances.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class subuser_aspx : global::_subuser, System.Web.IHttpHandler {
        /// <summary>
        /// Set only after the first constructor run has filled both static caches, so later
        /// instances reuse them instead of rereading the resource.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public subuser_aspx() {
            this.AppRelativeVirtualPath = "~/subuser.aspx";
            // Only the first instance reads the string resource and wraps the dependency list;
            // every later instance skips this block and shares the same static objects.
            if ((global::ASP.subuser_aspx.@__initialized == false)) {
                global::ASP.subuser_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                // The dependencies are the page markup and its code file; the wrapped list is
                // attached to each instance in FrameworkInitialize.
                dependencies = new string[2];
                dependencies[0] = "~/subuser.aspx";
                dependencies[1] = "~/subuser.aspx.cs";
                global::ASP.subuser_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.subuser_aspx.@__initialized = true;
            }
            // This runs on every construction, not just the first, so each request gets this
            // script timeout.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.subuser_aspx @__ctrl) {
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Resource slices are read at consecutive offsets: 0+1349=1349, 1349+314=1663,
        /// 1663+305=1968, 1968+1356=3324, 3324+965=4289 and 4289+658=4947. The slices must stay
        /// contiguous and in this order around the dynamic writes.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.WriteUTF8ResourceString(@__w, 0, 1349, false);
            
            #line 29 "subuser.aspx"
            // The parent-customer banner appears only when userinfo is set. It shows company and
            // account HTML-encoded, plus a link that returns to the previous page via
            // history.back.
            if ((userinfo != null)) {
                
                #line 30 "subuser.aspx"
                @__w.Write(" [<font color=\"#ff6600\"> 上级客户：");
                
                #line default
                #line hidden
                
                #line 30 "subuser.aspx"
                @__w.WriteEncodedText(Convert.ToString(userinfo.company));
                
                #line default
                #line hidden
                
                #line 30 "subuser.aspx"
                @__w.Write("—");
                
                #line default
                #line hidden
                
                #line 30 "subuser.aspx"
                @__w.WriteEncodedText(Convert.ToString(userinfo.account));
                
                #line default
                #line hidden
                
                #line 30 "subuser.aspx"
                @__w.Write("    <a href=\"#\" onclick=\"history.back();return false;\" style=\"color:#ff6600;\"><返回></a> </font> ]");
                
                #line default
                #line hidden
                
                #line 30 "subuser.aspx"
            }
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 1349, 314, false);
            
            #line 41 "subuser.aspx"
            // Each filter input is refilled with its current value through WriteEncodedText, so a
            // search keeps its criteria after submit and quotes in the values cannot break the
            // attribute.
            @__w.WriteEncodedText(Convert.ToString(suserid));
            
            #line default
            #line hidden
            @__w.Write("\" type=\"text\" />\r\n\t\t\t    <label>客户账号：</label><input id=\"account\" style=\"width:90px\" name=\"account\" value=\"");
            @__w.WriteEncodedText(Convert.ToString(account));
            @__w.Write("\" type=\"text\" />\r\n\t\t\t    <label>短信余量大等于：</label><input id=\"sleavepoint\" style=\"width:90px\" name=\"sleavepoint\" value=\"");
            @__w.WriteEncodedText(Convert.ToString(sleavepoint));
            @__w.Write("\" type=\"text\" />\r\n\t\t\t    <label>联系人名称：</label><input id=\"realname\" style=\"width:90px\" name=\"realname\" value=\"");
            @__w.WriteEncodedText(Convert.ToString(realname));
            @__w.Write("\" type=\"text\" />\r\n\t\t\t    <input id=\"userid\" name=\"userid\" value=\"");
            @__w.WriteEncodedText(Convert.ToString(userid));
            @__w.Write("\" type=\"hidden\" />\r\n\t\t\t    <br />\r\n\t\t\t    <label>上级账号：</label><input id=\"paccount\" style=\"width:90px\" name=\"paccount\" value=\"");
            @__w.WriteEncodedText(Convert.ToString(paccount));
            @__w.Write("\" type=\"text\" />\r\n\t\t\t    <label>客户名称：</label><input id=\"company\" style=\"width:90px\" name=\"company\" value=\"");
            @__w.WriteEncodedText(Convert.ToString(company));
            @__w.Write("\" type=\"text\" />\r\n\t\t\t    <label>彩信余量大等于：</label><input id=\"sleavemmspoint\" style=\"width:90px\" name=\"sleavemmspoint\" value=\"");
            @__w.WriteEncodedText(Convert.ToString(sleavemmspoint));
            @__w.Write("\" type=\"text\" />\r\n\t\t\t    <label>业务员名称：</label><input id=\"businessaccount\" style=\"width:90px\" name=\"businessaccount\" value=\"");
            @__w.WriteEncodedText(Convert.ToString(businessaccount));
            @__w.Write("\" type=\"text\" />\r\n\t\t\t    <br />\r\n            <label>短信余量小等于：</label><input id=\"minsmspoint\" style=\"width:90px\" name=\"minsmspoint\" value=\"");
            @__w.WriteEncodedText(Convert.ToString(minsmspoint));
            @__w.Write("\" type=\"text\" />\r\n\t\t\t<label>彩信余量小等于：</label><input id=\"minmmspoint\" style=\"width:90px\" name=\"minmmspoint\" value=\"");
            @__w.WriteEncodedText(Convert.ToString(minmmspoint));
            @__w.Write("\" type=\"text\" />\r\n            <label>客户状态：</label><select name=\"suisuse\" id=\"suisuse\" style=\"line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;\">\r\n\t\t\t    <option value=\"\">全部</option>\r\n\t\t\t    <option value=\"0\"");
            // Example: when suisuse is "1", only the enable option gets selected. Any other value,
            // including empty or null, marks nothing, so the browser shows the first "all" option.
            if ((suisuse == "0")) {
                @__w.Write(" selected ");
            }
            @__w.Write(">停用</option>\r\n\t\t\t    <option value=\"1\"");
            if ((suisuse == "1")) {
                @__w.Write(" selected ");
            }
            @__w.Write(">启用</option>\r\n\t\t\t    </select>\r\n\t\t\t    <label>是否审核：</label><select name=\"isaudit\" id=\"isaudit\" style=\"line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;\">\r\n\t\t\t    <option value=\"\">全部</option>\r\n\t\t\t    <option value=\"0\"");
            // isaudit follows the same rule as suisuse: "0" or "1" selects the matching option,
            // and anything else leaves the "all" option showing.
            if ((isaudit == "0")) {
                @__w.Write(" selected ");
            }
            @__w.Write(">不审核</option>\r\n\t\t\t    <option value=\"1\"");
            if ((isaudit == "1")) {
                @__w.Write(" selected ");
            }
            @__w.Write(">审核</option>\r\n\t\t\t    </select>\r\n\t\t\t    <br />\r\n                <label>活跃小于时间：</label><input id=\"starttime\" style=\"width:87px\" name=\"starttime\" value=\"");
            @__w.WriteEncodedText(Convert.ToString(starttime));
            @__w.Write("\" type=\"text\" onfocus=\"WdatePicker({skin:'whyGreen',dateFmt:'yyyy-MM-dd'})\" class=\"Wdate\"/> \r\n                <label>活跃大于时间：</label><input id=\"endtime\" style=\"width:87px\" name=\"endtime\" value=\"");
            @__w.WriteEncodedText(Convert.ToString(endtime));
            this.WriteUTF8ResourceString(@__w, 1663, 305, false);
            
            #line 46 "subuser.aspx"
            // The argument 0 fills this select and 1 fills the next one, labelled as the MMS
            // channel group. The result is written unencoded, so it must already be option markup.
            @__w.Write(getInterfacegroupList(0));
            
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t    </select>\r\n                <label>彩信通道组：</label><select name=\"mmsinterfacegroup\" id=\"mmsinterfacegroup\" style=\"line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;\">\r\n\t\t\t    ");
            @__w.Write(getInterfacegroupList(1));
            @__w.Write("\r\n\t\t\t    </select>\r\n\t\t\t    <label>客户归属组：</label><select name=\"usergroupses\" id=\"usergroupses\" style=\"line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;\">\r\n\t\t\t    ");
            // The customer-group select is filled the same way, with option markup written as
            // returned.
            @__w.Write(getCustomgroup());
            @__w.Write("\r\n\t\t\t    </select>\r\n\t\t\t    <label>客户手机：</label><input id=\"Text1\" style=\"width:90px\" name=\"mobile\" value=\"");
            @__w.WriteEncodedText(Convert.ToString(mobile));
            @__w.Write("\" type=\"text\" />\r\n\t\t\t    <label>强制通道：</label><select name=\"useForceInterface\" id=\"useForceInterface\" style=\"line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;\">\r\n\t\t\t    <option value=\"\">全部</option>\r\n\t\t\t    <option value=\"0\"");
            // useForceInterface follows the same "0"/"1" selection rule as the other filter
            // selects.
            if ((useForceInterface == "0")) {
                @__w.Write(" selected ");
            }
            @__w.Write(">已停用</option>\r\n\t\t\t    <option value=\"1\"");
            if ((useForceInterface == "1")) {
                @__w.Write(" selected ");
            }
            @__w.Write(">已启用</option>\r\n\t\t\t    </select>\r\n\t\t\t    <input type=\"submit\" class=\"button\" value=\"查询\">\r\n\t\t\t    ");
            // Each action button is emitted only when checkright returns true for its number. The
            // button passes a URL with its action and an empty ids value to the opt or optdel
            // script function.
            if (checkright(427)) {
                @__w.Write("\r\n\t\t\t<input type=\"button\" class=\"button\" onclick=\"opt('subuser.aspx?action=use&ids=');\" value=\"启用\" />\r\n\t\t\t");
            }
            if (checkright(429)) {
                @__w.Write("\r\n\t\t\t<input type=\"button\" class=\"button\" onclick=\"optdel('subuser.aspx?action=del&ids=');\" value=\"删除\" />\r\n\t\t\t");
            }
            if (checkright(428)) {
                @__w.Write("\r\n\t\t\t<input type=\"button\" class=\"button\" onclick=\"opt('subuser.aspx?action=nouse&ids=');\" value=\"停用\" />\r\n\t\t\t");
            }
            @__w.Write("\r\n\r\n\t\t\t\r\n\t\t\t    </form>\r\n\t\t    </div>\r\n\t\t   <div class=\"tab-content default-tab\" > \r\n\t\t\t<table>\r\n\t\t\t\t<thead>\r\n\t\t\t\t\t<tr>\r\n\t\t\t<th style=\"padding-left:5px;border-left:1px solid #C1DAD7\">客户ID</th><th>客户账号</th><th>上级账号</th><th>客户名称</th><th>联系人</th>");
            // The SMS, MMS and voice columns each appear only when their flag equals exactly "E";
            // any other value omits that header.
            if ((IsSms == "E")) {
                @__w.Write("<th>短信/剩余/返还</th>");
            }
            if ((IsMms == "E")) {
                @__w.Write("<th>彩信/剩余/返还</th>");
            }
            if ((IsVms == "E")) {
                @__w.Write("<th>语音/剩余/返还</th>");
            }
            @__w.Write("<th>状态</th><th>归属业务员</th><th>创建时间</th><th>活跃时间</th><th>操作</th>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</thead>\r\n\t\t\t\t<tbody>\r\n\t\t\t\t\t");
            // The table body is whatever markup was stored under the userList view-state key,
            // written as-is. TextWriter writes nothing for a null object.
            @__w.Write(this.ViewState["userList"]);
            @__w.Write("\r\n\t\t\t\t</tbody>\r\n\t\t\t\t<tfoot>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t<td colspan=\"13\">\r\n\t\t\t\t\t\t\t<div class=\"pagination\">\r\n\t\t\t\t\t\t\t\t");
            // pageStr holds ready-made pager markup inside the footer cell spanning 13 columns.
            @__w.Write(pageStr);
            this.WriteUTF8ResourceString(@__w, 1968, 1356, false);
            
            #line 51 "subuser.aspx"
            // Here param is written raw; the script sections below write a decoded form of it.
            @__w.Write(param);
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 3324, 965, false);
            
            #line 89 "subuser.aspx"
            // The decoding order matters. Example: "cylaniastrrw10xlornenixpagerw102" becomes
            // "cylaniastr=xlornenixpage=2", then "cylaniastr=x&page=2", then "x&page=2". Removing
            // "cylaniastr=" must come after the rw10 replacement, because that "=" may only appear
            // once rw10 is decoded.
            @__w.Write(param.Replace("rw10", "=").Replace("lornenix", "&").Replace("cylaniastr=", ""));
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 4289, 658, false);
            
            #line 106 "subuser.aspx"
            @__w.Write(param.Replace("rw10", "=").Replace("lornenix", "&").Replace("cylaniastr=", ""));
            
            #line default
            #line hidden
            @__w.Write("';\r\n        }\r\n    }\r\n\r\n    function setchilduserrights(cuserid) {\r\n        var flags = window.confirm(\"你确定要同步该用户权限给他的下级用户吗？\");\r\n        if (flags) {\r\n            location.href = \"subuser.aspx?action=setchildrights&cuserid=\" + cuserid + \"&\" + '");
            // The same decoded string is appended after cuserid. After confirmation, the redirect
            // to the setchildrights action keeps the current query parameters.
            @__w.Write(param.Replace("rw10", "=").Replace("lornenix", "&").Replace("cylaniastr=", ""));
            @__w.Write("';\r\n        }\r\n    }\r\n\r\n</script>\r\n</body>\r\n</html>");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // This points WriteUTF8ResourceString at the cached resource so the render offsets
            // resolve against it. Only then is the render delegate installed and the shared
            // dependency list attached.
            this.SetStringResourcePointer(global::ASP.subuser_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.subuser_aspx.@__fileDependencies);
            // Request validation is switched on for the form and query values that are read later
            // in the request.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // The return value is a fixed constant, so every instance reports the same hash for
            // this page type.
            return -879922402;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

namespace __ASP {
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// The private constructor stops anyone from creating the factory itself. Its static method
    /// returns a new page object on each call.
    /// </summary>
    internal class @FastObjectFactory_app_web_subuser_aspx_cdcab7d2 {
        
        private @FastObjectFactory_app_web_subuser_aspx_cdcab7d2() {
        }
        
        private static object @Create_ASP_subuser_aspx() {
            return new ASP.subuser_aspx();
        }
    }
}
