/*
 * Builds a paged, filtered HTML table of SMS send-status log records for the logged-in user. On
 * the first, non-postback request Page_Load checks the session and right 26, sets u from the
 * session, then puts the header cells and the row markup from getList into ViewState. getList
 * reads filter values from the request and builds a SQL where clause scoped by user type, date
 * range and week number. It fetches one page from tbl_sms_log through StatusBLL, renders each
 * record as two table rows, and fills RecordCount and pageStr for the pager. getInterface and
 * getUser build select options from the same request values, and like getList they read u, which
 * Page_Load sets only on non-postback requests.
 */
using System;


using System.Collections.Generic;


using System.Data;

using System.Linq;

using System.Web;

using System.Web.Security;

using System.Web.UI;

using System.Web.UI.HtmlControls;

using System.Web.UI.WebControls;

using System.Web.UI.WebControls.WebParts;


using System.Text;

using Model;




public class _statustask : Common.Base
{
    /// <summary>
    /// Rows per page, passed to both GetPageList and PageShow so the query and the pager agree.
    /// </summary>
    private int pageSize = 30;

    /// <summary>
    /// Starts at 1; getList overwrites it from the "page" request value, with 1 as the fallback.
    /// </summary>
    private int pageIndex = 1;

    private string _table = "";

    public string table
    {
        get { return _table; }
        set { _table = value; }
    }
	
	private string _month = "";
    public string month
    {
        get { return _month; }
        set { _month = value; }
    }
	
	private string _account = "";
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
	
