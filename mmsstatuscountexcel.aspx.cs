/*
 * Builds a CSV download of per-task send-status counts for the logged-in user and streams it as
 * the page response. On first load, Page_Load checks the session user, stores it in u and calls
 * getList. getList turns query-string filters and the user's role into a SQL WHERE string, fetches
 * every matching row as one page, and passes the list to CreateExcel. CreateExcel writes the
 * header and rows straight to the response and then ends it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
/// <summary>
///任务发送情况统计
/// </summary>
public partial class _excel_mmsstatuscountexcel : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// 10000 * 10000 = 100,000,000 rows per page, so a single page holds the whole result set for
    /// export.
    /// </summary>
    private int pageSize = 10000 * 10000;
    private int pageIndex = 1;
    private string _table = "";
    private string _month = "";
    private string _company = "";
    private string _status = "";
    private string _TaskID = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _userid = "";
    private string _pageStr = "";


    /// <summary>
    /// Filled from the session in Page_Load; getList reads usertype and userid from it, so it must
    /// be set before getList runs.
    /// </summary>
    public new Model.user u;
    public string table
    {
        get { return _table; }
        set { _table = value; }
    }
    public string month
    {
        get { return _month; }
        set { _month = value; }
    }
    public string status
    {
        get { return _status; }
        set { _status = value; }
    }
    public string company
    {
        get { return _company; }
        set { _company = value; }
    }
    public string TaskID {
        get { return _TaskID; }
        set { _TaskID = value; }
    }
    public string endtime {
        get { return _endtime; }
        set { _endtime = value; }
    }
    public string starttime {
        get { return _starttime; }
        set { _starttime = value; }
    }
    public string userid {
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
    private int recordCount;
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request does the export; when no user is in the session, the request is
        // transferred to the session page instead.
        if (!this.IsPostBack)
        {
            object userinfo = this.Session["userinfo"];
            if (userinfo == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)(this.Session["userinfo"]);
            string action = base.Request["action"];
            getList();
        }
    }

    /// <summary>
    /// 获取数据列表
    /// </summary>
    public void getList()
    {
        string[] title = { "任务编号", "总量", "成功数量", "未知数量", "下发失败数量", "接收失败数量", "发送时间" };
        // The always-true " 1=1" base lets every later clause start with " and" whatever filters
        // are present.
        string strWhere = " 1=1";

        BLL.UserBLL ub = new BLL.UserBLL();

        // Business, service and manager users only see users linked to them through the matching
        // column of tbl_user; finance and any other type get no restriction here.
        if (u.usertype == Common.UserType.business)
        {
            strWhere += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.finance)
        {
        }
        else if (u.usertype == Common.UserType.service)
        {
            strWhere += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.manager)
        {
            strWhere += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        string userid = base.Request["userid"];
        // The user id is added only when it is all digits; any other value is ignored rather than
        // rejected.
        if (!string.IsNullOrEmpty(userid) && userid.All(char.IsDigit))
        {
            strWhere += " and userid=" + userid;
        }
        TaskID = base.Request["taskid"];
        if (!string.IsNullOrEmpty(TaskID) && TaskID.All(char.IsDigit))
        {
            strWhere += " and TaskID=" + TaskID;
        }
        starttime = base.Request["starttime"];
        endtime = base.Request["endtime"];
        // With no dates given, both ends become today, so the range runs from today 00:00:00 to
        // today 23:59:59.
        if (string.IsNullOrEmpty(starttime))
        {
            starttime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        if (string.IsNullOrEmpty(endtime))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        // Single quotes are doubled so the date text stays inside its SQL string literal.
        strWhere += " and createtime>='" + starttime.Replace("'", "''") + " 00:00:00'";
        strWhere += " and createtime<='" + endtime.Replace("'", "''") + " 23:59:59'";

        status = base.Request["status"];
        // With no status given, only status 2 or 4 is kept, which are the two values CreateExcel
        // labels.
        if (!string.IsNullOrEmpty(status))
        {
            strWhere += " and status='" + status.Replace("'", "''") + "'";
        }
        else {
            strWhere += " and (status=2 or status=4) ";
        }
        string account = base.Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            // The text GetUsers returns for companies matching the account is appended as is, with
            // no " and" added here.
            strWhere += ub.GetUsers(" company like '%" + account.Replace("'", "''") + "%' and isdelete = 0 ");
        }
        company = base.Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            strWhere += " and company like '%" + company.Replace("'", "''") + "%'";
        }
        string fields = "*";
        string orderby = "order by taskid desc";
        BLL.MMSTaskBLL bll = new BLL.MMSTaskBLL();
        // The page number falls back to 1 when the page parameter is missing or not a number.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        int count = 0;
        List<Model.mmsstatuscount> statusList = bll.GetPageStatusList(pageSize, PageIndex, strWhere, fields, out count, orderby);
        // A null result becomes an empty list, so the download still contains the header row.
        if (statusList == null)
        {
            statusList = new List<Model.mmsstatuscount>();
        }
        string DownLoadName = "status" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv";
        CreateExcel(statusList, title, DownLoadName);
    }

    /// <summary>
    /// Writes GB2312-encoded CSV as an attachment named FileName, then ends the response, so
    /// nothing may be written to the page after this call.
    /// </summary>
    public void CreateExcel(List<Model.mmsstatuscount> statusList, string[] title, string FileName)
    {
        System.Web.HttpResponse resp;
        resp = Page.Response;
        resp.ContentType = "text/csv";
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        string tableHeadStr = "";
        string tableBodyStr = "";
        // Titles are joined with commas, and a newline follows only the last one.
        for (int i = 0; i < title.Length; i++)
        {
            if (i == (title.Length - 1))
            {
                tableHeadStr += title[i] + "\n";
            }
            else
            {
                tableHeadStr += title[i] + ",";
            }
        }
        resp.Write(tableHeadStr);
        BLL.UserBLL ub = new BLL.UserBLL();
        ub.GetModelList(" 1=1 ");
        foreach (Model.mmsstatuscount m in statusList)
        {
            // Any status other than 2 or 4 leaves the label empty, so the first column reads like
            // "15()".
            string type = "";
            if (m.Status == 2)
            {
                type = "自动完成";
            }
            else if (m.Status == 4)
            {
                                    type = "手动完成";
            }
            // For TaskID 15 with status 2, the row starts "15(自动完成)," and is followed by the five
            // counts and the creation time.
            tableBodyStr += m.TaskID + "(" + type + ")," + m.TotalCount + "," + m.success + "," + m.noknow + ","  +m.sendfail + "," + m.acceptfail + "," + m.CreateTime + "\n";
            // Each row is written as soon as it is built and the buffer is cleared, so rows are
            // not accumulated in one large string.
            resp.Write(tableBodyStr);
            tableBodyStr = "";
        }
        resp.End();
    }
}
