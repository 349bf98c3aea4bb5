/*
 * Renders a paged HTML table of completed parent-task statistics for the signed-in user. On first
 * load, Page_Load makes sure a session user exists and that checkright(27) passes, then calls
 * getList and stores its HTML in ViewState["taskList"]. getList builds a SQL filter from the
 * user's role and from the userid, taskid, starttime, endtime and company request values, then
 * fetches one page through TaskBLL. It also fills the public properties and pageStr, so the pager
 * links carry the filters that were actually applied.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Common;
using Model;
using BLL;

public partial class _statustaskcount : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Assigned from Session in Page_Load before getList runs; getList and getUser both read
    /// u.usertype and u.userid, so calling them before that assignment would dereference null.
    /// </summary>
    public user u;
    /// <summary>
    /// Rows per page, passed both to the paged query and to MyPage.PageShow.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    private string _msgcontent = "";
    private string _company = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _pageStr = "";
    private string _Taskid = "";
    public int PageIndex
    {
        get
        {
            return pageIndex;
        }
        set
        {
            pageIndex = value;
        }
    }
    public string msgcontent
    {
        get { return _msgcontent; }
        set { _msgcontent = value; }
    }
    public string company
    {
        get { return _company; }
        set { _company = value; }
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
    private int recordCount;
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
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            // Without a session user, the request is handed to session.aspx, and nothing below
            // runs for this request.
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // If the check fails, a script that shows an alert and navigates to Default.aspx is
            // written out, and the response is ended so no task data is queried.
            if (!checkright(27))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
                return;
            }
            // Called after both access checks and before any request value is read.
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];

            // Only the exact value "send" triggers sendTask; a missing or different action simply
            // falls through to the listing.
            string action = Request["action"];
            if (String.IsNullOrEmpty(action))
                action = "";
            else if (action.Equals("send"))
            {
                sendTask(Request["taskid"]);
            }
            // Runs only when IsPostBack is false, so a postback keeps whatever HTML ViewState
            // already holds.
            ViewState["taskList"] = getList();
        }
    }

    public void sendTask(string taskid)
    {
        return;
    }

    /// <summary>
    /// Builds &lt;option&gt; markup for users within the current user's scope, marking as selected
    /// the row whose userid equals the request's userid; for example, userid=5 selects the option
    /// with value 5.
    /// </summary>
    private string getUser()
    {
        string userid = Request["userid"];
        if (String.IsNullOrEmpty(userid))
            userid = "";
        string strWhere = "";
        // For a usertype outside these four, strWhere stays empty and GetList receives no scope
        // filter.
        if (u.usertype == UserType.business)
            strWhere += " and userid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        else if (u.usertype == UserType.finance)
            strWhere += " and userid in (select userid from tbl_user where financialuserid=" + u.userid + ")";
        else if (u.usertype == UserType.service)
            strWhere += " and userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        else if (u.usertype == UserType.manager)
            strWhere += " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        BLL.UserBLL userRes = new BLL.UserBLL();
        string s = "<option value=''>全部</option>";
        DataSet ds = userRes.GetList(strWhere);
        // A null DataSet or one with no tables yields only the placeholder option, while an empty
        // table still returns the lone "all" option.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow row in ds.Tables[0].Rows)
        {
            if (userid.Equals(row["userid"].ToString()))
                s += "<option value=\"" + row["userid"].ToString() + "\" selected='selected'>" + row["realname"].ToString() + "</option>";
            else
                s += "<option value=\"" + row["userid"].ToString() + "\">" + row["realname"].ToString() + "</option>";
        }
        return s;
    }
    public string getList()
    {
        string s = "";

        // The base filter keeps only rows with istongji=1 and issend equal to 2 or 4, the two
        // values that the row loop labels below.
        string strWhere = " (istongji=1 and (issend=2 or issend=4)) ";
        UserBLL userRes = new UserBLL();
        if (u.usertype == UserType.business)
            strWhere += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        else if (u.usertype == UserType.finance)
            strWhere += " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")";
        else if (u.usertype == UserType.service)
            strWhere += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        else if (u.usertype == UserType.manager)
            strWhere += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        string userid = Request["userid"];
        long userIdValue;
        // A userid or taskid is added only if it parses as a long, so a non-numeric value is
        // ignored rather than causing an error.
        if (!String.IsNullOrEmpty(userid) && long.TryParse(userid, out userIdValue))
            strWhere += " and userid=" + userIdValue;
        TaskID = Request["taskid"];
        long taskIdValue;
        if (!String.IsNullOrEmpty(TaskID) && long.TryParse(TaskID, out taskIdValue))
            strWhere += " and TaskID=" + taskIdValue;
        starttime = Request["starttime"];
        endtime = Request["endtime"];
        // Single quotes are doubled so the value stays inside its SQL string literal.
        if (!String.IsNullOrEmpty(starttime))
            strWhere += " and createtime>='" + starttime.Replace("'", "''") + "'";
        else
        {
            // With no starttime, the window opens at 00:00:00 today, and with no endtime it closes
            // at the current time. Both defaults are written back to the properties so they appear
            // in the pager links.
            starttime = System.DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
            strWhere += " and createtime>='" + starttime + "'";
        }
        if (!String.IsNullOrEmpty(endtime))
            strWhere += " and createtime<='" + endtime.Replace("'", "''") + "'";
        else
        {
            endtime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            strWhere += " and createtime<='" + endtime + "'";
        }
        company = Request["company"];
        if (!String.IsNullOrEmpty(company))
            strWhere += " and company like '%" + company.Replace("'", "''") + "%'";
        string columns = "*";
        string orderStr = "order by taskid desc";
        TaskBLL batBLL = new TaskBLL();
        // The page number falls back to 1 when the "page" value is missing or not a number.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        int i;
        // The out parameter i receives the total number of matching records, which the pager uses.
        List<parenttask> batlist = batBLL.GetPageParentTaskLogList(pageSize, PageIndex, strWhere, columns, out i, orderStr);
        if (batlist != null && batlist.Count > 0)
        {
            string chongxin = "";
            foreach (parenttask bat in batlist)
            {
                chongxin = "";
                if (bat.issend == 2)
                    chongxin = "自动完成";
                else if (bat.issend == 4)
                    chongxin = "手动完成";
                // Each row has six cells, matching colspan='6' on the empty-result row; the three
                // count cells link to status.aspx with the status values 10, 0 and 20.
                s += "<TR><td style='padding-left:5px;'>" + bat.taskID + "(" + chongxin + ")</td>";
                s += "<td><a href='status.aspx?taskid=" + bat.taskID + "'>" + bat.msgCount + "</a></td>";
                s += "<td><a href='status.aspx?status=10&taskid=" + bat.taskID + "'>" + bat.returnsuccess + "</a></td><td><a href='status.aspx?status=0&taskid=" + bat.taskID + "'>" + bat.noreturn + "</a></td><td><a href='status.aspx?status=20&&taskid=" + bat.taskID + "'>" + bat.returnfail + "</a></td><td>" + bat.startTime + "</td>";
                s += "</TR>";
            }
        }
        else
        {
            s += "<TR><td colspan='6' style='padding-left:5px;'>暂无统计信息</td></TR>";
        }
        // Reads the same "page" value again and passes it to PageShow together with PageIndex.
        int page1 = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        RecordCount = i;
        // Every filter is URL-encoded into the pager query string, with null becoming empty. Here
        // userid is the raw request value, not the parsed number.
        pageStr = MyPage.PageShow(pageSize, RecordCount, page1, PageIndex, "endtime=" + HttpUtility.UrlEncode(endtime ?? "") + "&starttime=" + HttpUtility.UrlEncode(starttime ?? "") + "&taskid=" + HttpUtility.UrlEncode(TaskID ?? "") + "&userid=" + HttpUtility.UrlEncode(userid ?? "") + "&company=" + HttpUtility.UrlEncode(company ?? ""), "", "", "个信息");
        return s;
    }

}
