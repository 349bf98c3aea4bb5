/*
 * Builds the contacts page of a web application and writes its whole HTML response. The
 * constructor runs a one-time static setup that loads a shared string resource and the page's file
 * dependencies. FrameworkInitialize then points the page at that resource, installs a single
 * render delegate and turns on request validation. The render method stitches slices of the
 * resource together with several things: markup read from ViewState, action links gated by
 * checknewright permission codes, and a filter form. That form's fields depend on two clientrights
 * flags and are refilled from the page's current filter values.
 */
namespace ASP {
    using System.Web;
    using System.Web.UI;
    using System.Web.SessionState;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Runtime.CompilerServices;
    using System.Data.SqlClient;
    using System.Web.Profile;
    using System.Data.SqlTypes;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Page class that inherits its fields, such as groupid, pageStr and the filter values, and its
    /// helpers checknewright and getAllGroupInit from _constacts, and serves requests as an
    /// IHttpHandler.
    /// </summary>
    [CompilerGlobalScopeAttribute()]
    public class constacts_aspx : global::_constacts, IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance so that the resource read and dependency setup in
        /// the constructor happen once per type rather than once per request.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the string resource read once in the constructor; FrameworkInitialize hands it to
        /// SetStringResourcePointer so every WriteUTF8ResourceString call slices from it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Holds the wrapped dependency list built from the page and its code-behind, added to
        /// every instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public constacts_aspx() {
            // Set on every instance, before the one-time check, so each page knows its own virtual
            // path.
            this.AppRelativeVirtualPath = "~/constacts.aspx";
            // Only the first instance to reach this finds the flag false and fills both static
            // fields.
            if ((global::ASP.constacts_aspx.@__initialized == false)) {
                global::ASP.constacts_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/constacts.aspx";
                dependencies[1] = "~/constacts.aspx.cs";
                global::ASP.constacts_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set last, after both static fields hold values, so a later instance skipping
                // this block finds them filled.
                global::ASP.constacts_aspx.@__initialized = true;
            }
            // Runs on every construction, not only the first.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Converts with Convert.ToString, which gives an empty string for null, then HTML-encodes
        /// so the value can sit inside a double-quoted attribute; for example a"b&lt;c becomes
        /// a&amp;quot;b&amp;lt;c.
        /// </summary>
        private static string AttrEncode(object value) {
            return System.Web.HttpUtility.HtmlEncode(System.Convert.ToString(value));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(constacts_aspx @__ctrl) {
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the page in document order. Each resource slice starts where the previous one
        /// ended: 0+10564 gives 10564, and 10564+333 gives 10897.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.WriteUTF8ResourceString(@__w, 0, 10564, false);
// Group list markup comes from the ViewState key getgroupList, so it must be stored before
// rendering; a null entry writes nothing.
@__w.Write(this.ViewState["getgroupList"]);
this.WriteUTF8ResourceString(@__w, 10564, 333, false);
 // Each action link appears only when checknewright returns true for its code, and each passes
 // groupid to its script handler.
 if (this.checknewright(130201)){ 
@__w.Write("&nbsp;&nbsp;[<a href=\"javascript:void(0);\" onclick=\"javascript:addcustomer(\'");
@__w.Write(groupid);
@__w.Write("\');return false;\" >添加社区用户 </a>]");
 }
 if (this.checknewright(130202)){ 
@__w.Write("&nbsp;&nbsp;[<a href=\"javascript:void(0);\" onclick=\"javascript:clientupload(\'");
@__w.Write(groupid);
@__w.Write("\');return false;\" >导入社区用户 </a>]");
 }
 // Code 130204 also gates the export button, the delete button and the group select further down.
 if (this.checknewright(130204)){ 
@__w.Write("&nbsp;&nbsp;[<a href=\"javascript:void(0);\" onclick=\"javascript:clientuploadsss(\'");
@__w.Write(groupid);
@__w.Write("\');return false;\" >快速导入社区用户 </a>]");
 }
// Slice 10897 of length 306 ends inside the value attribute of a hidden input, which the encoded
// filepath then completes.
this.WriteUTF8ResourceString(@__w, 10897, 306, true);
@__w.Write(AttrEncode(filepath));
@__w.Write("\" type=\"hidden\" />\r\n\t\t\t<input id=\"uploadgroupid\" style=\"width:120px\" name=\"uploadgroupid\" value=\"");
@__w.Write(AttrEncode(uploadgroupid));
@__w.Write("\" type=\"hidden\" />\r\n\t\t\t<input id=\"uploadtitle\" style=\"width:120px\" name=\"uploadtitle\" value=\"");
@__w.Write(AttrEncode(uploadtitle));
@__w.Write("\" type=\"hidden\" />\r\n\t\t\t<input id=\"uploadstep\" style=\"width:120px\" name=\"uploadstep\" value=\"");
@__w.Write(AttrEncode(uploadstep));
@__w.Write("\" type=\"hidden\" />\r\n\t\t\t\r\n\t\t\t<input id=\"groupid\" style=\"width:120px\" name=\"groupid\" value=\"");
@__w.Write(AttrEncode(groupid));
@__w.Write("\" type=\"hidden\" />\r\n            ");
 // Both contactsused and contactstype must equal 1 to show the detailed family filters; any other
 // combination shows only the name and mobile fields. The same test at the table header keeps the
 // columns in step with these filters.
 if (clientrights.contactsused == 1 && clientrights.contactstype == 1){ 
@__w.Write("\r\n                <label>家庭序号：</label><input id=\"familyid\" style=\"width:90px\" name=\"familyid\" value=\"");
@__w.Write(AttrEncode(familyid));
@__w.Write("\" type=\"text\"  />\r\n\t\t\t    <label>家庭住址：</label><input id=\"familyaddr\" style=\"width:90px\" name=\"familyaddr\" value=\"");
@__w.Write(AttrEncode(familyaddr));
@__w.Write("\" type=\"text\"  />\r\n                <label>家庭电话：</label><input id=\"familycalls\" style=\"width:90px\" name=\"familycalls\" value=\"");
@__w.Write(AttrEncode(familycalls));
// For every select below, an option gets the selected attribute only when the field equals its
// value exactly. If the field is null or matches nothing, no option is marked and the browser
// shows the first, empty-valued option.
@__w.Write("\" type=\"text\"  />\r\n                <label>居住状况：</label><select name=\"familylives\" id=\"familylives\">\r\n                    <option value=\"\">所有</option>\r\n                    <option value=\"租凭\" ");
 // Exact string comparison, so a value with extra spaces, such as "租凭 ", selects nothing.
 if (familylives == "租凭"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >租凭</option>\r\n\t\t            <option value=\"常住\" ");
 if (familylives == "常住"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >常住</option>\r\n                    </select>\r\n                <label>收入情况：</label><select name=\"familymoney\" id=\"familymoney\">\r\n                    <option value=\"\">所有</option>\r\n                    <option value=\"低保\" ");
 if (familymoney == "低保"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >低保</option>\r\n\t\t            <option value=\"低边\" ");
 if (familymoney == "低边"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >低边</option>\r\n\t\t            <option value=\"其它\" ");
 if (familymoney == "其它"){ 
@__w.Write("selected=\"selected\"");
 } 
// Text inputs in this block use maxlength 20 and are refilled through AttrEncode, so a posted
// value survives the round trip.
@__w.Write(" >其它</option>\r\n                    </select>\r\n                <br />\r\n                <label>房东姓名：</label><input id=\"familyhostname\" style=\"width:90px\" name=\"familyhostname\" value=\"");
@__w.Write(AttrEncode(familyhostname));
@__w.Write("\" type=\"text\" maxlength=\"20\" />\r\n                <label>房东身份证：</label><input id=\"familyhostnos\" style=\"width:90px\" name=\"familyhostnos\" value=\"");
@__w.Write(AttrEncode(familyhostnos));
@__w.Write("\" type=\"text\" maxlength=\"20\" />\r\n                <label>房东手机：</label><input id=\"familymobiles\" style=\"width:90px\" name=\"familymobiles\" value=\"");
@__w.Write(AttrEncode(familymobiles));
@__w.Write("\" type=\"text\" maxlength=\"20\" />\r\n                <label>姓名：</label><input id=\"familynames\" style=\"width:90px\" name=\"familynames\" value=\"");
@__w.Write(AttrEncode(familynames));
@__w.Write("\" type=\"text\" maxlength=\"20\" />\r\n                <label>别称：</label><select name=\"familyanothernames\" id=\"familyanothernames\">\r\n                    <option value=\"\">所有</option>\r\n                    <option value=\"夫\" ");
 if (familyanothernames == "夫"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >夫</option>\r\n\t\t            <option value=\"妻\" ");
 if (familyanothernames == "妻"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >妻</option>\r\n\t\t            <option value=\"女\" ");
 if (familyanothernames == "女"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >女</option>\r\n                    <option value=\"子\" ");
 if (familyanothernames == "子"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >子</option>\r\n\t\t            <option value=\"父\" ");
 if (familyanothernames == "父"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >父</option>\r\n\t\t            <option value=\"母\" ");
 if (familyanothernames == "母"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >母</option>\r\n\t\t            <option value=\"其它\" ");
 if (familyanothernames == "其它"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >其它</option>\r\n                    </select>\r\n                <label>性别：</label><select name=\"familysexs\" id=\"familysexs\">\r\n                    <option value=\"\">所有</option>\r\n                    <option value=\"男\" ");
 if (familysexs == "男"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >男</option>\r\n\t\t            <option value=\"女\" ");
 if (familysexs == "女"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >女</option>\r\n                    </select>\r\n                <br />\r\n                <label>户主：</label><select name=\"familyhousehold\" id=\"familyhousehold\">\r\n                    <option value=\"\">所有</option>\r\n                    <option value=\"是\" ");
 if (familyhousehold == "是"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >是</option>\r\n\t\t            <option value=\"否\" ");
 if (familyhousehold == "否"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >否</option>\r\n                    </select>\r\n                <label>身份证号码：</label><input id=\"familycardnos\" style=\"width:90px\" name=\"familycardnos\" value=\"");
@__w.Write(AttrEncode(familycardnos));
@__w.Write("\" type=\"text\" maxlength=\"20\" />\r\n                <label>移动电话1：</label><input id=\"familymobiles1\" style=\"width:90px\" name=\"familymobiles1\" value=\"");
@__w.Write(AttrEncode(familymobiles1));
@__w.Write("\" type=\"text\" maxlength=\"20\" />\r\n                <label>移动电话2：</label><input id=\"familymobiles2\" style=\"width:90px\" name=\"familymobiles2\" value=\"");
@__w.Write(AttrEncode(familymobiles2));
@__w.Write("\" type=\"text\" maxlength=\"20\" />\r\n                <label>政治面貌：</label><select name=\"familypolitics\" id=\"familypolitics\">\r\n                    <option value=\"\">所有</option>\r\n                    <option value=\"群众\" ");
 if (familypolitics == "群众"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >群众</option>\r\n\t\t            <option value=\"党员\" ");
 if (familypolitics == "党员"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >党员</option>\r\n                    </select>\r\n                <br />\r\n                <label>离休干部：</label><select name=\"familyretire\" id=\"familyretire\">\r\n                    <option value=\"\">所有</option>\r\n                    <option value=\"是\" ");
 if (familyretire == "是"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >是</option>\r\n\t\t            <option value=\"否\" ");
 if (familyretire == "否"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >否</option>\r\n                    </select>\r\n                <label>健康状况：</label><select name=\"familyhealth\" id=\"familyhealth\">\r\n                    <option value=\"\">所有</option>\r\n                    <option value=\"良好\" ");
 if (familyhealth == "良好"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >良好</option>\r\n\t\t            <option value=\"大病\" ");
 if (familyhealth == "大病"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >大病</option>\r\n\t\t            <option value=\"残疾\" ");
 if (familyhealth == "残疾"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >残疾</option>\r\n                    </select>\r\n                <label>就业状态：</label><select name=\"familyemployment\" id=\"familyemployment\">\r\n                    <option value=\"\">所有</option>\r\n                    <option value=\"就业\" ");
 if (familyemployment == "就业"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >就业</option>\r\n\t\t            <option value=\"退休\" ");
 if (familyemployment == "退休"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >退休</option>\r\n\t\t            <option value=\"失业\" ");
 if (familyemployment == "失业"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >失业</option>\r\n                    </select>\r\n                <label>常用联系人：</label><select name=\"familycontacts\" id=\"familycontacts\">\r\n                    <option value=\"\">所有</option>\r\n                    <option value=\"是\" ");
 if (familycontacts == "是"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >是</option>\r\n\t\t            <option value=\"否\" ");
 if (familycontacts == "否"){ 
@__w.Write("selected=\"selected\"");
 } 
@__w.Write(" >否</option>\r\n                    </select>\r\n            ");
 }else{ 
// The id differs from the name; the form posts under the name clientname, which is the name the
// page's filter expects.
@__w.Write("\r\n              <label>名称：</label><input id=\"clientname1\" style=\"width:90px\" name=\"clientname\" value=\"");
@__w.Write(AttrEncode(clientname));
@__w.Write("\" type=\"text\" maxlength=\"20\" />\r\n\t\t\t    <label>手机：</label><input id=\"mobile1\" style=\"width:90px\" name=\"mobile\" value=\"");
@__w.Write(AttrEncode(mobile));
// The mobile filter is limited to 11 characters, unlike the 20 of the family fields.
@__w.Write("\" type=\"text\" maxlength=\"11\" />\r\n            ");
 } 
// The submit button posts every filter field above, including the hidden upload and groupid
// inputs.
@__w.Write("\r\n\t\t\t<input type=\"submit\" class=\"button\" value=\" 查询 \" />\r\n            <br />\r\n\t\t\t");
 if (this.checknewright(130204)){ 
@__w.Write("\r\n            <input type=\"button\" class=\"button\"  onclick=\"excelclient(\'");
@__w.Write(groupid);
@__w.Write("\');return false;\"  value=\" 导出 \" />\r\n            ");
 } 
 if (this.checknewright(130204)){ 
@__w.Write("\r\n\t\t\t<input type=\"button\" class=\"button\"  onclick=\"delclient();return false;\"  value=\" 删除 \" />\r\n            ");
 } 
// The SMS button is written for every user; no permission check surrounds it.
@__w.Write("\r\n\t\t\t<input type=\"button\" class=\"button\"  onclick=\"send();return false;\"  value=\" 发短信 \" />\r\n\t\t\t");
 if (this.checknewright(130204)){ 
// Slice 11203 of length 321 opens the group select; getAllGroupInit supplies its options, and the
// closing tag follows. Nothing of the select is written without permission 130204.
this.WriteUTF8ResourceString(@__w, 11203, 321, false);
@__w.Write(getAllGroupInit());
@__w.Write("\r\n\t\t    </select>\r\n            ");
 } 
// Slice 11524 of length 327 ends where the branch slices begin, at 11851.
this.WriteUTF8ResourceString(@__w, 11524, 327, false);
 if (clientrights.contactsused == 1 && clientrights.contactstype == 1){ 
// The two header slices are adjacent, 11851+807 giving 12658, and only one of them is written for
// a request.
this.WriteUTF8ResourceString(@__w, 11851, 807, false);
 }else{ 
this.WriteUTF8ResourceString(@__w, 12658, 472, false);
 } 
// Every header variant ends with the same operation column written here.
@__w.Write("<th>操作</th>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</thead>\r\n\t            <tbody>\r\n\t\t\t\t\t");
// Table rows come from the ViewState key getclientList, written into the body unchanged.
@__w.Write(this.ViewState["getclientList"]);
// The footer cell spans 9 columns regardless of which header slice was chosen.
@__w.Write("\r\n\t\t\t\t</tbody>\r\n\t\t\t\t<tfoot>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t<td colspan=\"9\">\r\n\t\t\t\t\t\t\t<div class=\"pagination\">\r\n\t\t\t\t\t\t\t\t");
// Pagination markup from pageStr is written unencoded.
@__w.Write(pageStr);
// The closing script calls resize and opennextupload as the parser reaches it, after the table and
// the form are in the document.
@__w.Write("\r\n\t\t\t\t\t\t\t</div>\r\n\t\t\t\t\t\t</td>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</tfoot>\r\n\t\t\t</table>\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t</div>\r\n</div>\r\n</div>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n    resize();\r\n    opennextupload();\r\n</script>\r\n</body>\r\n</html>");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.constacts_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.constacts_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 973236387;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace __ASP {
    /// <summary>
    /// Holder for a static creation method; the private constructor means no instance of it can be
    /// made, and Create_ASP_constacts_aspx returns a new page each call.
    /// </summary>
    internal class FastObjectFactory_app_web_constacts_aspx_cdcab7d2 {
        
        private FastObjectFactory_app_web_constacts_aspx_cdcab7d2() {
        }
        
        private static object Create_ASP_constacts_aspx() {
            return new ASP.constacts_aspx();
        }
    }
}
