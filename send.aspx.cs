/*
 * Code-behind for a message-sending form. Page_Load requires a logged-in user and loads that user
 * and the client-rights record into fields, which getList and getTelList read later, so those
 * helpers depend on Page_Load running first. It then sets the message length limit and builds the
 * signature dropdown markup. Next it copies form or query values into public fields that the page
 * reads, and, depending on "action", fills tel from contacts or from street-group records.
 * getInterface builds a separate dropdown of the user's sending interfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model;
using BLL;
using Common;
using System.Text;

public partial class send : Common.Base
{
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string checkcontent = "0";
    public string action = "";
    public string sms = "";
    public string iscall = "0";
    public string tel = "";
	public int msgLength =300;
    public int isbad = 0;
    public user u;
    public Tblclientright clientrights = null;
    public string ForceSelect { get; set; }
    public string SignSelect { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user there is nothing to cast into u, so the request is handed to
        // session.aspx before anything below runs.
        if (Session["userinfo"] == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];
        // An empty Tblclientright stands in when no rights record exists, so the rights checks in
        // getList and getTelList can read its fields without null checks.
        clientrights = new TblclientrightBLL().GetUModel();
        if (clientrights == null)
            clientrights = new Tblclientright();
        // inits sets msgLength from config first; the islongsms check further down may then
        // replace it with the user's own limit, so this call must stay before that check.
        inits();

        if (u.sendForceSign == 1)
        {
            if (!string.IsNullOrEmpty(u.forceSign))
            {
                ForceSelect = "<select name='forceID' id='forceID' onchange='forceChange()'>";
                // Splitting on both CR and LF with RemoveEmptyEntries turns "A\r\nB" into two
                // entries; each option's value is its index (0, 1), not its text.
                string[] forcelist = u.forceSign.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < forcelist.Length; i++)
                {
                    ForceSelect = ForceSelect + "<option value='" + i + "'>" + forcelist[i] + "</option>";
                }
                ForceSelect = ForceSelect + "</select>";
            }
            else
            {
                // With forced signing on but no signatures stored, a single placeholder option
                // with value 999 is rendered.
                ForceSelect = "<select name='forceID' id='forceID'><option value='999'>未设置</option></select>";
            }
        }
        if (!string.IsNullOrEmpty(u.userSign))
        {
            SignSelect = "<select name='signID' id='signID' onchange='signSelectChange()'>";
            string[] forcelist = u.userSign.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < forcelist.Length; i++)
            {
                SignSelect = SignSelect + "<option value='" + i + "'>" + forcelist[i] + "</option>";
            }
            SignSelect = SignSelect + "</select>";
        }
        else
        {
            SignSelect = "<select name='signID' id='signID'><option value='999'>未设置</option></select>";
        }


        if (u.islongsms == 0)
        {
            msgLength = u.smslong;
        }
        if (Request["taskName"] != null) { taskName = Request["taskName"]; }
        if (Request["startTime"] != null) { startTime = Request["startTime"]; }
        if (Request["msgcontent"] != null) { msgcontent = Request["msgcontent"]; }
        if (Request["iscall"] != null) { iscall = Request["iscall"]; }
        if (Request["checkcontent"] != null) { checkcontent = Request["checkcontent"]; }
        if (Request["action"] != null) { action = Request["action"]; }
        if (Request["sms"] != null) { sms = Request["sms"].Trim(); }

        if (Request["tel"] != null) { tel = Request["tel"].Trim(); }
        // An empty or non-numeric draftid falls back to id 0, and the draft text replaces sms only
        // when that draft belongs to the current user.
        if (Request["draftid"] != null)
        {
            string draftid = Request["draftid"];
            if (string.IsNullOrEmpty(draftid))
            {
                draftid = "0";
            }
            int did;
            int.TryParse(draftid, out did);
            var draft = new DraftBLL().GetModel(did);
            if (draft != null && draft.userid == u.userid)
            {
                sms = draft.content;
            }
        }
        if (action == "group")
        {
            string groupid = Request["groupid"];
            if (string.IsNullOrEmpty(groupid))
            {
                groupid = "0";
            }
            tel = this.getList(groupid);
        }
        // Builds tel from several groups at once, followed by the raw tel field. For selgroup
        // "-2,5" the result is "," + getList("0") + "," + getList("5") + "," + tel1, because "-2"
        // is looked up as group 0.
        if (action == "selgroup")
        {
            string selgroup = Request["selgroup"];
            string tel1 = Request["tel"];
            if (string.IsNullOrEmpty(tel1))
            {
                tel1 = "";
            }
            if (string.IsNullOrEmpty(selgroup))
            {
                // With no groups selected, only the typed numbers are used, trimmed here but
                // appended untrimmed in the other branch.
                tel = tel1.Trim();
            }
            else
            {
                string[] groupids = selgroup.Split(",".ToCharArray());
                StringBuilder sbtel = new StringBuilder();
                sbtel.Append(",");
                if (groupids != null && groupids.Length > 0)
                {
                    foreach (string groupid in groupids)
                    {
                        if (groupid == "-2")
                        {
                            sbtel.Append(this.getList("0")).Append(",");
                        }
                        else
                        {
                            sbtel.Append(this.getList(groupid)).Append(",");
                        }
                    }
                }
                tel = sbtel.ToString() + tel1;
            }
        }

		// Street-group lookups pass "types" and "groupid" straight to getTelList, which decides
		// how groupid is read.
		if (action == "groupststreet")
		{
			string groupid = Request["groupid"];
			string types = Request["types"];          
			tel = this.getTelList(types, groupid);
		}
    }
    /// <summary>
    /// The configured length is used only when it exceeds 50; for example, smslongs 70 gives 70,
    /// while 40 or 0 falls back to 300.
    /// </summary>
    protected void inits()
    {
		Model.config config = base.getConfigInfo();
		if (config.smslongs > 50)
        {
            msgLength = config.smslongs;            
        }
        else
        {
            msgLength = 300;
        }
    }

    /// <summary>
    /// Wraps the content in a script tag, writes it and ends the response, so no page markup
    /// follows it.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        this.Response.Write(sb.ToString());
        this.Response.End();
    }

    /// <summary>
    /// Returns an empty string when no interfaces exist at all. Otherwise the first option is
    /// automatic assignment, followed by one option for each of the user's interface links that
    /// matches a known interface. Interface types 1 to 3 add a carrier label, and any other type
    /// leaves the label empty.
    /// </summary>
    public string getInterface()
    {
        InterfaceBLL bll = new InterfaceBLL();
        List<Model.Interface> il = bll.GetModelList("");
        string rel = "<select name='interfaceid'><option value=''>系统自动分配</option>";
        if (il == null || il.Count == 0)
        {
            return "";
        }
        List<userinterface> list = new BLL.UserBLL().GetInterfaceList(" userid=" + u.userid);
        foreach (userinterface model in list)
        {
            foreach (Model.Interface i in il)
            {
                string ctype = "";
                if (i.interfacetype == 1)
                {
                    ctype = "电信";
                }
                else if (i.interfacetype == 2)
                {
                    ctype = "移动";
                }
                else if (i.interfacetype == 3)
                {
                    ctype = "联通";
                }
                if (model.interfaceid == i.interfaceID)
                {
                    rel += "<option value=\"" + model.interfaceid + "\">" + i.interfaceName + "：" + ctype + "</option>";
                }
            }
        }
        return rel + "</select>";
    }


    /// <summary>
    /// 查询该用户的联系人列表
    /// </summary>
    public string getList(string groupid)
    {
        string tel = "as";
        string where = " 1=1 ";

        int clientuserid;
        // All four rights flags must hold and contactsuserid must be non-zero; only then are
        // contacts read from that shared account instead of the current user's.
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            clientuserid = clientrights.contactsuserid;
        }
        else
        {
            clientuserid = u.userid;
        }
        where += " and userid=" + clientuserid;
        ClientBLL bll = new ClientBLL();
        where += " and (groupid in (select groupid from tbl_group where userid=" + clientuserid + ") or groupid=0)";
        // "all" skips the group filter. Any other value is parsed, and non-numeric text becomes 0,
        // which selects only ungrouped contacts.
        if (groupid != "all")
        {
            int gid;
            int.TryParse(groupid, out gid);
            where = where + " and ( groupid=" + gid + " )";
        }
        // The result always starts with "as", with ",mobile" appended for each contact. If nothing
        // matches, it is just "as".
        List<Model.Client> list = bll.GetModelList(where);
        if (list != null && list.Count > 0)
        {
            foreach (Model.Client mo in list)
            {
                tel = tel + "," + mo.mobile;
            }
        }
        return tel;
    }

	/// <summary>
	/// Uses the same owner rule as getList, but against the street tables. Each record can add up
	/// to three family mobiles, and empty ones are skipped.
	/// </summary>
	public string getTelList(string types, string groupid)
	{
		string tel = "as";
		string where = " 1=1 ";

		int clientuserid;
		if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
		{
			clientuserid = clientrights.contactsuserid;
		}
		else
		{
			clientuserid = u.userid;
		}
		where += " and userid=" + clientuserid;
		TblClientstreetBLL bll = new TblClientstreetBLL();
		where += " and (groupid in (select groupid from tbl_groupstreet where userid=" + clientuserid + ") or groupid=0)";
		
		// When types is empty or not recognised, no extra filter is added, and every record of the
		// owner in an allowed group is returned.
		if (!string.IsNullOrEmpty(types))
		{
			if (types == "groups")
			{
				if (groupid != "all")
				{
					int gid;
					int.TryParse(groupid, out gid);
					where = where + " and ( groupid=" + gid + " )";
				}
			}
			else if (types == "client")
			{
				List<string> ids = new List<string>();
				// groupid here is a list of record ids. Entries that are not integers are dropped,
				// so "3, x,7" becomes "3,7".
				foreach (string id in (groupid ?? "").Split(','))
				{
					int cid;
					if (int.TryParse(id.Trim(), out cid))
					{
						ids.Add(cid.ToString());
					}
				}
				// Adding 0 keeps the IN list from being empty when no valid id was given.
				if (ids.Count == 0)
				{
					ids.Add("0");
				}
				where = where + " and id in (" + string.Join(",", ids) + " ) ";
			}
		}
		
		List<Model.TblClientstreet> list = bll.GetModelList(where);
		if (list != null && list.Count > 0)
		{
			foreach (Model.TblClientstreet mo in list)
			{
				if (!string.IsNullOrEmpty(mo.familymobiles))
				{
					tel = tel + "," + mo.familymobiles;
				}
				if (!string.IsNullOrEmpty(mo.familymobiles1))
				{
					tel = tel + "," + mo.familymobiles1;
				}
				if (!string.IsNullOrEmpty(mo.familymobiles2))
				{
					tel = tel + "," + mo.familymobiles2;
				}
			}
		}
		return tel;
	}
}
