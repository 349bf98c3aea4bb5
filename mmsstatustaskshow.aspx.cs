/*
 * Renders a paged HTML table of MMS send-status records for the logged-in staff user. On the first
 * request, Page_Load checks the session user and calls getList. getList builds a SQL where-clause
 * from request parameters, scoped by the user's type to the customers they supervise and limited
 * to the last 20 days. It then fetches one page through MMSLogBLL and turns each record into a
 * table row. Search values are stored in the page's properties so the pager links from
 * MyPage.PageShow can carry them forward, and getUser builds a customer option list under the same
 * scoping.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Common;

using Model;
using BLL;

public class _mmsstatustaskshow : Base
{
    /// <summary>
    /// Session user; it must be set before getList or getUser runs, since both read u.usertype and
    /// u.userid.
    /// </summary>
    public user u;
    /// <summary>
    /// Rows per page, passed both to GetPageList and to PageShow.
    /// </summary>
    private int pageSize = 30;
    /// <summary>
    /// 1-based page number, overwritten from the page request parameter.
    /// </summary>
    private int pageIndex = 1;
    /// <summary>
    /// Total number of matching rows across all pages, filled by reference from GetPageList.
    /// </summary>
    private int recordCount;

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
    private string _account = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // The list is built only on the initial request, not on postbacks.
        if (!IsPostBack)
        {
            
            object oSession = Session["userinfo"];
            if (oSession == null)
            {
                // Without a session user the request goes to session.aspx and stops, because the
                // code below casts the session value to user.
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();

            u = (user)Session["userinfo"];
            // Besides returning the rows, getList fills pageStr, RecordCount and the search
            // properties as side effects.
            ViewState["taskList"] = getList();
        }
    }

    /// <summary>
    /// Doubles single quotes so the value can sit inside a quoted SQL literal, for example O'Neil
    /// becomes O''Neil; null is returned unchanged.
    /// </summary>
    private static string SqlSafe(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// Convert.ToString turns null into an empty string before encoding, so any field can be passed
    /// in.
    /// </summary>
    private static string Html(object value)
    {
        return HttpUtility.HtmlEncode(Convert.ToString(value));
    }

    /// <summary>
    /// Null is treated as empty so the pager query string gets an empty value for it.
    /// </summary>
    private static string Url(string value)
    {
        return HttpUtility.UrlEncode(value ?? "");
    }

    //获取客户信息
    private string getUser()
    {
        // Previously chosen customer id, used only to mark the matching option as selected.
        string userid = Request["userid"];
        if (string.IsNullOrEmpty(userid))
        {
            userid = "";
        }

        // Only MMS-enabled customers are listed; business, finance, service and manager users are
        // further limited to customers whose matching supervisor column equals their own userid,
        // and other types see every MMS customer.
        string userWhere = " (ismms=1)";
        if (u.usertype == UserType.business)
        {
            userWhere += " and userid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
            userWhere += " and userid in (select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.service)
        {
            userWhere += " and userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            userWhere += " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }

        UserBLL ubll = new UserBLL();
        string userList = "<option value=''>全部</option>";
        DataSet userds = ubll.GetList(userWhere);
        // A returned table with no rows yields just the leading All option; the no-subordinates
        // option appears only when no table comes back.
        if (userds != null && userds.Tables.Count > 0)
        {
            foreach (DataRow dr in userds.Tables[0].Rows)
            {
                // Ordinal comparison against the text form of the id column.
                if (userid.Equals(dr["userid"].ToString()))
                {
                    userList += "<option value=\"" + Html(dr["userid"].ToString()) 
                        + "\" selected='selected'>" 
                        + Html(dr["realname"].ToString()) + "</option>";
                }
                else
                {
                    userList += "<option value=\"" + Html(dr["userid"].ToString()) + "\">" 
                        + Html(dr["realname"].ToString()) + "</option>";
                }
            }

            return userList;
        }
        else
        {
            return "<option value=''>暂无下级用户</option>";
        }
    }

    public string getList()
    {
        string str = "";
        // Starts with an always-true condition so every filter below can be appended with a
        // leading and.
        string strWhere = " 1=1 ";

        if (this.u.usertype == UserType.business)
        {
            strWhere += " and userid in (select userid from tbl_user where businessuserid=" + this.u.userid + ")";
        }
        else if (this.u.usertype == UserType.finance)
        {
            strWhere += " and userid in (select userid from tbl_user where financialuserid=" + this.u.userid + ")";
        }
        else if (this.u.usertype == UserType.service)
        {
            strWhere += " and userid in (select userid from tbl_user where serviceuserid=" + this.u.userid + ")";
        }
        else if (this.u.usertype == UserType.manager)
        {
            strWhere += " and userid in (select userid from tbl_user where manageruserid=" + this.u.userid + ")";
        }

        UserBLL userbll = new UserBLL();
        // All users are loaded once so each row's account and real name can be resolved in memory.
        List<user> userlist = userbll.GetModelList(" 1=1 ");
        if (userlist == null)
        {
            userlist = new List<user>();
        }


        // Each request value is kept in its property even when empty, so the pager link repeats
        // it.
        mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            strWhere += " and mobile like '%" + SqlSafe(mobile) + "%'";
        }

        userid = Request["userid"];
        if (!string.IsNullOrEmpty(userid))
        {
            strWhere += " and userid='" + SqlSafe(userid) + "'";
        }

        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            // The company search matches either the company name or the real name.
            strWhere += " and userid in (select userid from tbl_user where company like '%" + SqlSafe(company) + "%' or  realname like '%" + SqlSafe(company) + "%')";
        }

        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            strWhere += " and userid in (select userid from tbl_user where account like '%" + SqlSafe(account) + "%')";
        }

        status = Request["status"];
        // Status 0 is widened to also match null and 1, the states shown as unknown below; any
        // other non-empty value must match exactly.
        if (!string.IsNullOrEmpty(status) && status != "0")
        {
            strWhere += " and status='" + SqlSafe(status) + "'";
        }
        else if (!string.IsNullOrEmpty(status) && status == "0")
        {
            strWhere += " and (status='0' or status is null or status=1)";
        }


        string fldName = " * ";
        string fldSort = "order by id desc";

        MMSLogBLL slogbll = new MMSLogBLL();
        // A missing or non-numeric page parameter falls back to 1.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);


        taskid = Request["taskid"];
        if (!string.IsNullOrEmpty(taskid))
        {
            strWhere += " and taskid='" + SqlSafe(taskid) + "'";
        }
        taskname = Request["taskname"];
        if (!string.IsNullOrEmpty(taskname))
        {
            strWhere += " and taskname like '%" + SqlSafe(taskname) + "%'";
        }

        // Every query is limited to records sent within the last 20 days of the database clock,
        // whatever else is searched.
        strWhere += " and SendTime>=getdate()-20 ";

        endtime = Request["endtime"];
        if (!string.IsNullOrEmpty(endtime))
        {
            strWhere += " and SendTime<='" + SqlSafe(endtime) + "'";
        }
        else
        {
            // Without an end time the current time becomes the upper bound and is written back to
            // endtime, so pager links keep that same fixed bound.
            DateTime now = DateTime.Now;
            endtime = now.ToString("yyyy-MM-dd HH:mm:ss");
            strWhere += " and SendTime<='" + endtime + "'";
        }

        // Fetches one page ordered by id descending; recordCount receives the total for all pages.
        List<mmslog> SmsList = slogbll.GetPageList(pageSize, PageIndex, strWhere, fldName, ref recordCount, fldSort);

        // Only MMS interfaces are loaded, so a record whose InterfaceID is not among them shows an
        // empty interface name.
        List<Interface> interfaceList = new BLL.InterfaceBLL().GetModelList("ismms=1");
        if (interfaceList == null)
        {
            interfaceList = new List<Interface>();
        }

        if (SmsList != null && SmsList.Count > 0)
        {
            foreach (mmslog model in SmsList)
            {
                string statusText = "";
                // Codes 2, 10 and 20 have their own text; 0, 1 and any other code show as unknown.
                switch (model.Status)
                {
                    case 0:
                        statusText = "未知";
                        break;
                    case 1:
                        statusText = "未知";
                        break;
                    case 2:
                        statusText = "下发失败";
                        break;
                    case 10:
                        statusText = "发送成功";
                        break;
                    case 20:
                        statusText = "发送失败";
                        break;
                    default:
                        statusText = "未知";
                        break;
                }

                string realname = "";
                string userAccount = "";
                // An unmatched UserID leaves account and real name empty.
                foreach (user ufind in userlist)
                {
                    if (ufind.userid == model.UserID)
                    {
                        realname = ufind.realname;
                        userAccount = ufind.account;
                        break;
                    }
                }

                string interfaceName = "";
                foreach (Interface interfacemodel in interfaceList)
                {
                    if (interfacemodel.interfaceID == model.InterfaceID)
                    {
                        interfaceName = interfacemodel.interfaceName;
                        break;
                    }
                }


                string deliverTime=model.DeliverTime.ToString();
                // An unset DeliverTime is DateTime.MinValue, whose year-first text starts with
                // 0001, so it is shown as blank.
                if (deliverTime.StartsWith("0001"))
                {
                    deliverTime="";
                }


                // Eleven columns in this order, matching the colspan of the empty row; statusText
                // is not encoded because it is always one of the fixed strings above.
                str += "<TR><td style='padding-left:5px;'>" + Html(model.TaskID) + "</td><td>" 
                    + Html(userAccount) + "</td><td>" 
                    + Html(realname) + "</td><td>" 
                    + Html(model.Mobile) + "</td><td>" 
                    + Html(interfaceName) + "</td><td>" 
                    + statusText + "</td><td>" 
                    + Html(model.SendTime) + "</td><td>" 
                    + Html(model.SubmitErrorCode) + "</td><td>"
                    + Html(deliverTime) + "</td><td>" 
                    + Html(model.ReportErrorCode) + "</td><td>" 
                    + Html(model.TaskName) + "</td></TR>";
            }
        }
        else
        {
            // Single full-width row shown when the page has no records.
            str += "<TR><td colspan='11' style='padding-left:5px;'>暂无状态</td></TR>";
        }

        RecordCount = recordCount;


        // Reads the same page parameter with the same default, so nowPage equals PageIndex here.
        int nowPage = DataConverter.StrToInt(StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);

        // The query string repeats every search value, so moving between pages keeps the same
        // filters.
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, nowPage, PageIndex,
           "mobile=" + Url(mobile) + "&starttime=" + Url(starttime) + "&company=" + Url(company) + "&endtime=" + Url(endtime)
           + "&userid=" + Url(userid) + "&status=" + Url(status) + "&taskid=" + Url(taskid) + "&taskname=" + Url(taskname) + "&account=" + Url(account), "",
           "", "条彩信状态");

        return str;
    }



    public string table
    {
        get
        {
            return this._table;
        }
        set
        {
            this._table = value;
        }
    }

    /// <summary>
    /// The search properties hold the raw request text set by getList, unescaped; SQL and URL
    /// escaping happen only where they are used.
    /// </summary>
    public string company
    {
        get
        {
            return this._company;
        }
        set
        {
            this._company = value;
        }
    }

    public string mobile
    {
        get
        {
            return this._mobile;
        }
        set
        {
            this._mobile = value;
        }
    }

    public string endtime
    {
        get
        {
            return this._endtime;
        }
        set
        {
            this._endtime = value;
        }
    }

    public string starttime
    {
        get
        {
            return this._starttime;
        }
        set
        {
            this._starttime = value;
        }
    }

    public string status
    {
        get
        {
            return this._status;
        }
        set
        {
            this._status = value;
        }
    }

    public string taskid
    {
        get
        {
            return this._taskid;
        }
        set
        {
            this._taskid = value;
        }
    }

    public string taskname
    {
        get
        {
            return this._taskname;
        }
        set
        {
            this._taskname = value;
        }
    }

    public string userid
    {
        get
        {
            return this._userid;
        }
        set
        {
            this._userid = value;
        }
    }

    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }

    /// <summary>
    /// Pager HTML produced by getList for the page markup.
    /// </summary>
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    /// <summary>
    /// Backed by the same recordCount field that GetPageList fills by reference.
    /// </summary>
    public int RecordCount
    {
        get
        {
            return recordCount;
        }
        set
        {
            recordCount = value;
        }
    }


    public string account
    {
        get
        {
            return this._account;
        }
        set
        {
            this._account = value;
        }
    }
}
