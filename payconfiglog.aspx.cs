/*
 * Serves a filtered, paged list of pay log records for the logged-in user and keeps the filter
 * values in properties that the page markup writes back into the form. On the first request
 * Page_Load checks the session and right 23, stores the session user in u, and saves the row HTML
 * from getList in view state. getList reads the request filters, builds a SQL where clause,
 * fetches one page of 30 rows, and also fills pageStr and param. Request text placed in SQL
 * literals passes through SqlText, and id lists pass through ToIdList. sendTask unlocks sub-tasks
 * and flags their parent tasks by id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;

/// <summary>
/// IRequiresSessionState gives the page read-write access to Session, which holds the logged-in
/// user under "userinfo".
/// </summary>
public class _payconfiglog : Common.Base, IRequiresSessionState
{
    /// <summary>
    /// getList and getUser read usertype and userid from this field, so it must be assigned before
    /// either is called.
    /// </summary>
    public Model.user u;
    private int recordCount;
    private string _param;
    /// <summary>
    /// Rows per page, passed both to GetPageList and to PageShow.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    private string _company = "";
    private string _msgcontent = "";
    private string _starttime = "";
    private string _endtime = "";
    private string _account = "";
    private string _pageStr = "";
    private string _Taskid = "";
    private string _isaudit = "";
    private string _issend = "";

    public _payconfiglog()
    {
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks rebuild nothing; the rendered rows come from the view state saved here on the
        // first request.
        if (!IsPostBack)
        {
            object userInfo = Session["userinfo"];
            if (userInfo == null)
            {
                // Server.Transfer hands the request to session.aspx and ends this one, so the
                // rights check below is never reached without a session user.
                Server.Transfer("session.aspx");
                Response.End();
            }
            if (!checkright(23))
            {
                // Without right 23 the response is only a script that alerts and then redirects to
                // Default.aspx. Response.End stops the request before the list is built.
                StringBuilder script = new StringBuilder();
                script.Append("<script language='javascript' defer>");
                script.AppendFormat("alert('{0}');", "无访问权限");
                script.AppendFormat("location.href='{0}'", "Default.aspx");
                script.Append("</script>");
                Response.Write(script.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            // u is assigned before getList because getList builds its user restrictions from it.
            u = (Model.user)Session["userinfo"];
            ViewState["taskList"] = getList();
        }
    }

    public void sendTask(string taskarray)
    {
        // Both statements use the same filtered list. Sub-tasks whose parent is in the list get
        // status 0 and are unlocked, and the tasks themselves get issend=6.
        string taskIds = ToIdList(taskarray);
        new BLL.InterfaceBLL().Update("update tbl_sms_sub_task set status=0,islocked=0 where parenttaskid in(" + taskIds + ")");
        new BLL.InterfaceBLL().Update("update tbl_sms_task set issend=6 where taskid in(" + taskIds + ")");
    }

    /// <summary>
    /// Splits on commas, trims each part, keeps only parts that parse as long, and rejoins them
    /// with commas. For example, " 12, a ,7" gives "12,7", and "007" comes back as "7". A null
    /// input, or one with no valid part, gives an empty string.
    /// </summary>
    private static string ToIdList(string values)
    {
        List<string> ids = new List<string>();
        foreach (string value in (values ?? "").Split(','))
        {
            long id;
            if (long.TryParse(value.Trim(), out id))
            {
                ids.Add(id.ToString());
            }
        }
        return string.Join(",", ids);
    }

    /// <summary>
    /// Doubles every single quote so the text stays inside a quoted SQL literal; O'Neil becomes
    /// O''Neil. Callers check for null or empty first, because Replace on null throws.
    /// </summary>
    private static string SqlText(string value)
    {
        return value.Replace("'", "''");
    }

    public string param
    {
        get { return _param; }
        set { _param = value; }
    }

    public string company
    {
        get { return _company; }
        set { _company = value; }
    }

    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }

    public string msgcontent
    {
        get { return _msgcontent; }
        set { _msgcontent = value; }
    }

    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }

    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }

    public string account
    {
        get { return _account; }
        set { _account = value; }
    }

    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    public string TaskID
    {
        get { return _Taskid; }
        set { _Taskid = value; }
    }

    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    public string isaudit
    {
        get { return _isaudit; }
        set { _isaudit = value; }
    }

    public string issend
    {
        get { return _issend; }
        set { _issend = value; }
    }

    /// <summary>
    /// Builds option markup for a user drop-down, restricted by role like getList, except that
    /// finance users are also limited, by financialuserid. The option whose userid equals
    /// Request["userid"] is marked selected. A single placeholder option is returned only when no
    /// data set or table comes back; an empty table yields just the leading empty-valued option.
    /// </summary>
    private string getUser()
    {
        string selectedUserId = Request["userid"];
        if (string.IsNullOrEmpty(selectedUserId))
        {
            selectedUserId = "";
        }
        string where = " 1=1 ";
        if (u.usertype == Common.UserType.business)
        {
            where = where + " and userid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.finance)
        {
            where = where + " and userid in (select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.service)
        {
            where = where + " and userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.manager)
        {
            where = where + " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        BLL.UserBLL userBll = new BLL.UserBLL();
        string options = "<option value=''>全部</option>";
        DataSet users = userBll.GetList(where);
        if (users == null || users.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow row in users.Tables[0].Rows)
        {
            if (selectedUserId.Equals(row["userid"].ToString()))
            {
                options = options + "<option value=\"" + HttpUtility.HtmlAttributeEncode(row["userid"].ToString()) + "\" selected='selected'>" + HttpUtility.HtmlEncode(row["account"].ToString()) + "：" + HttpUtility.HtmlEncode(row["company"].ToString()) + "</option>";
            }
            else
            {
                options = options + "<option value=\"" + HttpUtility.HtmlAttributeEncode(row["userid"].ToString()) + "\">" + HttpUtility.HtmlEncode(row["account"].ToString()) + "：" + HttpUtility.HtmlEncode(row["company"].ToString()) + "</option>";
            }
        }
        return options;
    }

    /// <summary>
    /// Reads the filters from the request into the page properties, turns them into a where clause,
    /// loads one page of logs, and returns the table rows. It also sets RecordCount, param and
    /// pageStr.
    /// </summary>
    public string getList()
    {
        string html = "";
        string where = " 1=1 ";
        int totalCount = 0;
        // Business, service and manager users see only records of users linked to them. Finance
        // users and every other type get no user restriction here.
        if (u.usertype == Common.UserType.business)
        {
            where = where + " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype != Common.UserType.finance)
        {
            if (u.usertype == Common.UserType.service)
            {
                where = where + " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
            }
            else if (u.usertype == Common.UserType.manager)
            {
                where = where + " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
            }
        }
        // Text filters go through SqlText and sit inside LIKE '%...%', so they match anywhere in
        // the account.
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            where = where + " and userid in (select userid from tbl_user where account like '%" + SqlText(account) + "%')";
        }
        // userid and issend are converted by StrToInt with 0 as the fallback, so a number is what
        // reaches the SQL.
        string userId = Request["userid"];
        if (!string.IsNullOrEmpty(userId))
        {
            where = where + " and userid=" + Common.DataConverter.StrToInt((object)userId, 0);
        }
        // The issend filter is applied to the paystatus column, whose values 1 to 4 are labelled
        // in the row loop below.
        issend = Request["issend"];
        if (!string.IsNullOrEmpty(issend))
        {
            where = where + " and paystatus=" + Common.DataConverter.StrToInt((object)issend, 0);
        }
        starttime = Request["starttime"];
        if (!string.IsNullOrEmpty(starttime))
        {
            where = where + " and createtime>='" + SqlText(starttime) + "'";
        }
        else
        {
            // Without a start time, the range begins at today's date followed by 00:00:00. The
            // value is kept in starttime, so the form shows it.
            starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
            where = where + " and createtime>='" + SqlText(starttime) + "'";
        }
        // DateTime.Parse throws FormatException on a start time it cannot read, which stops the
        // request here. The parsed result is not kept.
        DateTime.Parse(starttime);
        endtime = Request["endtime"];
        if (!string.IsNullOrEmpty(endtime))
        {
            where = where + " and createtime<='" + SqlText(endtime) + "'";
        }
        else
        {
            // Without an end time, the range ends at the current second, so the default window
            // runs from midnight today up to now.
            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            where = where + " and createtime<='" + SqlText(endtime) + "'";
        }
        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            where = where + " and userid in (select userid from tbl_user where company like '%" + SqlText(company) + "%')";
        }
        string fields = "*";
        string order = "order by id desc";
        // StrToInt gets 1 as its fallback for a missing page number. GetPageList returns the total
        // through totalCount, which feeds RecordCount for the pager.
        PageIndex = Common.DataConverter.StrToInt((object)Request["page"], 1);
        BLL.TblPayalipayLogBLL logBll = new BLL.TblPayalipayLogBLL();
        List<Model.TblPayalipayLog> logs = logBll.GetPageList(pageSize, PageIndex, where, fields, out totalCount, order);
        RecordCount = totalCount;
        // Reads the same "page" value again, passing it through NullToSting first. This is the
        // page number used in param and PageShow.
        int page = Common.DataConverter.StrToInt((object)Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        param = "endtime=" + endtime + "&starttime=" + starttime + "&account=" + account + "&msgcontent=" + msgcontent + "&taskid=" + TaskID + "&userid=" + userId + "&company=" + company + "&isaudit=" + isaudit + "&issend=" + issend + "&page=" + page;
        // "=" becomes "rw10" and "&" becomes "mykj", so the whole filter fits in one cylaniastr
        // value. For example, "page=2&x=1" becomes "pagerw102mykjxrw101".
        param = "cylaniastr=" + param.Replace("=", "rw10").Replace("&", "mykj");
        if (logs != null && logs.Count > 0)
        {
            List<Model.user> userList = new BLL.UserBLL().GetUserForAccountUsernameList(" 1=1 ");
            getUserDic(userList);
            foreach (Model.TblPayalipayLog log in logs)
            {
                string payStatus = "";
                // A paystatus outside 1 to 4 leaves the status cell empty.
                if (log.paystatus == 1)
                {
                    payStatus = "订单创建";
                }
                else if (log.paystatus == 2)
                {
                    payStatus = "订单支付成功";
                }
                else if (log.paystatus == 3)
                {
                    payStatus = "订单支付失败";
                }
                else if (log.paystatus == 4)
                {
                    payStatus = "其他";
                }
                // Package types 1 and 2 get their own labels; any other value, including 0, keeps
                // the default label.
                string packageType = "短信";
                if (log.packagetype == 1)
                {
                    packageType = "彩信";
                }
                else if (log.packagetype == 2)
                {
                    packageType = "语音";
                }
                // Text fields from the log are HTML-encoded, while id, status label, fee, point,
                // type and time are written as they are. The checkbox value carries the log id.
                html = html + "<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + log.id + "' />" + log.id + "</td><td>" + HttpUtility.HtmlEncode(log.account) + "</td><td>" + HttpUtility.HtmlEncode(log.company) + "</td><td>" + HttpUtility.HtmlEncode(log.realname) + "</td><td>" + payStatus + "</td>";
                html = html + "<td>" + log.totalfee + "</td><td>" + log.point + "</td><td>" + packageType + "</td><td>" + log.createtime + "</td>";
                html += "<td>";
                // The download link appears only with right 219. The cell after it is always
                // empty.
                if (checkright(219))
                {
                    html += "<a href='javascript:void(0);' title='右键另存为'>下载详细</a>";
                }
                html += "</td>";
                html += "<td>";
                html += "</td>";
                html += "</TR>";
            }
        }
        else
        {
            // When the page of logs is null or empty, a single placeholder row spanning 17 columns
            // is returned instead.
            html += "<TR><td colspan='17'>暂无任务</td></TR>";
        }
        // Same filters as param but without page, since PageShow receives the page numbers as
        // separate arguments.
        string query = "endtime=" + endtime + "&starttime=" + starttime + "&account=" + account + "&msgcontent=" + msgcontent + "&taskid=" + TaskID + "&userid=" + userId + "&company=" + company + "&isaudit=" + isaudit + "&issend=" + issend;
        // Appended to pageStr, which starts empty for each page instance, so one getList call
        // yields exactly one pager.
        pageStr = pageStr + Common.MyPage.PageShow(pageSize, RecordCount, page, PageIndex, query, "", "", "个任务信息");
        return html;
    }

    /// <summary>
    /// Maps userid to account. A repeated userid keeps the last account seen, and a null or empty
    /// list gives an empty dictionary.
    /// </summary>
    private Dictionary<int, string> getUserDic(List<Model.user> ulist)
    {
        Dictionary<int, string> accounts = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user user in ulist)
            {
                accounts[user.userid] = user.account;
            }
        }
        return accounts;
    }
}