	private string _company = "";
    public string company
    {
        get { return _company; }
        set { _company = value; }
    }
    private string _mobile = "";
    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }	
	private string _endtime = "";
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
	private string _starttime = "";
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
	private string _status = "";
    public string status
    {
        get { return _status; }
        set { _status = value; }
    }
	private string _taskid = "";
    public string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
    }
	private string _userid = "";
    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
    }
	
	private string _interfaceid = "";
    public string interfaceid
    {
        get { return _interfaceid; }
        set { _interfaceid = value; }
    }

    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }

    private string _pageStr = "";

    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    private int recordCount = 0;

    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    /// <summary>
    /// Session user, assigned in Page_Load before getList runs; it stays null on postbacks, and
    /// getList, getInterface and getUser all dereference it.
    /// </summary>
    public Model.user u;

    private string _year = "";

    public string year
    {
        get { return _year; }
        set { _year = value; }
    }
	
	private string _contentse = "";

    public string contentse
    {
        get { return _contentse; }
        set { _contentse = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //验证是否登陆
            object obj = Session["userinfo"];
            if (obj == null)//检查session是否存在
            {
                // No user in the session means there is nothing to scope the query by, so the
                // request goes to session.aspx.
                Server.Transfer("session.aspx");
                Response.End();
            }
            // A user without right 26 gets a script alert and a redirect to Default.aspx, and
            // Response.End stops the page before any data is queried.
            if (!checkright(26))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            // u must be assigned before getList on the next lines, because getList builds its
            // ownership filter from u.usertype and u.userid.
            u = (Model.user)Session["userinfo"];
                this.ViewState["getstattitle"] = getstattitle();
                // Both strings go into ViewState so the page markup can read them back when it
                // renders.
                this.ViewState["taskList"] = getList();
        }
    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a single-quoted SQL literal, for
    /// example O'Neil becomes O''Neil; null passes through unchanged.
    /// </summary>
    private static string SqlSafe(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    public string getstattitle()
    {
        return ("<th style=\"padding-left:5px;\">批次</th><th>客户账号</th><th>联系人</th><th>手机号码</th><th>归属地</th><th>小号</th><th>接口</th><th>是否成功</th><th>发送时间</th><th>回执时间</th><th>提交返回值</th><th>发送返回值</th><th>计费条数</th><th>下发号码</th><th>子号</th>");
    }
    /// <summary>
    /// sb holds the where clause passed to GetPageList, and sb11 receives every clause in the same
    /// order. Each clause starts with " and ", so the " 1=1 " seed keeps the first one valid.
    /// </summary>
    public string getList()
    {
        string str = "";
        int Total = 0;
        BLL.UserBLL ubll = new BLL.UserBLL();
        StringBuilder sb = new StringBuilder();
        StringBuilder sb11 = new StringBuilder();
        sb.Append(" 1=1 ");
        sb11.Append(" 1=1 ");
        // Business users see the users whose businessuserid is their own id, plus their own
        // records.
        if (u.usertype == Common.UserType.business )
        {
            sb.Append(" and userid in (select userid from tbl_user where businessuserid=").Append(u.userid).Append(" or userid=" + u.userid + ")");
            sb11.Append(" and userid in (select userid from tbl_user where businessuserid=").Append(u.userid).Append(" or userid=" + u.userid + ")");
        }
        // Finance users get no ownership clause here. Service and manager users are limited the
        // same way through serviceuserid or manageruserid.
        if (u.usertype != Common.UserType.finance )
        {

            if (u.usertype == Common.UserType.service )
            {

                sb.Append(" and userid in (select userid from tbl_user where serviceuserid=").Append(u.userid).Append(" or userid=" + u.userid + ")");
                sb11.Append(" and userid in (select userid from tbl_user where serviceuserid=").Append(u.userid).Append(" or userid=" + u.userid + ")");
            }

            else if (u.usertype == Common.UserType.manager)
            {
                sb.Append(" and userid in (select userid from tbl_user where manageruserid=").Append(u.userid).Append(" or userid=" + u.userid + ")");
                sb11.Append(" and userid in (select userid from tbl_user where manageruserid=").Append(u.userid).Append(" or userid=" + u.userid + ")");
            }
        }
        status = Request["status"];
        // Any non-empty status other than "0" is matched exactly. "0" covers stored statuses 0 and
        // 1, which the row loop below both labels as unknown.
        if (!string.IsNullOrEmpty(status) && status != "0")
        {
            sb.Append(" and status='").Append(SqlSafe(status)).Append("'");
            sb11.Append(" and status='").Append(SqlSafe(status)).Append("'");
        }
        else if (!string.IsNullOrEmpty(status) && status == "0")//0未知
        {
            sb.Append(" and status in(0,1)");
            sb11.Append(" and status in(0,1)");
        }
        interfaceid = Request["interfaceid"];
        if (!string.IsNullOrEmpty(interfaceid))
        {
            sb.Append(" and interfaceid='").Append(SqlSafe(interfaceid)).Append("'");
            sb11.Append(" and interfaceid='").Append(SqlSafe(interfaceid)).Append("'");
        }
        mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            sb.Append(" and mobile='").Append(SqlSafe(mobile)).Append("'");
            sb11.Append(" and mobile='").Append(SqlSafe(mobile)).Append("'");
        }
        userid = Request["userid"];
        if (!string.IsNullOrEmpty(userid))
        {
            sb.Append(" and userid='").Append(SqlSafe(userid)).Append("'");
            sb11.Append(" and userid='").Append(SqlSafe(userid)).Append("'");
        }
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            // The account is resolved to the first matching user's id. With no match the filter
            // becomes userid='0', so the condition still narrows the query instead of being
            // dropped.
            List<Model.user> umodel = ubll.GetModelList(" account='" + SqlSafe(account.Trim()) + "' ");
            if (umodel != null && umodel.Count > 0)
            {
                sb.Append(" and userid='").Append(umodel[0].userid).Append("'");
                sb11.Append(" and userid='").Append(umodel[0].userid).Append("'");
            }
            else
            {
                sb.Append(" and userid='0'");
                sb11.Append(" and userid='0'");
            }
        }
        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            // Company works like account. Both can be ANDed with the userid filter above, so
            // conflicting values return no rows.
            List<Model.user> umodel = ubll.GetModelList(" company='" + SqlSafe(company) + "' ");
            if (umodel != null && umodel.Count > 0)
            {
                sb.Append(" and userid='").Append(umodel[0].userid).Append("'");
                sb11.Append(" and userid='").Append(umodel[0].userid).Append("'");
            }
            else
            {
                sb.Append(" and userid='0'");
                sb11.Append(" and userid='0'");
            }
        }
        taskid = Request["taskid"];
        if (!string.IsNullOrEmpty(taskid))
        {
            sb.Append(" and taskid='").Append(SqlSafe(taskid)).Append("'");
            sb11.Append(" and taskid='").Append(SqlSafe(taskid)).Append("'");
        }
		
		contentse = Request["contentse"];
        if (!string.IsNullOrEmpty(contentse))
        {
            // Content is matched as a substring through LIKE. SqlSafe only doubles quotes, so % or
            // _ typed by the user still act as wildcards.
            sb.Append(" and content like '%").Append(SqlSafe(contentse)).Append("%'");
            sb11.Append(" and content like '%").Append(SqlSafe(contentse)).Append("%'");
        }
		
        year = Request["year"];
        if (string.IsNullOrEmpty(year))
        {
            // When no year is given, the current year is used. When no month is given, the current
            // month is zero-padded below, for example March becomes "03". A month taken from the
            // request is used exactly as sent.
            year = DateTime.Now.Year.ToString();
        }
        month = Request["month"];
        if (string.IsNullOrEmpty(month))
        {
            if (DateTime.Now.Month < 10)
            {
                month = "0" + DateTime.Now.Month;
            }
            else
            {
                month = DateTime.Now.Month.ToString();
            }
        }

        string startime = "";
        string endtimes = "";
        starttime = Request["starttime"];
        if (string.IsNullOrEmpty(starttime))
        {
            // The default start is today's day number capped at the selected month's length, at
            // midnight. Viewing February 2023 on the 31st gives min(31,28)=28, so startime is
            // "2023-02-28 00:00:00". This day is not zero-padded, while the default end day is.
            starttime = Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(int.Parse(year), int.Parse(month))) + " 00:00:00";
        }
        // A starttime taken from the request is appended after year-month, so it is expected to
        // hold the day and the time.
        startime = year + "-" + month + "-" + starttime;
        endtime = Request["endtime"];
        if (string.IsNullOrEmpty(endtime))
        {
            // The default end is the same capped day, padded to two digits, with the current clock
            // time. The default range is therefore today, or the capped day, from midnight up to
            // now.
            endtime = Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(int.Parse(year), int.Parse(month))).ToString("00") + DateTime.Now.ToString(" HH:mm:ss");
        }
        endtimes = year + "-" + month + "-" + endtime;
        sb.Append(" and addtime>='").Append(startime).Append("'");
        sb11.Append(" and addtime>='").Append(startime).Append("'");
        // DateTime.Parse throws FormatException if the combined start string is not a valid date.
        // int.Parse above throws the same way on a non-numeric year or month.
        DateTime tt = DateTime.Parse(startime);
        // Week numbers are the day of year divided by 7. For example, 28 February is day 59, which
        // gives 8. The start and end numbers go to weekIndexStr, which appends one more clause to
        // the filter.
        int IDRangeMin = tt.DayOfYear / 7;
        sb.Append(" and addtime<='").Append(endtimes).Append("'");
        sb11.Append(" and addtime<='").Append(endtimes).Append("'");
        DateTime tt1 = DateTime.Parse(endtimes);
        int IDRangeMax = tt1.DayOfYear / 7;
        sb.Append(Common.MyPage.weekIndexStr(IDRangeMin, IDRangeMax));
        sb11.Append(Common.MyPage.weekIndexStr(IDRangeMin, IDRangeMax));

        int nowYYYMM = int.Parse(DateTime.Now.ToString("yyyyMM"));
        // The query runs only when the selected year+month is not later than the current one.
        // Requesting 202405 while it is 202403 leaves the list empty and shows the no-status row.
        int serYYYYMM = int.Parse(year + month);

        table = "tbl_sms_log";
        string file = " * ";
        string strorder = "order by id desc";
        BLL.StatusBLL smsbll = new BLL.StatusBLL();
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        List<Model._status> smslist = new List<_status>();
		if (nowYYYMM >= serYYYYMM)
           	smslist = smsbll.GetPageList(pageSize, PageIndex, sb.ToString(), file, ref Total, strorder, table);
        List<Model.Interface> jklist = new BLL.InterfaceBLL().GetModelList("");
        if (smslist != null && smslist.Count > 0)
        {
            // All users are loaded once and then searched linearly for each row; the first user
            // with a matching id supplies the account and real name.
            List<user> ulist = ubll.GetUserForAccountUsernameList(" 1=1 ");
            foreach (Model._status m in smslist)
            {
                string status = "";
                // Stored codes 2, 10 and 20 get their own labels; 0, 1 and every other value show
                // as unknown.
                if (m.status == 0)
                {
                    status = "未知";
                }
                else if (m.status == 1)
                {
                    status = "未知";
                }
                else if (m.status == 2)
                {
                    status = "提交失败";
                }
                else if (m.status == 10)
                {
                    status = "发送成功";
                }
                else if (m.status == 20)
                {
                    status = "发送失败";
                }
                else
                {
                    status = "未知";
                }
                string realname = "";
                string account = "";
                foreach (Model.user u in ulist)
                {
                    if (u.userid == m.userid)
                    {
                        account = u.account;
                        realname = u.realname;
                        break;
                    }
                }
                string interfacename = "";
                // No break here, so if several interfaces share an id the last one wins.
                foreach (Model.Interface j in jklist)
                {
                    if (j.interfaceID == m.interfaceid)
                    {
                        interfacename = j.interfaceName;
                    }
                }
                string receivetime = m.receivetime.ToString();
                // A receive time whose text contains 0001, as DateTime.MinValue prints, is shown
                // blank as not yet received.
                if (receivetime.IndexOf("0001") != -1)
                {
                    receivetime = "";
                }
                string AccessCode = "";
                // The 小号 column shows the part of mid before the first hyphen, for example
                // "1065-abc" gives "1065". A mid without a hyphen leaves it empty.
                if (m.mid.IndexOf("-") != -1)
                    AccessCode = m.mid.Substring(0, m.mid.IndexOf("-"));
                str += "<TR><td style='padding-left:5px;'>" + m.taskid + "</td>";
                str += "<td>" + account + "</td>";
                str += "<td>" + realname + "</td>";
                str += "<td>" + m.mobile + "</td>";
                str += "<td>" + m.mobilearea + "</td>";
                str += "<td>" + AccessCode + "</td>";
                str += "<td>" + interfacename + "</td>";
                // The status label is rendered inside a borderless text input styled to look like
                // plain text.
                str += "<td><input name='recordCount11' type='text' value='" + status + "' style='background:#FFFFFF;border:none;color: #1D6E83;height: 21px;line-height:21px;text-align:center;width:80px;'/></td>";
                str += "<td>" + m.addtime + "</td>";
                str += "<td>" + receivetime + "</td>";
                str += "<td>" + m.SubmitErrorCode + "</td>";
                str += "<td>" + m.ReportErrorCode + "</td>";
                str += "<td>" + m.ActualCount + "</td>";
                str += "<td>" + m.AccessCode + "</td>";
                str += "<td>" + m.ExtNo + "</td></TR>";
                // Each record is followed by a full-width row holding the HTML-encoded message
                // content.
                str += "<tr><td colspan='20' align='right' style='text-align:right;'>" + HttpUtility.HtmlEncode(m.content) + "</td></tr>";
            }
        }
        else if (Total == -1)
        {
            Total = 0;
            // A Total of -1 is reset to 0 so the pager shows no pages, and the row asks the user
            // to add filters or narrow the time range.
            str += "<TR><td colspan='15' style='padding-left:5px; color:red;'>查询超时，请增加查询条件或缩短查询时间范围！</td></TR>";
        }
        else
        {
            str += "<TR><td colspan='15' style='padding-left:5px;'>暂无状态</td></TR>";
        }

        // The pager needs this count to work out how many pages there are.
        RecordCount = Total;


        //列表分页
        int PageCurrent = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        // Filter values are carried in the paging links so every page runs the same query. The
        // loop locals status, account and u only shadow the members inside the loop, so here
        // status and account hold the request values.
        pageStr = Common.MyPage.PageShow(this.pageSize, this.RecordCount, PageCurrent, this.PageIndex, "account=" + account + "&year=" + year + "&month=" + month + "&interfaceid=" + interfaceid + "&userid=" + userid + "&status=" + status + "&taskid=" + taskid + "&company=" + company + "&mobile=" + mobile + "&endtime=" + endtime + "&starttime=" + starttime + "&contentse=" + contentse, "", "", "条短信状态");
        return str;

    }
    /// <summary>
    /// Returns a select of non-MMS interfaces, with the requested interfaceid preselected. Users
    /// other than the system admin are limited to interfaces granted in tbl_right when the config's
    /// setuseagents is 1. It returns an empty string when no dataset comes back.
    /// </summary>
    public string getInterface()
    {
        BLL.InterfaceBLL intfbll = new BLL.InterfaceBLL();
        string strwhere = " ismms=0 ";
        Model.config c = getConfigInfo();
        if (u.userid != Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS && c!=null && c.setuseagents==1)
        {
            strwhere += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }
        DataSet ds = intfbll.GetList(strwhere);

        string str = "<select name='interfaceid' id='interfaceid'><option value=''>请选择</option>";
        if (ds == null || ds.Tables.Count == 0)
        {
            return "";
        }
        interfaceid = Request["interfaceid"];
        // Normalising null to an empty string lets the Equals call below run on every row.
        if (string.IsNullOrEmpty(interfaceid))
        {
            interfaceid = "";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (interfaceid.Equals(dr["interfaceid"].ToString()))
            {
                str += "<option value=\"" + dr["interfaceid"] + "\" selected='selected'>" + dr["interfaceName"] + "</option>";
            }
            else
            {
                str += "<option value=\"" + dr["interfaceid"] + "\">" + dr["interfaceName"] + "</option>";
            }
        }
        return str + "</select>";
    }

    /// <summary>
    /// Builds only the option tags, not the select wrapper, with "全部" first and the requested
    /// userid preselected. A usertype of 1 limits the list to the user and their child users. Any
    /// other type passes an empty where clause, and real names are HTML-encoded.
    /// </summary>
    private string getUser()
    {
        string userid = Request["userid"];
        if (string.IsNullOrEmpty(userid))
        {
            userid = "";
        }
        string strwhere = "";
        if (u.usertype == 1)
        {
            strwhere = " (userid=" + u.userid + " or parentuserid=" + u.userid + ")";
        }
        BLL.UserBLL bll = new BLL.UserBLL();
        string str = "<option value=''>全部</option>";
        DataSet ds = bll.GetList(strwhere);
        if (ds == null || ds.Tables.Count == 0)
        {
            // This placeholder replaces the whole list, including the "全部" option.
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (userid.Equals(dr["userid"].ToString()))
            {
                str += "<option value=\"" + dr["userid"] + "\" selected='selected'>" + HttpUtility.HtmlEncode(dr["realname"].ToString()) + "</option>";
            }
            else
            {
                str += "<option value=\"" + dr["userid"] + "\">" + HttpUtility.HtmlEncode(dr["realname"].ToString()) + "</option>";
            }
        }
        return str;
    }
}
