/*
 * Serves an edit page for one file-resource record. On a first request, Page_Load checks for a
 * signed-in session user and an access right, then loads the record named by the id request value
 * into fileresource. When action=edit is also present, it saves the submitted filename and phones
 * through the BLL layer, logs the outcome, and answers with a script alert that returns to the
 * list page. The ASP.fileresourceedit_aspx subclass renders the page by writing stored markup
 * chunks around the record's id, filename and phones, so Page_Load must set fileresource before
 * rendering.
 */
#pragma warning disable 1591

public class _fileresourceedit : Common.Base, System.Web.SessionState.IRequiresSessionState {

    private Model.user _user;

    private Model.FileResource _fileresource;

    protected void Page_Load(object sender, System.EventArgs e) {
        // Work happens only on a first request. An edit is triggered by action=edit among the
        // request values, not by a postback.
        if (!base.IsPostBack) {
            object userInfo = this.Session["userinfo"];
            if (userInfo == null) {
                // With no session user, the request is handed to the session page.
                base.Server.Transfer("session.aspx");
                base.Response.End();
            }
            System.Text.StringBuilder script;
            if (!base.checkright(2112)) {
                script = new System.Text.StringBuilder();
                script.Append("<script language='javascript' defer>");
                script.AppendFormat("alert('{0}');", "无访问权限");
                script.AppendFormat("location.href='{0}'", "Default.aspx");
                script.Append("</script>");
                // An inline script alerts and sends the browser to Default.aspx, and Response.End
                // stops this page from rendering anything further.
                base.Response.Write(script.ToString());
                base.Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            // Kept so that edit() can stamp its log entries with u.userid.
            u = (Model.user)userInfo;
            if (!string.IsNullOrEmpty(base.Request["id"])) {
                // The loaded record is only what the page displays, while edit() saves a model
                // built from the request. With no id, the browser goes back to the list page.
                fileresource = new BLL.FileResourceBLL().GetModel(int.Parse(base.Request["id"]));
            } else {
                base.Response.Redirect("fileresource.aspx");
                base.Response.End();
            }
            string action = base.Request["action"];
            // The comparison is case-sensitive, so "Edit" does not trigger a save.
            if (!string.IsNullOrEmpty(action) && action.Equals("edit")) {
                edit();
            }
        }
    }

    public Model.user u {
        get {
            return _user;
        }
        set {
            _user = value;
        }
    }

    public Model.FileResource fileresource {
        get {
            return _fileresource;
        }
        set {
            _fileresource = value;
        }
    }

    public void edit() {
        // Only phones, filename and id are set, all taken from the request rather than copied from
        // the loaded fileresource.
        Model.FileResource model = new Model.FileResource();
        // Each empty required field aborts with an alert and a return to the list page.
        if (base.Request["filename"] == "") {
            base.Response.Write("<script type='text/javascript'>alert('数据名称不能为空');location.href='fileresource.aspx';</script>");
            base.Response.End();
        }
        if (base.Request["phones"] == "") {
            base.Response.Write("<script type='text/javascript'>alert('号码不能为空');location.href='fileresource.aspx';</script>");
            base.Response.End();
        }
        // Single quotes are stripped and each line break becomes a comma, so "13'5\r\n246" is
        // stored as "135,246".
        model.phones = base.Request["phones"].Replace("'", "").Replace("\r\n", ",");
        model.filename = base.Request["filename"];
        model.id = int.Parse(base.Request["id"]);
        BLL.FileResourceBLL bll = new BLL.FileResourceBLL();
        Model.Log log;
        // A positive count from Update counts as success. A log entry is added before the alert,
        // and Response.End ends the request.
        if (bll.Update(model) > 0) {
            log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "编辑数据成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            base.Response.Write("<script type='text/javascript'>alert('编辑数据成功');location.href='fileresource.aspx';</script>");
            base.Response.End();
            return;
        }
        // A zero or negative count from Update takes this path and logs a failure entry under the
        // same user.
        Model.Log failLog = new Model.Log();
        failLog.ip = Common.Utils.GetIp();
        failLog.content = "编辑大数据失败";
        failLog.userid = u.userid;
        new BLL.LogBLL().Add(failLog);
        base.Response.Write("<script type='text/javascript'>alert('编辑大数据失败');location.href='fileresource.aspx';</script>");
        base.Response.End();
    }

    public _fileresourceedit() {
    }
}

namespace ASP {
    
    
    /// <summary>
    ///fileresourceedit_aspx 的 _fileresourceedit 类
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class fileresourceedit_aspx : global::_fileresourceedit, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// These static fields are shared by every instance, so string resources and file
        /// dependencies are loaded once and reused.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public fileresourceedit_aspx() {
            this.@AppRelativeVirtualPath = "~/fileresourceedit.aspx";
            if ((global::ASP.fileresourceedit_aspx.@__initialized == false)) {
                global::ASP.fileresourceedit_aspx.@__stringResource = this.@ReadStringResource();
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/fileresourceedit.aspx";
                dependencies[1] = "~/fileresourceedit.aspx.cs";
                global::ASP.fileresourceedit_aspx.@__fileDependencies = this.@GetWrappedFileDependencies(dependencies);
                global::ASP.fileresourceedit_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds.
            base.Server.ScriptTimeout = 30000000;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.fileresourceedit_aspx @__ctrl) {
            this.@InitializeCulture();
            @__ctrl.@SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The chunks are contiguous: 0+1584=1584, 1584+384=1968, 1968+423=2391, and the last
            // chunk ends at 2391+711=3102. Record values are written between them.
            this.WriteUTF8ResourceString(@__w, 0, 1584, false);
            @__w.Write(fileresource.id);
            this.WriteUTF8ResourceString(@__w, 1584, 384, false);
            // Filename and phones are HTML-encoded, while id is an int and is written as is.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(fileresource.filename));
            this.WriteUTF8ResourceString(@__w, 1968, 423, false);
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(fileresource.phones));
            this.WriteUTF8ResourceString(@__w, 2391, 711, false);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void @FrameworkInitialize() {
            base.@FrameworkInitialize();
            this.@SetStringResourcePointer(global::ASP.fileresourceedit_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.@AddWrappedFileDependencies(global::ASP.fileresourceedit_aspx.@__fileDependencies);
            // Turns on request validation for form and query values that are read later in the
            // request.
            this.@Request.@ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 369184611;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void @ProcessRequest(System.Web.HttpContext context) {
            base.@ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
