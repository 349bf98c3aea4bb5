/*
 * Exports parent task send statistics as a downloadable CSV file on the first page load. Page_Load
 * checks that a user is in session, runs DataSecurity.ProcessRequest, stores the session user in
 * u, then calls getList. getList builds a SQL WHERE clause from the user's role and the request
 * values, fetches the matching parent tasks through TaskBLL, and passes them to CreateExcel, which
 * writes them to the response and ends it. u must be set before getList runs, because getList
 * reads its usertype and userid.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using Common;
using BLL;
using Model;
using System.Data.OleDb;
using System.Collections.Generic;

public partial class excel_statuscountexcel : Base
{

    /// <summary>
    /// Session user, set in Page_Load; getList relies on it being non-null.
    /// </summary>
    public user u;
    /// <summary>
    /// Large enough that one page normally holds every matching row, so the export is not cut to a
    /// page.
    /// </summary>
    private int pageSize = 100000000;
    private int pageIndex=1;
    private int recordCount;

    private string _table = "";
    private string _month = "";
    private string _company = "";
    private string _status = "";
    private string _TaskID = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _userid = "";

    private string _pageStr = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["userinfo"] == null)
            {
                this.Server.Transfer("../session.aspx");
                Response.End();
            }

            DataSecurity.ProcessRequest();//安全验证

            u = (user)Session["userinfo"];//获取用户信息
            string action = Request["action"];
            this.getList();
        
        }
    }
    public void getList()
    {
        String[] title ={ "任务编号","总量","成功数量","未知数量","失败数量","发送时间"};                  
       
        // Base filter: only rows with istongji=1 whose issend is 2 or 4.
        string strWhere = "" + " (istongji=1 and (issend=2 or issend=4)) ";

        UserBLL ubll = new UserBLL();
        // Scopes rows to users linked to this account by role. Finance users, and any type not
        // listed here, get no extra clause and see every row that passes the other filters.
        if (this.u.usertype == UserType.business)
        {
            strWhere += " and userid in(select userid from tbl_user where businessuserid=" + this.u.userid + ")";
        }
        else if (this.u.usertype == UserType.finance)
        {
        }
        else if (this.u.usertype == UserType.service)
        {
            strWhere += " and userid in(select userid from tbl_user where serviceuserid=" + this.u.userid + ")";
        }
        else if (this.u.usertype == UserType.manager)
        {
            strWhere += " and userid in(select userid from tbl_user where manageruserid=" + this.u.userid + ")";
        }


        string search_userid = this.Request["userid"];
        long searchUserId;
        // The value is appended only after it parses as a long, so only digits and a sign reach
        // the SQL text.
        if (!string.IsNullOrEmpty(search_userid) && long.TryParse(search_userid, out searchUserId))
        {
            strWhere += " and userid=" + searchUserId;
        }
        this.TaskID = this.Request["taskid"];
        long taskId;
        if (!string.IsNullOrEmpty(this.TaskID) && long.TryParse(this.TaskID, out taskId))
        {
            strWhere += " and TaskID=" + taskId + "";
        }
        this.starttime = this.Request["starttime"];
        DateTime startDate;
        // Any parseable input is cut to its date and widened to the start of that day; the end
        // date below is widened to 23:59:59, so both bounds include whole days.
        if (!string.IsNullOrEmpty(this.starttime) && DateTime.TryParse(this.starttime, out startDate))
        {
            strWhere += " and createtime>='" + startDate.ToString("yyyy-MM-dd") + " 00:00:00'";
        }
        this.endtime = this.Request["endtime"];
        DateTime endDate;
        if (!string.IsNullOrEmpty(this.endtime) && DateTime.TryParse(this.endtime, out endDate))
        {
            strWhere += " and createtime<='" + endDate.ToString("yyyy-MM-dd") + " 23:59:59'";
        }
        this.company = this.Request["company"];
        if (!string.IsNullOrEmpty(this.company))
        {
            // Single quotes are doubled before the value goes inside the LIKE literal, so a'b is
            // sent as a''b.
            strWhere += " and company like '%" + this.company.Replace("'", "''") + "%'";
        }


        string field = "*";
        string orderby = "order by taskid desc";
        TaskBLL bll = new TaskBLL();

        // The page number comes from the request, with 1 given as the fallback argument.
        this.PageIndex = DataConverter.StrToInt(Request["page"], 1);

        int total = 0;
        List<parenttask> dataList = bll.GetPageParentTaskLogList(pageSize, PageIndex, strWhere, field, out total, orderby);
        // The file name has the form status followed by the current timestamp and .csv.
        this.CreateExcel(dataList, title, "status" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");

    }

    public void CreateExcel(List<parenttask> statusList, String[] title, string FileName)
    {

        System.Web.UI.Page page = this.Page;
        page.Response.ContentType = "text/csv";
        // GB2312 is set so that the Chinese header text is written in that charset.
        page.Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        page.Response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        string Titlestr = "";
        string datastr = "";

        // Joins the titles with commas and puts a newline after the last one; the six titles give
        // one header line with six columns.
        for (int i = 0; i < title.Length; i++)
        {
            if (i == title.Length - 1)
            {
                Titlestr = Titlestr + title[i] + "\n";
            }
            else
            {
                Titlestr = Titlestr + title[i]+",";
            }
        }


        page.Response.Write(Titlestr);

        new UserBLL().GetModelList(" 1=1 ");
      
        foreach (parenttask item in statusList)
        {
            // The label for issend 2 or 4 is only logged; it is not written to the CSV row.
            string issend = "";
            if (item.issend == 2)
            {
                issend = "自动完成";
            }
            else if (item.issend == 4)
            {
                issend = "手动完成";
            }
            LogsHelper.Info("statuscountexcel # {0}", new object[] { 
                issend
            });

            // The columns follow the title order: task id, total, success, unknown, fail and send
            // time.
            datastr = datastr + item.taskID + ","
                + item.msgCount + ","
                + item.returnsuccess + ","
                + item.noreturn + ","
                + item.returnfail + ","
                + item.startTime  + "\n";
            page.Response.Write(datastr);
            datastr = "";
        }

        // Ending the response stops normal page rendering, so no page markup is appended after the
        // CSV lines.
        page.Response.End();
    }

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

    /// <summary>
    /// getList fills TaskID, starttime, endtime and company with the raw request strings before
    /// parsing them.
    /// </summary>
    public string TaskID
    {
        get { return _TaskID; }
        set { _TaskID = value; }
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

}
