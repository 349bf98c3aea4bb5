/*
 * Serves the contact edit page: it loads one client record from the clientid request value, then
 * lets the current user edit and save it. Page_Load needs a session user and a record that belongs
 * to the right owner, or it sends the browser back to the contact list. That owner is either the
 * shared-contacts user from the client rights or the logged-in user. getGroup renders the group
 * dropdown for the same owner, and editcustomer rebuilds the record from the posted form, saves it
 * and writes a script that reports the result.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using Common;
using BLL;
using Model;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.Web.Profile;
using System.Web.Configuration;
using System.Web.SessionState;

public class _customeredit : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlForm clientForm;

    private Model.Client _client;
    private Model.user _user;
    public Model.Tblclientright clientrights;
    /// <summary>
    /// Birthday as month-day text for the page, filled by Page_Load; it stays empty if the stored
    /// birthday cannot be split.
    /// </summary>
    public string bt = "";
    /// <summary>
    /// Group id of the loaded client as a string, so getGroup can compare it with each row's
    /// groupid text to mark the selected option.
    /// </summary>
    public string groupid = "";


    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }


    /// <summary>
    /// The steps run in a set order: session check, load client, load rights, ownership check, then
    /// the optional save. editcustomer relies on u, client and clientrights already being set here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        object userobj = this.Session["userinfo"];
        if (userobj == null)
        {
            Server.Transfer("sessionin.aspx"); //如无session则跳转
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();

        // Set before any other method runs, because getGroup and editcustomer read u.userid.
        u = ((Model.user)userobj);
        if (!string.IsNullOrEmpty(Request["clientid"]))
        {
            client = new ClientBLL().GetModel(int.Parse(Request["clientid"]));
           
            try
            {
                // The stored birthday is split first on a space and then on dashes, keeping the
                // second and third parts: a value shaped like yyyy-MM-dd becomes MM-dd. A value
                // without two dashes throws here, and the catch only logs it.
                string[] bts = client.birthday.ToString().Split(" ".ToCharArray());
                string[] bts3 = bts[0].Split("-".ToCharArray());
                bt = bts3[1] + "-" + bts3[2];
            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("clientupdata {0} # ", ex.Message);
                Common.LogsHelper.Error("clientupdata {0} # ", ex.Source);
                Common.LogsHelper.Error("clientupdata {0} # ", ex.ToString());
            }
           
            groupid = client.groupid + "";
        }
        else
        {
            Response.Redirect("contacts.aspx");
            Response.End();
        }
        // If no rights record comes back, a new empty Tblclientright is used, so the field checks
        // below and in the other methods always have an object to read.
        clientrights = new TblclientrightBLL().GetUModel();
        if (clientrights == null)
        {
            clientrights = new Tblclientright();
        }
        // All four rights conditions must hold for shared mode, and then the record's owner must
        // be contactsuserid instead of the session user.
        bool sharedcontacts = clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0;
        if (client == null || (sharedcontacts ? client.userid != clientrights.contactsuserid : client.userid != u.userid))
        {
            Response.Redirect("contacts.aspx");
            Response.End();
        }
        string action = Request["action"];
        // Only a request carrying action=editcustomer saves; any other request just shows the
        // form.
        if (!string.IsNullOrEmpty(action) && action.Equals("editcustomer"))
        {
            editcustomer();
        }
    }

    /// <summary>
    /// Builds option tags for the groups of the same owner chosen in Page_Load. Only group names
    /// are HTML-encoded, and the option whose id equals groupid gets selected.
    /// </summary>
    public string getGroup()
    {
        string where = "";
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            where = " (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            where = " (userid=" + u.userid + " )";
        }
        GroupBLL bll = new GroupBLL();
        string result = "";
        DataSet roolds = bll.GetList(where);
        foreach (DataRow dr in roolds.Tables[0].Rows)
        {
            if (groupid.Equals(dr["groupid"].ToString()))
            {
                result += "<option value=\"" + dr["groupid"].ToString() + "\" selected='selected'>" + HttpUtility.HtmlEncode(dr["groupname"].ToString()) + "</option>";
            }
            else
            {
                result += "<option value=\"" + dr["groupid"].ToString() + "\">" + HttpUtility.HtmlEncode(dr["groupname"].ToString()) + "</option>";
            }

        }
        return result;
    }
    /// <summary>
    /// 编辑
    /// </summary>
    public void editcustomer()
    {
        // Starts from a new model, so every field is taken from the request and any field not
        // posted is null.
        Model.Client model = new Model.Client();
        if (!string.IsNullOrEmpty(Request["clientid"]))
        {
            model.clientid = int.Parse(Request["clientid"]);
        }
        if (!string.IsNullOrEmpty(Request["birthday"]))
        {
            // The posted MM-dd birthday gets the current year in front, both as text and as a
            // parsed DateTime.
            model.birthday = DateTime.Now.Year + "-" + Request["birthday"];
            model.birthdaytime = DateTime.Parse(DateTime.Now.Year + "-" + Request["birthday"]);
        }
        else
        {
            // An empty birthday is stored as the fixed value 1901-01-01.
            model.birthday = "1901-01-01";
            model.birthdaytime = DateTime.Parse("1901-01-01");
        }
        model.clientname = Request["clientname"];
        model.call = Request["call"];
        // The owner is set by the same shared-contacts rule as the ownership check in Page_Load,
        // so a saved record still passes that check later.
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            model.userid = clientrights.contactsuserid;
        }
        else
        {
            model.userid = u.userid;
        }
        if (!string.IsNullOrEmpty(Request["groupid"]))
        {
            model.groupid = int.Parse(Request["groupid"]);
        }
        else
        {
            // A missing group is saved as group 0.
            model.groupid = 0;
        }
        model.qq = Request["qq"];
        model.mobile = Request["mobile"];
        model.email = Request["email"];
        model.post = Request["post"];
        model.company = Request["company"];
        model.compaymobile = Request["compaymobile"];
        model.address = Request["address"];
        model.remark = Request["remark"];
        model.identitysno = Request["identitysno"];
        model.usertypes = Request["usertypes"];
        model.userloadsname = Request["userloadsname"];
        model.userloadsno = Request["userloadsno"];
        model.usercommunity = Request["usercommunity"];
        model.userbuildings = Request["userbuildings"];
        model.userunits = Request["userunits"];
        model.userhousenos = Request["userhousenos"];
        model.usermachinenos = Request["usermachinenos"];
        model.gongnuanstatus = Request["gongnuanstatus"];
        ClientBLL bll = new ClientBLL();
        // A count above zero means success. Either way, a log row is written and a script alerts
        // the user and sends the parent frame back to the contact list for the posted group, and
        // Response.End stops the page there.
        if (bll.Update(model) > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "编辑联系人成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑联系人成功');parent.locationhref('contacts.aspx?groupid=" + Request["groupid"] + "');</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "编辑联系人失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑联系人失败');parent.locationhref('contacts.aspx?groupid=" + Request["groupid"] + "');</script>");
            Response.End();
        }
    }


    public Model.Client client
    {
        get { return _client; }
        set { _client = value; }
    }
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }
}
