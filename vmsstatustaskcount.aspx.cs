/*
 * Builds a paged HTML report of per-task send-status counts for the logged-in staff member. On
 * first load it sends visitors without a session to session.aspx and turns away users lacking
 * right 85. It then stores the table rows from getList in ViewState under "taskList". getList
 * turns request parameters into a SQL WHERE fragment narrowed by the user's role, fetches one page
 * from VMSTaskBLL and renders its rows. As it runs, it fills the filter properties and the pageStr
 * pager markup. getUser builds customer dropdown options under the same role filter, and both
 * methods need u set first.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Text;
using Model;
using BLL;
using Common;
using System.Collections.Generic; 
public partial class _vmsstatustaskcount : Base
{
    /// <summary>
    /// The logged-in user taken from Session in Page_Load; getList and getUser read its usertype
    /// and userid, so it must be assigned before either is called.
    /// </summary>
    public Model.user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // Without a session the request is handed over to session.aspx and the rest of this
            // block does not run.
            if (Session["userinfo"] == null)
            {
                Server.Transfer("session.aspx");
                Response.End();  
            }
            // A user lacking right 85 gets a deferred script that alerts and moves the browser to
            // Default.aspx; Response.End stops the page before any data is queried.
            if (!checkright(85))
            {
                StringBuilder ret = new StringBuilder();
                ret.Append("<script language='javascript' defer>");
                ret.AppendFormat("alert('{0}');", "无访问权限");
                ret.AppendFormat("location.href='{0}'", "Default.aspx");
                ret.Append("</script>");
                Response.Write(ret.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest(); //检测参数中是否有攻击代码，有=跳转
            u = (user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // Only runs on first load; ViewState carries the rendered rows across postbacks, and
            // getList also fills the filter properties and pageStr as a side effect.
            this.ViewState["taskList"] = getList();
        }
    }
    #region 全局变量 
    /// <summary>
    /// 一页显示数据量 
    /// </summary>
    private int pageSize = 30;
    /// <summary>
    /// 当前第几页
    /// </summary>
    private int pageIndex = 1;
    #endregion
    #region 公共属性 
    /// <summary>
    /// Overwritten in getList from the "page" parameter before the query runs.
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    private string _account = "";
    public string account
    {
        set { _account = value; }
        get { return _account; }
    }
    private string _msgcontent = "";  
    public string msgcontent
    {
        set { _msgcontent = value; }
        get { return _msgcontent; }
    }
    private string _company = "";
    public string company
    {
        set { _company = value; }
        get { return _company; }
    }
    private string _endtime = "";
    public string endtime
    {
        set { _endtime = value; }
        get { return _endtime; }
    }

    private string _starttime = "";
    public string starttime
    {
        set { _starttime = value; }
        get { return _starttime; }
    }
    /// <summary>
    /// Pager markup produced by MyPage.PageShow in getList; it stays empty until getList has run.
    /// </summary>
    private string _pageStr = "";
    public string pageStr
    {
        set { _pageStr = value; }
        get { return _pageStr; }
    }


    private string _Taskid = "";
    public string TaskID
    {
        set { _Taskid = value; }
        get { return _Taskid; }
    }
    private string _status = "";
    public string status
    {
        set { _status = value; }
        get { return _status; }
    }

    /// <summary>
    /// Total number of matching rows reported by GetPageStatusList through its ref argument, not
    /// the number of rows on this page.
    /// </summary>
    private int recordCount;
    public int RecordCount
    {
        set { recordCount = value; }
        get { return recordCount; }
    }
    #endregion
    private string getUser()
    {
        string userid = Request["userid"];
        if (string.IsNullOrEmpty(userid))
        {
            userid = "";
        }
        // Every role starts from ismms=1, and the four staff roles add a subquery on their own
        // link column. For example, a service user with userid 7 gets " (ismms=1) and userid in
        // (select userid from tbl_user where serviceuserid=7)". Other user types are not narrowed
        // further.
        string conn = " (ismms=1)";
        //如果用户是业务员，只显示该业务员发展的客户
        if (u.usertype == UserType.business)
        {
            conn += " and userid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        //如果用户是财务员，只显示该财务员发展的客户
        else if (u.usertype == UserType.finance)
        {
            conn += " and userid in (select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        //如果用户是客服，只显示该客服发展的客户
        else if (u.usertype == UserType.service)
        {
            conn += " and userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        //如果用户是客户经理，只显示该客户经理发展的客户
        else if (u.usertype == UserType.manager)
        {
            conn += " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        BLL.UserBLL bll = new BLL.UserBLL();
        string users = "<option value=''>全部</option>";
        DataSet ds = bll.GetList(conn);
        // A null or table-less result gives a single "no subordinate users" option with no "all"
        // choice. An empty table still returns just the "all" option.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // The option whose id equals the request's userid text is marked selected, so the
            // dropdown keeps the chosen filter.
            if (userid.Equals(dr["userid"].ToString()))
            {
                users += "<option value=\"" + dr["userid"] + "\" selected='selected'" + ">" + dr["realname"] + "</option>";
            }
            else
            {
                users += "<option value=\"" + dr["userid"] + "\">" + dr["realname"] + "</option>";
            }
        }
        return users;
    }
    /// <summary>
    /// 获取任务列表 
    /// </summary>
    /// <returns></returns>
    public string getList()
    {
        string tempstr = "";
        // The always-true start lets every later filter begin with " and".
        string conn = " 1=1 ";
        int totalcount = 0;
        //如果用户是业务员，只显示该业务员发展的客户
        if (u.usertype == UserType.business)
        {
            conn += " and userid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        //如果用户是财务员，只显示该财务员发展的客户
        else if (u.usertype == UserType.finance)
        {
            conn += " and userid in (select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        //如果用户是客服，只显示该客服发展的客户
        else if (u.usertype == UserType.service)
        {
            conn += " and userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        //如果用户是客户经理，只显示该客户经理发展的客户
        else if (u.usertype == UserType.manager)
        {
            conn += " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        //userid 客户编号
        string userid = Request["userid"];
        if (!string.IsNullOrEmpty(userid))
        {
            int useridValue;
            // A non-numeric userid adds "1=0", so the page shows no rows rather than ignoring the
            // filter. For example, userid=12 adds " and userid=12", while userid=abc returns
            // nothing.
            conn += int.TryParse(userid, out useridValue) ? " and userid=" + useridValue : " and 1=0";
        }
        //taskid计划任务的taskid
        TaskID = Request["taskid"];
        if (!string.IsNullOrEmpty(TaskID))
        {
            int taskidValue;
            // Same rule as userid: a numeric taskid filters exactly, and anything else yields an
            // empty result.
            conn += int.TryParse(TaskID, out taskidValue) ? " and TaskID=" + taskidValue : " and 1=0";
        }
        //status 信息状态
        status = Request["status"];
        if (!string.IsNullOrEmpty(status))
        {
            // Single quotes are doubled inside the quoted literal. Without a status, only statuses
            // 2 and 4 are listed, which are the two the row labels below name.
            conn += " and status='" + status.Replace("'", "''") + "'";
        }
        else
        {
            conn += " and (status=2 or status=4) ";
        }
        //starttime 提交开始时间
        starttime = Request["starttime"];
        if (!string.IsNullOrEmpty(starttime))
        {
            // The date text gets " 00:00:00" appended. With no dates given, the range runs from
            // today 00:00:00 to today 23:59:59, so a bare request shows only today's tasks.
            conn += " and createtime>='" + starttime.Replace("'", "''") + " 00:00:00'";
        }
        else
        {
            //默认开始日期为今天
            DateTime d = System.DateTime.Now;
            starttime = d.ToString("yyyy-MM-dd");
            conn += " and createtime>='" + starttime + " 00:00:00'";
        }
        //endtime 提交结束时间
        endtime = Request["endtime"];
        if (!string.IsNullOrEmpty(endtime))
        {
            conn += " and createtime<='" + endtime.Replace("'", "''") + " 23:59:59'";
        }
        else
        {
            //默认结束日期为今天
            DateTime d = System.DateTime.Now;
            endtime = d.ToString("yyyy-MM-dd");
            conn += " and createtime<='" + endtime + " 23:59:59'";
        }
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            // account is matched as a substring against tbl_user through a subquery. company,
            // below, is matched directly on the rows being listed.
            conn += " and  userid in (select userid from tbl_user where account like '%" + account.Replace("'", "''") + "%')";
        }
        //company 客户名称
        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            conn += " and company like '%" + company.Replace("'", "''") + "%'";
        }
        string fileds = "*";
        string order = "order by taskid desc";
        BLL.VMSTaskBLL task = new BLL.VMSTaskBLL();
        // StrToInt is given 1 as the fallback page number.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        // Fetches pageSize (30) rows for the requested page ordered by newest taskid, and writes
        // the overall match count into totalcount.
        List<Model.mmsstatuscount> taskList = task.GetPageStatusList(pageSize, PageIndex, conn, fileds, ref totalcount, order);
        if (taskList != null && taskList.Count > 0)
        {
            foreach (Model.mmsstatuscount t in taskList)
            {
                string laststatus = "";
                // Only 2 and 4 get a label; any other status, possible when a status is passed
                // explicitly, renders as "id()".
                if (t.Status == 2)
                {
                    laststatus = "自动完成";
                }
                if (t.Status == 4)
                {
                    laststatus = "手动完成";
                }
                // Account and real name are HTML-encoded, while the numeric counts and creation
                // time are written as they come.
                tempstr += "<TR><td style='padding-left:5px;'>" + t.TaskID + "(" + laststatus + ")</td>"
                               + "<td>" + HttpUtility.HtmlEncode(t.account) + "</td>"
                               + "<td>" + HttpUtility.HtmlEncode(t.realname) + "</td>"
                                + "<td>" + t.TotalCount + "</td>"
                                + "<td>" + t.success + "</td>"
                               + "<td>" + t.noknow + "</td>"
                               + "<td>" + t.sendfail + "</td>"
                               + "<td>" + t.acceptfail + "</td>"
                               + "<td>" + t.CreateTime + "</td>"
                               + "</TR>";
            }
        }
        else
        {
            // colspan 9 spans the nine cells each data row has.
            tempstr += "<TR><td colspan='9' style='padding-left:5px;'>暂无统计信息</td></TR>";
        }

        RecordCount = totalcount;
        int pageindexs  = DataConverter.StrToInt(StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]),1);
        // Every filter goes into the pager links URL-encoded, so paging keeps the same conditions.
        // starttime and endtime carry the defaulted dates when none were given.
        pageStr = MyPage.PageShow(pageSize, RecordCount, pageindexs, PageIndex, "endtime=" + HttpUtility.UrlEncode(endtime) + "&starttime=" + HttpUtility.UrlEncode(starttime) + "&taskid=" + HttpUtility.UrlEncode(TaskID) + "&status=" + HttpUtility.UrlEncode(status) + "&userid=" + HttpUtility.UrlEncode(userid) + "&company=" + HttpUtility.UrlEncode(company) + "&account=" + HttpUtility.UrlEncode(account), "", "", "个信息")+"";
        return tempstr;
    }
}
