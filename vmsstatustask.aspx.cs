/*
 * Builds a paged HTML table of send-status log records, limited to the users the signed-in account
 * oversees. On first load Page_Load checks the session user, then getList reads the filters from
 * the request and builds a SQL where clause. It fetches one page through VMSLogBLL, turns each
 * record into a table row and stores the markup in ViewState. getList also stores each filter in
 * the page's properties, and the pager links built at the end replay those filters. getUser builds
 * dropdown option markup, limited by the same role rules.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;
using System.Data.SqlClient;
using System.Collections.Generic;
using Common;
public partial class _vmsstatustask : Common.Base
{
    /// <summary>
    /// The signed-in user, taken from the session on first load. getList and getUser read its
    /// usertype and userid, so it must be set before either runs.
    /// </summary>
    public user u;
    /// <summary>
    /// Rows per page. The same value goes to GetPageList and to the pager so that page counts
    /// agree.
    /// </summary>
    int pageSize = 30;
    
    int pageIndex = 1;
    
    #region 字段
    private string _table = "";
    private string _company = "";
    private string _mobile = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _status = "";
    private string _taskid = "";
    private string _taskname = "";
    private string _userid = "";
    private string _pageStr = "";
    /// <summary>
    /// The total number of matching rows from GetPageList across all pages, not only the rows on
    /// the current page.
    /// </summary>
    private int recordCount = 0;
    #endregion

    #region page_load
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object objSession = Session["userinfo"];
            if (objSession == null)
            {
                // With no session user the request is handed to session.aspx before any data
                // access, because u would otherwise be null in getList.
                Server.Transfer("session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
          
            // The row markup is kept under "taskList". The same call also fills the filter
            // properties and pageStr.
            ViewState["taskList"] = getList();
        }

    }
    #endregion

    #region 属性
    public string table
    {
        get { return _table; }
        set { _table = value; }
    }

    public string company
    {
        get { return _company; }
        set { _company = value; }
    }

    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }

    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }

    public string status
    {
        get { return _status; }
        set { _status = value; }
    }

    public string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
    }

    public string taskname
    {
        get { return _taskname; }
        set { _taskname = value; }
    }

    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
    }

    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }

    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    private string _account = "";

    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    #endregion

    /// <summary>
    /// Builds option markup for a user dropdown. It starts with an "all" option with an empty value
    /// and adds one option per user row. The option whose userid equals the request's userid is
    /// marked selected, so the dropdown keeps the current filter after a reload.
    /// </summary>
    private string getUser()
    {
        string uid = Request["userid"];
        if (string.IsNullOrEmpty(uid))
        {
            uid = "";

        }
        // The list starts at rows with ismms=1. Business, finance, service and manager accounts
        // are then narrowed to users whose matching column holds their own userid. Any other user
        // type gets no extra condition.
        string where = " (ismms=1)";
        if (u.usertype == UserType.business)
        {
            where += " and userid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
            where += " and userid in (select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.service)
        {
            where += " and userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if(u.usertype==UserType.manager)
        {
            where += " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }


        BLL.UserBLL ub = new BLL.UserBLL();
        string option = "<option value=''>全部</option>";
        DataSet ds = ub.GetList(where);

        // A null or table-less result returns a single placeholder option in place of the "all"
        // option.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }

        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (uid.Equals(dr["userid"].ToString()))
            {
                option += "<option value=\"" + Html(dr["userid"]) + "\" selected='selected'>" + Html(dr["realname"]) + "</option>";
            }
            else
            {
                option += "<option value=\"" + Html(dr["userid"]) + "\">" + Html(dr["realname"]) + "</option>";
            }
        }
        return option;
    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
    /// becomes O''Neil. It throws on null, so callers test IsNullOrEmpty first.
    /// </summary>
    private static string SqlSafe(string value)
    {
        return value.Replace("'", "''");
    }

    /// <summary>
    /// Convert.ToString turns null into an empty string before encoding, so missing fields render
    /// as empty cells.
    /// </summary>
    private static string Html(object value)
    {
        return HttpUtility.HtmlEncode(Convert.ToString(value));
    }

    /// <summary>
    /// Null becomes an empty string, so an unset filter still yields "key=" in the pager query
    /// string.
    /// </summary>
    private static string Url(string value)
    {
        return HttpUtility.UrlEncode(value ?? "");
    }

    #region 获取列表

    /// <summary>
    /// 获取列表
    /// </summary>
    public string getList()
    {
        string data = "";
        string where = " 1=1 ";

        // Uses the same role scoping as getUser, so staff accounts only see log rows of the users
        // assigned to them.
        if (u.usertype == UserType.business)
        {
            where += " and userid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
            where += " and userid in (select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.service)
        {
            where += " and userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if(u.usertype==UserType.manager)
        {
            where += " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }

        // All users are loaded once and searched for each row, so a page of 30 rows needs no
        // further user queries.
        List<Model.user> ulist = new BLL.UserBLL().GetModelList(" 1=1 ");
        if (ulist == null)
            ulist = new List<user>();

        mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            where += " and mobile like '%" + SqlSafe(mobile) + "%'";
        }

        userid = Request["userid"];
        if (!string.IsNullOrEmpty(userid))
        {
            where += " and userid='" + SqlSafe(userid) + "'";
        }
        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            where += " and userid in (select userid from tbl_user where company like '%" + SqlSafe(company) + "%' or  realname like '%" + SqlSafe(company) + "%')";
        }

        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            where += " and userid in (select userid from tbl_user where account like '%" + SqlSafe(account) + "%')";
        }

        status = Request["status"];
        // Status "0" matches 0, 1 or null, which are exactly the values shown as unknown below.
        // Any other non-empty value matches exactly. For example, status=20 adds status='20'.
        if (!string.IsNullOrEmpty(status) && status != "0")
        {
            where += " and status='" + SqlSafe(status) + "'";
        }
        else
            if (!string.IsNullOrEmpty(status) && status == "0")
            {
                where += " and (status='0' or status is null or status=1)";
            }

        string order = "order by id desc";
        string filed = " * ";

        int total = 0;
        BLL.VMSLogBLL bll = new BLL.VMSLogBLL();

        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);

        taskid = Request["taskid"];
        if (!string.IsNullOrEmpty(taskid))
        {
            where += " and taskid='" + SqlSafe(taskid) + "'";
        }

        taskname = Request["taskname"];
        if (!string.IsNullOrEmpty(taskname))
        {
            where += " and taskname like '%" + SqlSafe(taskname) + "%'";
        }

        // The request's start time is stored back into the property, so the pager link repeats it.
        starttime = Request["starttime"];
        if (!string.IsNullOrEmpty(starttime))
        {
            where += " and SubmitTime>='" + SqlSafe(starttime) + "'";
        }
        else
        {
            // With no start time given, the range begins at midnight today. Together with the
            // end-time default, an unfiltered visit lists only today's records up to now. The
            // default is also written to the property, so later pages keep the same window.
            starttime =DateTime.Now .ToString("yyyy-MM-dd")+" 00:00:00";
            where += " and SubmitTime>='" + starttime + "'";
        }

        endtime = Request["endtime"];
        if (!string.IsNullOrEmpty(endtime))
        {
            where += " and SubmitTime<='" + SqlSafe(endtime) + "'";
        }
        else
        {
            // Without an end time, the window closes at the moment of the request, to the second.
            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            where += " and SubmitTime<='" + endtime + "'";
        }
        List<Model.vmslog> Materiallist = bll.GetPageList(pageSize, PageIndex, where, filed, out total, order);
        // The interface list is loaded whole for the same per-row name lookup as users.
        List<Model.Interface> ylist = new InterfaceBLL().GetModelList(" 1=1");
        if (ylist == null)
            ylist = new List<Interface>();

        if (Materiallist != null && Materiallist.Count > 0)
        {
            foreach (Model.vmslog model1 in Materiallist)
            {
                string staus = "";
                // Maps codes to labels: 0, 1 and unknown codes show as unknown, 2 as dispatch
                // failed, 10 as sent successfully and 20 as send failed.
                if (model1.Status == 0)
                {
                    staus = "未知";
                }
                else if (model1.Status == 1)
                {
                    staus = "未知";
                }
                else if (model1.Status == 2)
                {
                    staus = "下发失败";
                }
                else if (model1.Status == 10)
                {
                    staus = "发送成功";
                }
                else if (model1.Status == 20)
                {
                    staus = "发送失败";
                }
                else
                    staus = "未知";
                string USERNAME = "";
                string account2 = "";
                // A linear scan that stops at the first userid match. A record with no matching
                // user leaves the account and name cells blank.
                foreach (Model.user md in ulist)
                {
                    if (md.userid == model1.UserID)
                    {
                        USERNAME = md.realname;
                        account2 = md.account;
                        break;
                    }
                }

                string yusername = "";

                foreach (Model.Interface md in ylist)
                {
                    if (md.interfaceID == model1.InterfaceID)
                    {
                        yusername = md.interfaceName;
                        break;
                    }
                }

                string ReportTime = model1.ReportTime.ToString();
                // An unset ReportTime defaults to DateTime.MinValue, whose text starts with 0001
                // when the culture writes the year first. Such a value is shown as an empty cell.
                if (ReportTime.StartsWith("0001"))
                {
                    ReportTime = "";
                }

                // Emits 16 cells, matching the colspan of the empty-result row. The status label
                // is one of the fixed literals above and is inserted without encoding. Every other
                // value passes through Html.
                data += "<TR><td style='padding-left:5px;'>" + Html(model1.TaskID) + "</td><td>" + Html(account2) + "</td><td>" + Html(USERNAME) + "</td><td>" + Html(model1.Mobile) + "</td><td>" + Html(yusername) + "</td><td>" + staus + "</td><td>" + Html(model1.SubmitTime) + "</td><td>" + Html(model1.SubmitErrorCode) + "</td><td>" + Html(ReportTime) + "</td><td>" + Html(model1.ReportErrorCode) + "</td><td>" + Html(model1.TaskName) + "</td><td>" + Html(model1.CallingMobile) + "</td><td>" + Html(model1.StartTime) + "</td><td>" + Html(model1.EndTime) + "</td><td>" + Html(model1.Calltime) + "</td><td>" + Html(model1.FeeTime) + "</td></TR>";
            }
        }
        else
        {
            data += "<TR><td colspan='16' style='padding-left:5px;'>暂无状态</td></TR>";
        }

        // The total from GetPageList feeds the pager's page count.
        RecordCount = total;
        // Reads the same "page" parameter again as the current page number for PageShow, alongside
        // PageIndex.
        int PageNumber = DataConverter.StrToInt(Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // The query string repeats every filter, including defaulted times, so following a page
        // link rebuilds the same where clause.
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, PageNumber, PageIndex, "mobile=" + Url(mobile) + "&starttime=" + Url(starttime) + "&company=" + Url(company) + "&endtime=" + Url(endtime) + "&userid=" + Url(userid) + "&status=" + Url(status) + "&taskid=" + Url(taskid) + "&taskname=" + Url(taskname) + "&account=" + Url(account), "", "", "条彩信状态");
        return data;
    }
    #endregion
}
