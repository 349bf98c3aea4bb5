/*
 * Code-behind for a page that shows one task's message delivery records from tbl_sms_log as HTML
 * table rows, with a pager. Page_Load runs only on the first request: it checks the session user,
 * reads the isshow flag and stores the HTML from getList in ViewState. getList reads the taskid,
 * status and mobile filters from the request and builds one SQL where clause from them and from
 * the user's role. It then loads one page of records and their status totals through StatusBLL. It
 * maps user and interface ids to names from lists it loads up front, and fills pageStr and
 * RecordCount as side results for the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;
using Common;
using System.Collections.Generic;

public partial class _taskstatus : Common.Base
{
    /// <summary>
    /// Logged-in user taken from the session in Page_Load. getList and getUser read its userid and
    /// usertype, so it must be set before either runs.
    /// </summary>
    public Model.user u;
    /// <summary>
    /// Rows per page, passed both to GetPageList and to PageShow so the pager agrees with the data.
    /// </summary>
    private int pageSize = 10;
    private int pageIndex = 1;
    private string _status = "";
    private string _isshow = "";
    private string _table = "";
    public string status
    {
        get
        {
            return _status;
        }
        set
        {
            _status = value;
        }
    }
    /// <summary>
    /// An absent isshow parameter makes Request return null, which reads back as "0", so the extra
    /// error-code columns stay hidden.
    /// </summary>
    public string isshow
    {
        get
        {
            if (_isshow == null)
            {
                return "0";
            }
            else
            {
                return _isshow;
            }
        }
        set
        {
            _isshow = value;
        }
    }
    public string table
    {
        get
        {
            return _table;
        }
        set
        {
            _table = value;
        }
    }
    private string _mobile = "";
    private string _taskid = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _pageStr = "";
    private string _userid = "";
    private string _month = "";
    public string mobile
    {
        get
        {
            return _mobile;
        }
        set
        {
            _mobile = value;
        }
    }
    public string taskid
    {
        get
        {
            return _taskid;
        }
        set
        {
            _taskid = value;
        }
    }
    public string endtime
    {
        get
        {
            return _endtime;
        }
        set
        {
            _endtime = value;
        }
    }
    public string starttime
    {
        get
        {
            return _starttime;
        }
        set
        {
            _starttime = value;
        }
    }
    public string pageStr
    {
        get
        {
            return _pageStr;
        }
        set
        {
            _pageStr = value;
        }
    }
    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
    }
    public string month
    {
        get { return _month; }
        set { _month = value; }
    }
    /// <summary>
    /// All work happens only on the first GET. On postbacks u stays null and the list is not
    /// rebuilt, so the HTML comes from ViewState.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                // With no user in the session, the request is handed to session.aspx and nothing
                // below runs.
                Server.Transfer("session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();

            u = (Model.user)Session["userinfo"];
            isshow = Request["isshow"];
            // getList also sets pageStr, RecordCount and the filter properties as side effects, so
            // the markup can read them after this call.
            ViewState["taskList"] = getList();

        }
    }
    public string getList()
    {
        taskid = Request["taskid"];
        // taskid must be an integer string here. int.Parse throws if it is missing or not numeric,
        // before any query runs.
        parenttask parentLogModel = new TaskBLL().GetParentLogModel(int.Parse(taskid));
        // All users are loaded once so each record's userid can be matched to an account name in
        // memory instead of querying per row.
        List<user> userList = new UserBLL().GetUserForAccountUsernameList(" 1=1 ");
        if (userList == null)
            userList = new List<user>();
        string taskStr = "";
        string where = " 1=1 ";
        string where2 = " 1=1 ";

        status = Request["status"];
        // A nonzero status becomes a quoted equality match with single quotes doubled. Status "0"
        // widens to codes 0 and 1, which are both shown under the same label further down.
        if (!string.IsNullOrEmpty(status) && status != "0")
        {
            where += " and status=" + "'" + status.Replace("'", "''") + "'";
        }
        else if (!string.IsNullOrEmpty(status) && status == "0")
        {
            where += " and status in(0,1)";
        }
        mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            where += " and mobile=" + "'" + mobile.Replace("'", "''") + "'";
        }
        if (!string.IsNullOrEmpty(taskid))
        {
            where += " and taskid=" + "'" + taskid + "'";
            where2 += " and taskid=" + "'" + taskid + "'";
        }
        // Non-admin roles see only logs of users whose business, finance, service or manager id
        // equals their own userid. Any other usertype gets no user filter.
        if (u.usertype == UserType.business)
            where += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        else if (u.usertype == UserType.finance)
            where += " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")";
        else if (u.usertype == UserType.service)
            where += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        else if (u.usertype == UserType.manager)
            where += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        int SumCount = 0;
        if (!string.IsNullOrEmpty(parentLogModel.startTime))
        {
            DateTime addtime = DateTime.Parse(parentLogModel.startTime);
            // Integer division gives a zero-based week number, e.g. a start on day 10 of the year
            // gives 10/7 = 1, so weeks 1 and 2 are passed on.
            int weekIndex = addtime.DayOfYear / 7;
            where += MyPage.weekIndexStr(weekIndex, weekIndex + 1);

            where += " and addtime>=" + "'" + parentLogModel.startTime + "' ";
        }
        string orderfild = " * ";
        string order = "order by id desc";
        StatusBLL statusBll = new StatusBLL();
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        table = "tbl_sms_log";
        // SumCount comes back by ref as the total match count, and the else branch below treats -1
        // as a failed query.
        List<_status> _statusList = statusBll.GetPageList(pageSize, PageIndex, where, orderfild, ref SumCount, order, table);
        List<Interface> interfaceList = new InterfaceBLL().GetModelList("");
        if (interfaceList == null)
            interfaceList = new List<Interface>();
        // Status totals are computed over the whole where clause, not just the current page, for
        // the pager summary.
        statuscount allStatus = statusBll.GetStatusCountModel(table, where);
        int curpage;
        if (_statusList != null && _statusList.Count > 0)
        {
            foreach (_status item in _statusList)
            {
                string statusName = "";
                // Codes 2, 10 and 20 have their own labels. 0, 1 and any other code share one
                // label.
                if (item.status == 0)
                {
                    statusName = "未知";
                }
                else if (item.status == 1)
                {
                    statusName = "未知";
                }
                else if (item.status == 2)
                {
                    statusName = "提交失败";
                }
                else if (item.status == 10)
                {
                    statusName = "发送成功";
                }
                else if (item.status == 20)
                {
                    statusName = "发送失败";
                }
                else
                {
                    statusName = "未知";
                }
                string username = "";
                // Linear scan, first matching userid wins. An unmatched userid leaves the name
                // empty.
                foreach (Model.user uitem in userList)
                {
                    if (uitem.userid == item.userid)
                    {
                        username = uitem.account;
                        break;
                    }
                }

                string interfaceName = "";
                // No break here, so if two interfaces share an id the last one in the list wins.
                foreach (Interface iitem in interfaceList)
                {
                    if (iitem.interfaceID == item.interfaceid)
                    {
                        interfaceName = iitem.interfaceName;
                    }
                }
                string receivetime = item.receivetime.ToString();
                // An unset receive time is DateTime.MinValue, whose text contains year 0001, so it
                // is shown as blank.
                if (receivetime.IndexOf("0001") != -1)
                {
                    receivetime = "";
                }
                string realTaskid = "";
                // The part of mid before the first dash becomes the shown id, e.g. "8812-3" gives
                // "8812". Without a dash it stays empty.
                if (item.mid.IndexOf("-") != -1)
                    realTaskid = item.mid.Substring(0, item.mid.IndexOf("-"));
                taskStr += "<TR><td style='padding-left:5px;'>" + item.taskid + "</td><td>" + HttpUtility.HtmlEncode(username) + "</td><td>" + HttpUtility.HtmlEncode(item.mobile) + "</td><td>" + HttpUtility.HtmlEncode(item.mobilearea)
                            + "</td><td>" + HttpUtility.HtmlEncode(realTaskid) + "</td><td>" + HttpUtility.HtmlEncode(interfaceName) + "</td><td><input name='recordCount11' type='text' value='"
                            + statusName + "' style='background:#FFFFFF;border:none;color: #1D6E83;height: 21px;line-height:21px;text-align:center;width:80px;'/></td><td ids='addtime" + item.taskid + "'>" + item.addtime + "</td><td ids='deliverTime" + item.taskid + "'>" + receivetime + "</td>";
                // Two extra error-code cells only when isshow is exactly "1", so the column count
                // varies with that flag.
                if (isshow == "1")
                    taskStr += "<td>" + HttpUtility.HtmlEncode(item.SubmitErrorCode) + "</td><td>" + HttpUtility.HtmlEncode(item.ReportErrorCode) + "</td>";


                taskStr += "<td>" + item.ActualCount + "</td><td>" + HttpUtility.HtmlEncode(item.AccessCode) + "</td><td>" + HttpUtility.HtmlEncode(item.ExtNo) + "</td></tr>";
                // Each record adds a second full-width row holding the message content. Its div id
                // is "taskid" plus mid, and clicking the cell passes that element to copyText.
                taskStr += "<tr><td colspan='20' align='right' onclick='copyText(document.getElementById(\"taskid" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(item.mid)) + "\"))' ><div style='text-align:right;' id='taskid" + HttpUtility.HtmlEncode(item.mid) + "'>" + HttpUtility.HtmlEncode(item.content) + "</div></td></TR>";
            }
        }
        else
        {
            // A SumCount of -1 gets a separate red notice and is reset to 0, so the pager shows no
            // records rather than a negative count.
            if (SumCount == -1)
            {
                SumCount = 0;
                taskStr += "<TR><td colspan='13' style='padding-left:5px; color:red;'>查询超时，请增加查询条件或缩短查询时间范围！</td></TR>";
            }
            else
            {
                taskStr += "<TR><td colspan='13' style='padding-left:5px;'>暂无状态</td></TR>";
            }
        }
        // RecordCount feeds PageShow below and stays readable on the page after getList returns.
        RecordCount = SumCount;
        curpage = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        if (allStatus != null)
        {
            // The pager links carry the mobile, taskid, status and cylaniastr values so each page
            // keeps the same filters. Totals are appended only when allStatus was returned.
            pageStr = MyPage.PageShow(pageSize, RecordCount, curpage, PageIndex
                 , "mobile=" + mobile + "&taskid=" + taskid + "&status=" + status + "&cylaniastr=" + Request["cylaniastr"], "", "",
                "条状态", "未知:" + allStatus.noknow + " 成功:" + allStatus.success + " 提交失败:" + allStatus.sendfail + " 发送失败:" + allStatus.acceptfail);
        }
        else
        {
            pageStr = MyPage.PageShow(pageSize, RecordCount, curpage, PageIndex
                , "mobile=" + mobile + "&taskid=" + taskid + "&status=" + status + "&cylaniastr=" + Request["cylaniastr"], "", "", "条短信状态");
        }
        return taskStr;
    }

    private int recordCount;

    public int PageIndex
    {
        get { return pageIndex; }
        set
        {
            pageIndex = value;
        }
    }
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    /// <summary>
    /// Builds select options for the current user and users whose parentuserid is that user,
    /// starting with an empty-value "all" entry. It preselects the row whose userid equals the
    /// request's userid.
    /// </summary>
    private string getUser()
    {
        string useridstr = Request["userid"];
        if (string.IsNullOrEmpty(useridstr))
        {
            useridstr = "";
        }
        string uwhere = " (userid=" + u.userid + " or parentuserid=" + u.userid + ")";
        UserBLL ubll = new UserBLL();
        string userOption = "<option value=''>全部</option>";
        DataSet uds = ubll.GetList(uwhere);
        // A null DataSet or one with no tables gives a single placeholder option. An empty first
        // table still returns just the "all" option.
        if (uds == null || uds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow dr in uds.Tables[0].Rows)
        {
            // Compared as strings, so the request value must match the userid column's ToString
            // text exactly to be selected.
            if (useridstr.Equals(dr["userid"].ToString()))
            {
                userOption += "<option value=\"" + dr["userid"].ToString() + "\" selected='selected'>" + dr["realname"].ToString() + "</option>";

            }
            else
            {
                userOption += "<option value=\"" + dr["userid"].ToString() + "\">" + dr["realname"].ToString() + "</option>";
            }
        }
        return userOption;
    }
}
