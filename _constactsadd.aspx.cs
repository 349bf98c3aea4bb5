/*
 * Handles a page that adds a contact record for a logged-in session user. Page_Load requires the
 * "userinfo" session entry, reads the optional groupid, loads a Tblclientright rights object (an
 * empty one when none comes back) and calls addcustomer when action is "addcustomer". getGroup and
 * addcustomer pick the owning user id by the same rule: clientrights.contactsuserid when all four
 * rights conditions hold, otherwise the session user's userid. getGroup builds option markup for
 * that owner's groups and marks the current groupid as selected. addcustomer copies request fields
 * into a TblClientstreet, saves it, logs the outcome and writes a script that alerts and navigates
 * the parent.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Common;
using Model;

public partial class _constactsadd :Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Holds the raw groupid request value, or an empty string when it is absent; getGroup compares
    /// it as a string against each row's groupid to choose the selected option.
    /// </summary>
    public string groupid = "";
    public Tblclientright clientrights;

    protected void Page_Load(object sender, EventArgs e)
    {
        object o = Session["userinfo"];
        // Without a session user, the request is handed to sessionin.aspx and ended before o is
        // cast to user.
        if (o == null)
        {
            Server.Transfer("sessionin.aspx");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        u = (user)o;
        if (!string.IsNullOrEmpty(Request["groupid"]))
        {
            groupid = Request["groupid"];
        }

        // A default Tblclientright replaces null, so the rights checks in getGroup and addcustomer
        // can read its fields without a null check.
        clientrights = new BLL.TblclientrightBLL().GetUModel();
        if (clientrights == null)
        {
            clientrights = new Tblclientright();
        }
        string action = Request["action"];
        // The comparison is case-sensitive; any other action value just renders the page.
        if (!string.IsNullOrEmpty(action) && action.Equals("addcustomer"))
        {
            addcustomer();
        }
    }
    private user _user;
    public user u
    {
        get { return _user; }
        set {  _user = value; }
    }

    /// <summary>
    /// 获取组
    /// </summary>
    /// <returns></returns>
    public string getGroup()
    {
        string where = "";
        // Example: contactsused, contactstype and contactsalluse all 1 with contactsuserid 7 gives
        // " (userid=7 )"; if any condition fails, the session user's id is used instead.
        // addcustomer applies the same rule, so listed groups and saved contacts share an owner.
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid!=0)
        {
            where = " (userid=" + clientrights.contactsuserid + " )";
        }
        else 
        {
            where = " (userid=" + u.userid + " )";
        }
        
        BLL.TblGroupstreetBLL bll = new BLL.TblGroupstreetBLL();
        string sbhtml = "";
        DataSet ds = bll.GetList(where);
        foreach (DataRow item in ds.Tables[0].Rows)
        {
            // Selection is an exact string match, so a request groupid of "05" would not select a
            // row whose value is 5.
            if (groupid.Equals(item["groupid"].ToString()))
            {
                // Group names are HTML-encoded; group ids are written as stored.
                sbhtml = sbhtml + "<option value=\"" + item["groupid"].ToString() + "\" selected='selected'>" + HttpUtility.HtmlEncode(item["groupname"].ToString()) + "</option>";
            }
            else 
            {
                sbhtml = sbhtml + "<option value=\"" + item["groupid"].ToString() + "\">" + HttpUtility.HtmlEncode(item["groupname"].ToString()) + "</option>";
            }
        }
        return sbhtml;
    }
    /// <summary>
    /// 添加用户
    /// </summary>
    public void addcustomer()
    {
        Model.TblClientstreet model = new Model.TblClientstreet();
        if (!string.IsNullOrEmpty(Request["groupid"]))
        {
            // int.Parse throws FormatException when groupid is not an integer; an absent or empty
            // value stores group 0.
            model.groupid = int.Parse(Request["groupid"]);
        }
        else 
        {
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
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid!=0)
        {
            model.userid = clientrights.contactsuserid;
        }
        else 
        {
            model.userid = u.userid;
        }
        BLL.TblClientstreetBLL bll = new BLL.TblClientstreetBLL();
        // A return value above zero from Add counts as success; both branches log under the
        // session user's id, even when the contact's owner is contactsuserid.
        if (bll.Add(model)>0)
        {
            Model.Log logModel = new Log();
            logModel.ip = Utils.GetIp();
            logModel.content = "添加联系人成功";
            logModel.userid = u.userid;
            new BLL.LogBLL().Add(logModel);
            // Response.End stops the page once the script is written, so no page markup follows
            // it.
            Response.Write("<script type='text/javascript'>alert('添加联系人成功');parent.locationhref('constacts.aspx?groupid=" + Request["groupid"] + "');</script>");
            Response.End();
        }
        else
        {
            Model.Log logModel = new Log();
            logModel.ip = Utils.GetIp();
            logModel.content = "添加联系人失败";
            logModel.userid = u.userid;
            new BLL.LogBLL().Add(logModel);
            Response.Write("<script type='text/javascript'>alert('添加联系人失败');parent.locationhref('constacts.aspx?groupid=" + Request["groupid"] + "');</script>");
            Response.End();
        }
    }
}
