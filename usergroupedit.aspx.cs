/// <summary>
/// Handles the page that edits one of the signed-in user's contact groups. Page_Load needs a
/// session user, loads the group named by the groupid request value, and goes on only when that
/// group's userid matches the user's; otherwise it redirects to contacts.aspx. When the action
/// value is "editgroup" it calls editcustomer. editcustomer builds a group from request values,
/// saves it, logs the outcome against the session user, and replies with a script that alerts and
/// calls locationhref on the parent window.
/// </summary>
public class usergroupedit : Common.Base, System.Web.SessionState.IRequiresSessionState {
    protected System.Web.UI.HtmlControls.HtmlForm clientForm;
    private Model.user _user;
    private Model.Group _client;
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    protected void Page_Load(object sender, System.EventArgs e) {
        object userInfo = this.Session["userinfo"];
        if ((userInfo == null)) {
            // With no session user the request moves to sessionin.aspx, so the cast below never
            // runs on null.
            base.Server.Transfer("sessionin.aspx");
            base.Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        u = ((Model.user)(userInfo));
        if ((string.IsNullOrEmpty(base.Request["groupid"]) == false)) {
            // int.Parse throws when groupid is not a whole number.
            client = new BLL.GroupBLL().GetModel(int.Parse(base.Request["groupid"]));
        }
        // A missing groupid leaves client null, which also takes the redirect branch.
        if (((client != null) 
                    && (client.userid == u.userid))) {
            // Appending "" turns the int id into text, so 7 becomes "7".
            groupid = (client.groupid + "");
        }
        else {
            base.Response.Redirect("contacts.aspx");
            base.Response.End();
        }
        string action = base.Request["action"];
        if (((string.IsNullOrEmpty(action) == false) 
                    && action.Equals("editgroup"))) {
            editcustomer();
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
    public Model.Group client {
        get {
            return _client;
        }
        set {
            _client = value;
        }
    }
    public void editcustomer() {
        // Fields whose request values are empty keep the defaults of a new Model.Group.
        Model.Group group = new Model.Group();
        if ((string.IsNullOrEmpty(base.Request["groupid"]) == false)) {
            group.groupid = int.Parse(base.Request["groupid"]);
        }
        if ((string.IsNullOrEmpty(base.Request["groupname"]) == false)) {
            group.groupname = base.Request["groupname"];
        }
        if ((string.IsNullOrEmpty(base.Request["groupname"]) == false)) {
            group.groupgreet = base.Request["groupgreet"];
        }
        BLL.GroupBLL groupBll = new BLL.GroupBLL();
        // Only a result above zero counts as success; zero or less takes the failure branch.
        if ((groupBll.Update(group) > 0)) {
            Model.Log successLog = new Model.Log();
            successLog.ip = Common.Utils.GetIp();
            successLog.content = "编辑通讯录群组成功";
            successLog.userid = u.userid;
            new BLL.LogBLL().Add(successLog);
            base.Response.Write("<script type=\'text/javascript\'>alert(\'编辑通讯录群组成功\');parent.locationhref(\'usergroups.aspx\');</script>");
            base.Response.End();
        }
        else {
            Model.Log failLog = new Model.Log();
            failLog.ip = Common.Utils.GetIp();
            failLog.content = "编辑通讯录群组失败";
            failLog.userid = u.userid;
            new BLL.LogBLL().Add(failLog);
            base.Response.Write("<script type=\'text/javascript\'>alert(\'编辑通讯录群组失败\');parent.locationhref(\'usergroups.aspx\');</script>");
            base.Response.End();
        }
    }
    public string bt = "";
    public string groupid = "";
}
