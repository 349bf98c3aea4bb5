/*
 * Shows the logged-in user's contacts as paged HTML table rows, with optional filters for group,
 * name and mobile, and handles deleting one contact or several. On the first request, Page_Load
 * reads the user from the session and handles a delete action. Each delete writes a log entry,
 * then ends the response with an alert and a redirect. Otherwise Page_Load builds the rows with
 * getList and keeps the HTML in ViewState. getList also fills the public filter fields and pageStr
 * for the markup. Every query is limited to u.userid, so u must be set before any other member
 * runs.
 */
using System;
using System.Data;
using System.Text;
using Common;
using System.Collections.Generic;
using BLL;
using Model;
public partial class _customer : Common.Base
{
    /// <summary>
    /// Rows per page, passed both to GetPageList and to MyPage.PageShow so the query and the paging
    /// links agree.
    /// </summary>
    private int pageSize = 20;
    private int pageIndex = 1;
    private System.Collections.IDictionary map = new Dictionary<string, string>();
    private string _pageStr = "";
    /// <summary>
    /// Filled by getList from the request so the markup can show the current filters again; each
    /// stays empty when its parameter is absent.
    /// </summary>
    public string groupid = "";
    public string clientname = "";
    public string mobile = "";
    /// <summary>
    /// Set in Page_Load from Session["userinfo"]; each query and log entry below reads u.userid
    /// from it.
    /// </summary>
    public Model.user u;
    private int recordCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object user = Session["userinfo"];
            // Without a session user the request goes to sessionin.aspx.
            if (user == null)
            {
                Server.Transfer("sessionin.aspx"); Response.End();
            }
            u = (Model.user)user;
            DataSecurity.ProcessRequest();
            string action = Request["action"];
            // A missing action becomes empty so the Equals calls below do not fail on null.
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("del"))
            {
                // int.Parse throws if clientid is missing or not numeric.
                deleteClient(int.Parse(Request["clientid"]));
            }
            if (action.Equals("dels"))
            {
                string clientids = Request["myarray"];
                deleteClients(clientids);
            }
            string clientid = Request["clientid"];
            if (string.IsNullOrEmpty(clientid))
            {
                clientid = "";
            }
            // The row HTML is kept in ViewState for the markup to read.
            ViewState["clientList"] = getList(clientid);
        }
    }

    /// <summary>
    /// The response ends here, so nothing after a WriteJs call runs; the delete methods rely on
    /// this to skip the listing. jsContent goes through AppendFormat, so literal braces in it must
    /// be doubled.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder strTemp = new StringBuilder();
        strTemp.Append("<script language='javascript' type='text/javascript'>");
        strTemp.AppendFormat(jsContent);
        strTemp.Append("</script>");
        Response.Write(strTemp.ToString());
        Response.End();
    }

    #region 页面数据绑定·········
    public int PageIndex { get => pageIndex; set => pageIndex = value; }
    public int RecordCount { get => recordCount; set => recordCount = value; }
    public System.Collections.IDictionary ParmMap { get => map; set => map = value; }
    public string pageStr { get => _pageStr; set => _pageStr = value; }

    /// <summary>
    /// 删除多个
    /// </summary>
    /// <param name="clientids"></param>
    public void deleteClients(string clientids)
    {
        // Only tokens that parse as integers are kept, e.g. "3, 7,x" becomes "3,7".
        List<string> ids = new List<string>();
        foreach (string id in (clientids ?? "").Split(','))
        {
            int n;
            if (int.TryParse(id.Trim(), out n)) ids.Add(n.ToString());
        }
        // With no valid id the query is skipped, since "in ()" would not be valid SQL.
        if (ids.Count > 0)
        {
            // The userid condition limits deletion to the current user's own contacts.
            DbHelperSQL.ExecuteSql("delete from tbl_client where clientid in (" + string.Join(",", ids) + ") and userid=" + u.userid);
        }
        Log l = new Model.Log();
        l.ip = Utils.GetIp();
        l.content = "删除联系人成功";
        l.userid = u.userid;
        new LogBLL().Add(l);
        // The redirect keeps the group filter, escaped for use in a URL.
        WriteJs("alert('删除联系人成功！');location.href='customer.aspx?groupid=" + Uri.EscapeDataString(Request["groupid"] ?? "") + "';");
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="clientid"></param>
    public void deleteClient(int clientid)
    {
        BLL.ClientBLL clientBll = new BLL.ClientBLL();
        int ownedCount = 0;
        // Fetches at most one row matching both clientid and userid. The delete runs only if that
        // row exists, so another user's id deletes nothing.
        List<Client> owned = clientBll.GetPageList(1, 1, " clientid=" + clientid + " and userid=" + u.userid + " ", "*", out ownedCount, "order by clientid desc");
        if (owned != null && owned.Count > 0)
        {
            clientBll.Delete(clientid);
        }
        // The log entry and alert are written whether or not a row was found.
        Log l = new Model.Log();
        l.ip = Utils.GetIp();
        l.content = "删除联系人成功";
        l.userid = u.userid;
        new LogBLL().Add(l);
        WriteJs("alert('删除联系人成功！');location.href='customer.aspx?groupid=" + Uri.EscapeDataString(Request["groupid"] ?? "") + "';");
    }

    /// <summary>
    /// 获取组下拉
    /// </summary>
    /// <param name="groupid"></param>
    /// <returns></returns>
    private string getGroup(string groupid)
    {
        // Builds option tags for the user's groups, starting with a blank prompt. The option whose
        // groupid equals the argument as a string is marked selected. A null DataSet or one with
        // no tables gives a single "no groups" option.
        BLL.GroupBLL bll = new BLL.GroupBLL();
        string str = "<option value=''>请选择</option>";
        DataSet ddl = bll.GetList(" userid=" + u.userid);
        if (ddl == null || ddl.Tables.Count == 0)
        {
            return "<option value=''>暂无组</option>";
        }
        else
        {
            foreach (DataRow dr in ddl.Tables[0].Rows)
            {
                if (groupid == dr["groupid"].ToString())
                {
                    str = str + "<option value=\"" + dr["groupid"].ToString() + "\" selected='selected'>" + dr["groupname"].ToString() + "</option>";
                }
                else
                {
                    str = str + "<option value=\"" + dr["groupid"].ToString() + "\">" + dr["groupname"].ToString() + "</option>";
                }
            }
            return str;
        }
    }

    public string getList(string clientid)
    {
        string str = "";
        // "1=1" lets each filter below start with "and".
        string where = " 1=1 ";
        if (!string.IsNullOrEmpty(Request["groupid"]))
        {
            // The group value goes into SQL through StrToInt, defaulting to 0 for text that is not
            // a number.
            groupid = Request["groupid"];
            where += " and ( groupid=" + DataConverter.StrToInt(Request["groupid"], 0) + " )";
        }
        // Single quotes are doubled so the text stays inside the SQL string literal.
        if (!string.IsNullOrEmpty(Request["clientname"]))
        {
            clientname = Request["clientname"];
            where += " and ( clientname like '%" + Request["clientname"].Replace("'", "''") + "%' )";
        }
        if (!string.IsNullOrEmpty(Request["mobile"]))
        {
            mobile = Request["mobile"];
            where += " and ( mobile like '%" + Request["mobile"].Replace("'", "''") + "%' )";
        }
        where += " and ( userid=" + u.userid + " )";
        int recordCount = 0;
        string fileds = "*";
        string order = "order by clientid desc";
        BLL.ClientBLL bll = new BLL.ClientBLL();
        // The page number defaults to 1 when absent or not numeric.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Client> list = bll.GetPageList(this.pageSize, PageIndex, where, fileds, out recordCount, order);
        if (list != null && list.Count > 0)
        {
            foreach (Client c in list)
            {
                string birthday = "";
                // Placeholder dates are shown as an empty birthday.
                if (c.birthday != null && !c.birthday.ToString().Equals("1901-01-01") && !c.birthday.ToString().Equals("0001-1-1"))
                {
                    string birthdayText = c.birthday.ToString().Replace(".", "-");
                    string[] dateAndTime = birthdayText.Split(" ".ToCharArray());
                    string[] dateParts = dateAndTime[0].Split("-".ToCharArray());
                    // Keeps month-day, e.g. "1990.05.12 00:00:00" becomes "1990-05-12", split into
                    // ["1990","05","12"], giving "05-12".
                    if (dateParts.Length >= 2)
                    {
                        birthday = dateParts[1] + "-" + dateParts[2];
                    }
                }
                // The checkbox value is "clientid|mobile", e.g. "42|5551234".
                str = str + "<TR><td style='padding-left:5px;'><input type='checkbox' name='mobile' value='" + c.clientid + "|" + System.Web.HttpUtility.HtmlEncode(c.mobile) + "' /></td><td>" + System.Web.HttpUtility.HtmlEncode(c.clientname) + "</td><td>" + System.Web.HttpUtility.HtmlEncode(c.groupname) + "</td><td>" + System.Web.HttpUtility.HtmlEncode(c.mobile) + "</td><td>" + birthday + "</td><td>" + System.Web.HttpUtility.HtmlEncode(c.company) + "</td><td>";
                //编辑
                str = str + " <a href='customeredit.aspx?clientid=" + c.clientid + "'>编辑</a> | <a href='#' onclick='parent.location.href =\"send.aspx?tel=" + System.Web.HttpUtility.HtmlEncode(Uri.EscapeDataString(c.mobile ?? "")) + "\"'>发短信</a>";
                str += "</td></TR>";
            }
        }
        else
        {
            // A single row spanning nine columns when the filters match no contacts.
            str += "<TR><td colspan='9' style='padding-left:5px;'>暂无联系人</td></TR>";
        }
        // Closes table tags that this method does not open.
        str += "</TBODY></TABLE>";
        this.RecordCount = recordCount;
        int pageIndex = DataConverter.StrToInt(StringHelper.NullToSting(Request["page"]), 1);
        int pagesize = this.pageSize;
        int recordcount = this.RecordCount;
        int currentpage = this.PageIndex;
        // The filters go into the paging query string so the page links keep them.
        this.pageStr = MyPage.PageShow(pagesize, recordcount, pageIndex, currentpage, "groupid=" + Uri.EscapeDataString(groupid ?? "") + "&mobile=" + Uri.EscapeDataString(mobile ?? "") + "&clientname=" + Uri.EscapeDataString(clientname ?? ""), "", "", "个联系人信息");
        return str;
    }
    #endregion
}
