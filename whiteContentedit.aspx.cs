/*
 * Lets a signed-in user edit one white-list content record in an ASP.NET page. On first load it
 * checks the session user and a right, and loads the record named by the id request value into
 * _white. When action is edit, it calls edit, which saves the submitted content and three forced
 * interface values, writes a log entry and returns a script that redirects. getInterface builds
 * HTML option lists for interface dropdowns. u holds the session user, and Page_Load must set it
 * before getInterface or edit read u.userid.
 */
using System;
using System.Data;
using System.Text;
using System.Web;

public partial class _whiteContentedit : Common.Base
{
    private Model.user _user;
    private Model.whiteContent _whiteinfo;

    protected void Page_Load(object sender, EventArgs e)
    {
        // All work, including saving, runs only on a non-postback request, so an edit comes from
        // request values (action=edit) and not from a postback.
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                // Server.Transfer stops this page, so nothing below runs without a session user.
                Server.Transfer("session.aspx");
                Response.End();
            }
            StringBuilder script;
            if (!checkright(237))
            {
                script = new StringBuilder();
                script.Append("<script language='javascript' defer>");
                script.AppendFormat("alert('{0}');", "无访问权限");
                script.AppendFormat("location.href='{0}'", "Default.aspx");
                script.Append("</script>");
                Response.Write(script.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            // Assigned here because getInterface and edit both read u.userid.
            u = (Model.user)userinfo;
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                // id must parse as an integer, and the loaded record is exposed through _white.
                _white = new BLL.WhiteContentBLL().GetModel(int.Parse(Request["id"]));
            }
            else
            {
                // With no id there is no record to edit, so the user goes back to the list page.
                Response.Redirect("whiteContent.aspx");
                Response.End();
            }
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
            {
                edit();
            }
        }
    }

    public string getInterface(string interfaceid, int interfacetype)
    {
        BLL.InterfaceBLL interfaceBll = new BLL.InterfaceBLL();
        // Types 0 and 1 are always included along with the caller's type; for example,
        // interfacetype 3 gives "in(0,1,3)".
        string where = " ismms=0 and errstatus=1 and interfacetype in(0,1," + interfacetype + ")";
        Model.config config = getConfigInfo();
        DataSet ds;
        string options;
        // The tbl_right restriction applies only to a non-admin user when config exists and
        // setuseagents is 1; otherwise every matching interface is listed.
        if (u.userid != Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS && config != null && config.setuseagents == 1)
        {
            where = where + " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }
        ds = interfaceBll.GetList(where);
        options = "";
        if (ds == null || ds.Tables.Count == 0)
        {
            return "";
        }
        // A null id becomes "" so that Equals below has a value, and then no option is selected.
        if (string.IsNullOrEmpty(interfaceid))
        {
            interfaceid = "";
        }
        foreach (DataRow row in ds.Tables[0].Rows)
        {
            // Only the row whose interfaceid string equals the argument is marked selected, and
            // ids and names are HTML-encoded in both branches.
            if (interfaceid.Equals(row["interfaceid"].ToString()))
            {
                options = options + "<option value=\"" + HttpUtility.HtmlEncode(row["interfaceid"].ToString()) + "\" selected='selected'>" + HttpUtility.HtmlEncode(row["interfaceName"].ToString()) + "</option>";
            }
            else
            {
                options = options + "<option value=\"" + HttpUtility.HtmlEncode(row["interfaceid"].ToString()) + "\">" + HttpUtility.HtmlEncode(row["interfaceName"].ToString()) + "</option>";
            }
        }
        return options;
    }

    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }

    public Model.whiteContent _white
    {
        get { return _whiteinfo; }
        set { _whiteinfo = value; }
    }

    public void edit()
    {
        // The content text is read from the field named mobile.
        string content = Request["mobile"];
        int id = int.Parse(Request["id"]);
        // Content that fails checkSqlStr ends the request with an alert before anything is saved.
        if (!Common.DataSecurity.checkSqlStr(content))
        {
            Response.Write("<script type='text/javascript'>alert('报备内容包含非法注入字符');history.go(-1);</script>");
            Response.End();
        }
        Model.whiteContent model = new Model.whiteContent();
        model.WhiteContent = content;
        // Each forced interface value must parse as an integer.
        model.ForceInterfaceYD = int.Parse(Request["forceInterfaceYD"]);
        model.ForceInterfaceLT = int.Parse(Request["forceInterfaceLT"]);
        model.ForceInterfaceDX = int.Parse(Request["forceInterfaceDX"]);
        model.Id = id;
        BLL.NotifyBLL notify;
        Model.Log log;
        // A positive count from Update means success, which alone adds the notify record.
        if (new BLL.WhiteContentBLL().Update(model) > 0)
        {
            notify = new BLL.NotifyBLL();
            notify.Add(Common.CommonsParamatersHelper.SMS_NOTICE_FILTER_CONTENTSORT);
            log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "编辑免审报备内容成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑免审报备内容成功');location.href='whiteContent.aspx';</script>");
            Response.End();
            return;
        }
        // An update count of zero or less logs a failure for the same user and IP.
        Model.Log failLog = new Model.Log();
        failLog.ip = Common.Utils.GetIp();
        failLog.content = "编辑免审报备内容失败";
        failLog.userid = u.userid;
        new BLL.LogBLL().Add(failLog);
        Response.Write("<script type='text/javascript'>alert('编辑免审报备内容失败');location.href='whiteContent.aspx';</script>");
        Response.End();
    }
}
