/// <summary>
/// Shows one customer group on the first non-postback request. The request must have a session user
/// and right 68. If it carries a custgroupid and action "init", the group is loaded into client;
/// any other request redirects the parent frame to customergroup.aspx and ends the response.
/// Postbacks do nothing here.
/// </summary>
public class customergroupshow : Common.Base, System.Web.SessionState.IRequiresSessionState {
    private Model.Custgroup _client;
    private string _custgroupid;
    private Model.user _user;
    protected void Page_Load(object sender, System.EventArgs e) {
        if ((this.IsPostBack != true)) {
            System.Object userinfo = this.Session["userinfo"];
            if ((userinfo == null)) {
                base.Server.Transfer("session.aspx");
                base.Response.End();
            }
            // A user without right 68 gets an alert script that sends the browser to Default.aspx,
            // and Response.End stops the rest of the load.
            if ((base.checkright(68) != true)) {
                System.Text.StringBuilder sbScript = new System.Text.StringBuilder();
                sbScript.Append("<script language=\'javascript\' defer>");
                sbScript.AppendFormat("alert(\'{0}\');", "无访问权限");
                sbScript.AppendFormat("location.href=\'{0}\'", "Default.aspx");
                sbScript.Append("</script>");
                base.Response.Write(sbScript.ToString());
                base.Response.End();
            }
            // The cast throws InvalidCastException if the session holds anything other than a
            // Model.user.
            u = ((Model.user)(userinfo));
            string action = base.Request["action"];
            custgroupid = base.Request["custgroupid"];
            // Both a non-empty custgroupid and action exactly "init" are required; the return
            // skips the redirect below.
            if ((string.IsNullOrEmpty(custgroupid) != true)
                        && ((string.IsNullOrEmpty(action) != true)
                        && action.Equals("init"))) {
                this.init();
                return;
            }
            base.Response.Write("<script type=\'text/javascript\'>parent.location.href=\'customergroup.aspx\';</script>");
            base.Response.End();
        }
    }
    protected void init() {
        // int.Parse throws FormatException for a non-numeric id such as "abc", so only numeric ids
        // reach GetModel.
        this.client = new BLL.CustgroupBLL().GetModel(int.Parse(this.custgroupid));
    }
    public Model.Custgroup client {
        get {
            return this._client;
        }
        set {
            this._client = value;
        }
    }
    public string custgroupid {
        get {
            return this._custgroupid;
        }
        set {
            this._custgroupid = value;
        }
    }
    public Model.user u {
        get {
            return this._user;
        }
        set {
            this._user = value;
        }
    }
}
