/*
 * Edits one contact record. Page_Load requires a logged-in user in session, loads the record named
 * by the id request value, derives a month-day birthday string and the current group id for the
 * page, and loads the rights settings that getGroup and editcustomer both read. When the request
 * carries action=editcustomer, editcustomer builds a model from the posted fields, saves it, logs
 * the outcome and writes a script that alerts and sends the parent frame back to the contact list.
 * getGroup depends on clientrights and groupid, so it must run after Page_Load.
 */
using System;
using System.Data;

public class _constactsedit : Common.Base
{
    protected System.Web.UI.HtmlControls.HtmlForm clientForm;

    private Model.TblClientstreet _client;
    private Model.user _user;
    /// <summary>
    /// Rights settings loaded in Page_Load; a default instance replaces a missing one, so later
    /// code can read its flags.
    /// </summary>
    public Model.Tblclientright clientrights;

    /// <summary>
    /// Birthday as month-day text; stays empty when the birthday text can't be split as expected.
    /// </summary>
    public string bt = "";
    /// <summary>
    /// Group id of the loaded contact as text, compared with each group row in getGroup to mark the
    /// selected option.
    /// </summary>
    public string groupid = "";

    public Model.TblClientstreet client
    {
        get { return _client; }
        set { _client = value; }
    }

    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        object sessionUser = Session["userinfo"];
        if (sessionUser == null)
        {
            Server.Transfer("sessionin.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        // The cast comes after the session check, so u is set only for a logged-in user.
        u = (Model.user)sessionUser;

        if (!string.IsNullOrEmpty(Request["id"]))
        {
            client = new BLL.TblClientstreetBLL().GetModel(int.Parse(Request["id"]));
            try
            {
                // For birthday text "1980-05-07 00:00:00", the date part is "1980-05-07", whose
                // pieces give bt "05-07"; a format without dashes throws, which is caught and
                // logged, leaving bt empty.
                string[] dateAndTime = client.birthday.ToString().Split(" ".ToCharArray());
                string[] dateParts = dateAndTime[0].Split("-".ToCharArray());
                bt = dateParts[1] + "-" + dateParts[2];
            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("clientupdata {0} # ", new object[] { ex.Message });
                Common.LogsHelper.Error("clientupdata {0} # ", new object[] { ex.Source });
                Common.LogsHelper.Error("clientupdata {0} # ", new object[] { ex.ToString() });
            }
            // string.Concat turns the value into its text, giving an empty string for null.
            groupid = string.Concat(client.groupid);
        }
        else
        {
            Response.Redirect("constacts.aspx");
            Response.End();
        }

        // Rights are loaded only after the contact, and before any save, because editcustomer
        // reads them.
        clientrights = new BLL.TblclientrightBLL().GetUModel();
        if (clientrights == null)
        {
            clientrights = new Model.Tblclientright();
        }

        string action = Request["action"];
        if (!string.IsNullOrEmpty(action) && action.Equals("editcustomer"))
        {
            editcustomer();
        }
    }

    public string getGroup()
    {
        string where = "";
        // When all three contact flags are 1 and a contactsuserid is set, groups come from that
        // user; otherwise from the logged-in user.
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            where = " (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            where = " (userid=" + u.userid + " )";
        }

        BLL.TblGroupstreetBLL groupBll = new BLL.TblGroupstreetBLL();
        string options = "";
        DataSet ds = groupBll.GetList(where);
        foreach (DataRow row in ds.Tables[0].Rows)
        {
            // Comparing as text against groupid marks the contact's current group as the selected
            // option.
            if (groupid.Equals(row["groupid"].ToString()))
            {
                options = options + "<option value=\"" + row["groupid"].ToString() + "\" selected='selected'>" + Server.HtmlEncode(row["groupname"].ToString()) + "</option>";
            }
            else
            {
                options = options + "<option value=\"" + row["groupid"].ToString() + "\">" + Server.HtmlEncode(row["groupname"].ToString()) + "</option>";
            }
        }
        return options;
    }

    public void editcustomer()
    {
        // A new model is filled from the request, so any field not assigned below keeps its
        // default value.
        Model.TblClientstreet model = new Model.TblClientstreet();
        if (!string.IsNullOrEmpty(Request["id"]))
        {
            model.id = int.Parse(Request["id"]);
        }
        if (!string.IsNullOrEmpty(Request["groupid"]))
        {
            model.groupid = int.Parse(Request["groupid"]);
        }
        else
        {
            // A missing groupid saves the contact with group 0.
            model.groupid = 0;
        }
        model.familyid = Request["familyid"];
        model.familyaddr = Request["familyaddr"];
        model.familycalls = Request["familycalls"];
        model.familylives = Request["familylives"];
        model.familymoney = Request["familymoney"];
        model.familyspecial = Request["familyspecial"];
        model.familycitizens = Request["familycitizens"];
        model.familychildbearing = Request["familychildbearing"];
        model.familyalone = Request["familyalone"];
        model.familyfront = Request["familyfront"];
        model.familyhostname = Request["familyhostname"];
        model.familyhostnos = Request["familyhostnos"];
        model.familymobiles = Request["familymobiles"];
        model.familyremark1 = Request["familyremark1"];
        model.familynames = Request["familynames"];
        model.familyanothernames = Request["familyanothernames"];
        model.familysexs = Request["familysexs"];
        model.familyhousehold = Request["familyhousehold"];
        model.familycardnos = Request["familycardnos"];
        model.familymobiles1 = Request["familymobiles1"];
        model.familymobiles2 = Request["familymobiles2"];
        model.familypolitics = Request["familypolitics"];
        model.familyretire = Request["familyretire"];
        model.familyhealth = Request["familyhealth"];
        model.familyemployment = Request["familyemployment"];
        model.familycontacts = Request["familycontacts"];
        model.familyremark2 = Request["familyremark2"];

        // Uses the same owner rule as getGroup, so the saved contact belongs to the user whose
        // groups were listed.
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            model.userid = clientrights.contactsuserid;
        }
        else
        {
            model.userid = u.userid;
        }

        BLL.TblClientstreetBLL clientBll = new BLL.TblClientstreetBLL();
        // Update returning a count above zero is treated as success.
        if (clientBll.Update(model) > 0)
        {
            Model.Log successLog = new Model.Log();
            successLog.ip = Common.Utils.GetIp();
            successLog.content = "编辑联系人成功";
            successLog.userid = u.userid;
            new BLL.LogBLL().Add(successLog);
            Response.Write("<script type='text/javascript'>alert('编辑联系人成功');parent.locationhref('constacts.aspx?groupid=" + Request["groupid"] + "');</script>");
            // Response.End stops the page after the script is written, so the failure path below
            // is not reached.
            Response.End();
            return;
        }

        // Reached when Update returns zero or less; the outcome is logged the same way with a
        // failure message.
        Model.Log failLog = new Model.Log();
        failLog.ip = Common.Utils.GetIp();
        failLog.content = "编辑联系人失败";
        failLog.userid = u.userid;
        new BLL.LogBLL().Add(failLog);
        Response.Write("<script type='text/javascript'>alert('编辑联系人失败');parent.locationhref('constacts.aspx?groupid=" + Request["groupid"] + "');</script>");
        Response.End();
    }
}
