/*
 * Lists SMS task log rows from tbl_sms_task_log for the signed-in user's scope as a paged HTML
 * table in which each row is an editable form, and applies the edits and deletes those forms send
 * back. Page_Load checks the session and the checkright(236) test, then stores the session user in
 * u. When the action parameter asks for it, Page_Load runs editTask or delTask; each writes a log
 * entry and ends the response with a script that alerts and reloads this page with the filters.
 * Otherwise getList builds the rows from the request filters, fills the filter properties,
 * RecordCount and pageStr as it goes, and Page_Load stores the markup in ViewState. Rows are
 * identified by taskid plus WeekIndex, so edits and deletes first load the stored row to learn its
 * current WeekIndex.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Model;
using Common;
using System.Text;
using System.Web.Profile;
using System.Web.Security;

public partial class _parenttaskEdit : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Session user, set in Page_Load before editTask, delTask or getList run; all three
    /// dereference it, so calling them before it is set throws a NullReferenceException.
    /// </summary>
    public user u;
    /// <summary>
    /// Backing store for RecordCount; getList sets it to the total number of matching rows across
    /// all pages.
    /// </summary>
    private int recordCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The row forms built by getList have no method attribute, so browsers submit them as GET
        // requests without view state, and ASP.NET does not treat those as postbacks. That is why
        // edit and delete are dispatched inside this branch.
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                // With no session user, control passes to session.aspx and nothing below runs.
                Server.Transfer("session.aspx");
                Response.End();
            }
            // When checkright rejects the request, the response becomes a script that alerts and
            // sends the browser to Default.aspx, and Response.End stops the page there.
            if (!checkright(236))
            {
                StringBuilder strb = new StringBuilder();
                strb.Append("<script language='javascript' defer>");
                strb.AppendFormat("alert('{0}');", "无访问权限");
                strb.AppendFormat("location.href='{0}'", "Default.aspx");
                strb.Append("</script>");
                Response.Write(strb.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action)) { action = ""; }
            if (action.Equals("edit"))
            {
                editTask();
            }
            if (action.Equals("del"))
            {
                delTask();
            }
            ViewState["taskList"] = getList();
        }
    }
    public void editTask()
    {
        // taskid_1 names the row being saved; int.Parse on the next lines throws if it is missing
        // or not an integer.
        string taskid = Request["taskid_1"];
        TaskBLL taskBll = new TaskBLL();
        // The stored row is read here only for its WeekIndex, which the update's where clause
        // needs.
        parenttask m = taskBll.GetParentLogModel(int.Parse(taskid));
        string issend = Request["issend_1"];
        string msgCount = Request["msgCount_1"];
        string num = Request["num_1"];
        string errnum = Request["errnum_1"];
        string BlackNum = Request["BlackNum_1"];
        string klnum = Request["klnum_1"];
        string ydnum = Request["ydnum_1"];
        string dxnum = Request["dxnum_1"];
        string ltnum = Request["ltnum_1"];
        string startTime = Request["startTime_1"];
        string createTime = Request["createTime_1"];
        string msgContent = Request["msgContent_1"];
        // createTime must parse or this throws. The week index is DayOfYear / 7 with integer
        // division: day 10 gives 1, and day 366 gives 52. getList uses the same formula, so its
        // filters find the row again.
        DateTime time = DateTime.Parse(createTime);
        int weekIndex = time.DayOfYear / 7;
        // Each numeric field goes through int.Parse, so one non-integer value throws before any
        // SQL runs, and the text fields go through safeSql. The where clause matches the old
        // WeekIndex while the set clause writes the new one, so moving createTime into another
        // week also moves the row's WeekIndex.
        string sql = "update tbl_sms_task_log set issend=" + int.Parse(issend) + ",msgCount=" + int.Parse(msgCount) + ",num=" + int.Parse(num) + ",errnum=" + int.Parse(errnum) + ",BlackNum=" + int.Parse(BlackNum) + ",klnum=" + int.Parse(klnum) + ",ydnum=" + int.Parse(ydnum) + ",dxnum=" + int.Parse(dxnum) + ",ltnum=" + int.Parse(ltnum) + ",startTime='" + safeSql(startTime) + "',createTime='" + safeSql(createTime) + "',msgContent='" + safeSql(msgContent) + "',WeekIndex=" + weekIndex + " where taskid=" + taskid + " and WeekIndex=" + m.WeekIndex;
        taskBll.executeSql(sql);
        //加入日志
        Log log = new Log();
        log.ip = Utils.GetIp();
        // The log text lists the submitted values in the same order as the update's set clause.
        log.content = "修改任务" + taskid + "，修改为:" + issend + "," + msgCount + "," + num + "," + errnum + "," + BlackNum + "," + klnum + "," + ydnum + "," + dxnum + "," + ltnum + "," + startTime + "," + createTime + "," + msgContent + ",";
        log.userid = u.userid;
        new LogBLL().Add(log);

        StringBuilder strb = new StringBuilder();
        strb.Append("<script language='javascript'>");
        strb.AppendFormat("alert('{0}');", "修改成功！");
        // The reload URL carries endtime, starttime, account, msgcontent and taskid from the row
        // form's hidden inputs, so the list reopens with the same filters. JavaScriptStringEncode
        // keeps quotes from breaking the script's string literal. Request name lookups ignore
        // case, so "TaskID" reads the same value as "taskid".
        strb.AppendFormat("location.href='{0}'", HttpUtility.JavaScriptStringEncode("parenttaskEdit.aspx?endtime=" + Request["endtime"] + "&starttime=" + Request["starttime"] + "&account=" + Request["account"] + "&msgcontent=" + Request["msgcontent"] + "&taskid=" + Request["TaskID"]));
        strb.Append("</script>");
        Response.Write(strb.ToString());
        Response.End();
    }
    public void delTask()
    {
        string taskid = Request["taskid_1"];
        TaskBLL taskBll = new TaskBLL();
        // As in editTask, the stored row is loaded only for its WeekIndex; the int.Parse here also
        // means taskid is integer text when it is put into the delete statement.
        parenttask m = taskBll.GetParentLogModel(int.Parse(taskid));
        string sql = "delete from tbl_sms_task_log where taskid=" + taskid + " and WeekIndex=" + m.WeekIndex;
        taskBll.executeSql(sql);
        //加入日志
        Log log = new Log();
        log.ip = Utils.GetIp();
        log.content = "删除任务" + taskid;
        log.userid = u.userid;
        new LogBLL().Add(log);

        StringBuilder strb = new StringBuilder();
        strb.Append("<script language='javascript'>");
        strb.AppendFormat("alert('{0}');", "删除成功！");
        // Same reload as after an edit. The delete link also sends userid and company, but only
        // these five filters are carried back.
        strb.AppendFormat("location.href='{0}'", HttpUtility.JavaScriptStringEncode("parenttaskEdit.aspx?endtime=" + Request["endtime"] + "&starttime=" + Request["starttime"] + "&account=" + Request["account"] + "&msgcontent=" + Request["msgcontent"] + "&taskid=" + Request["TaskID"]));
        strb.Append("</script>");
        Response.Write(strb.ToString());
        Response.End();
    }
    #region 属性
    /// <summary>
    /// Rows per page; it is passed to both the paging query and the pager.
    /// </summary>
    private int pageSize = 30;
    /// <summary>
    /// Default page, which getList replaces with the "page" parameter.
    /// </summary>
    private int pageIndex = 1;
    private string _company = "";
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
    private string _msgcontent = "";
    public string msgcontent
    {
        get { return _msgcontent; }
        set { _msgcontent = value; }
    }
    private string _starttime = "";
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    private string _endtime = "";
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    private string _account = "";
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    private string _pageStr = "";
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    private string _Taskid = "";
    public string TaskID
    {
        get { return _Taskid; }
        set { _Taskid = value; }
    }
    /// <summary>
    /// 记录总数
    /// </summary>
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    #endregion
    /// <summary>
    /// Builds option tags for the users linked to the current user through the tbl_user column that
    /// matches the user's type. Here finance users are filtered by financialuserid, unlike in
    /// getList. A null result or one with no tables returns a single placeholder option, while an
    /// empty table returns only the "全部" option.
    /// </summary>
    private string getUser()
    {
        string userid = Request["userid"];
        if (string.IsNullOrEmpty(userid)) { userid = ""; }
        //条件
        string where = " 1=1 ";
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
        else if (u.usertype == UserType.manager)
        {
            where += " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        UserBLL userBll = new UserBLL();
        string str = "<option value=''>全部</option>";
        DataSet ds = userBll.GetList(where);
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // An option is marked selected when its userid text equals the request's userid
            // exactly.
            if (userid.Equals(dr["userid"].ToString()))
            {
                str += "<option value=\"" + dr["userid"].ToString() + "\" selected='selected'>" + dr["account"].ToString() + "：" + dr["company"].ToString() + "</option>";
            }
            else
            {
                str += "<option value=\"" + dr["userid"].ToString() + "\">" + dr["account"].ToString() + "：" + dr["company"].ToString() + "</option>";
            }
        }
        return str;
    }
    /// <summary>
    /// 得到列表
    /// </summary>
    /// <returns></returns>
    public string getList()
    {
        // Builds the SQL filter from the user's scope and the request, fetches one page of tasks
        // and returns their row markup. Each filter value is also stored in its property so the
        // row forms, the delete links and the pager can repeat it.
        string s = "";
        string where = " 1=1 ";
        UserBLL userBLL = new UserBLL();
        // Business, service and manager users see their subordinates' tasks plus their own. The
        // finance branch adds nothing, and neither does any other user type, so those users see
        // every user's tasks.
        if (u.usertype == UserType.business)
        {
            where += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + " or userid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
        }
        else if (u.usertype == UserType.service)
        {
            where += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + " or userid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            where += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + " or userid=" + u.userid + ")";
        }
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            where += " and account='" + safeSql(account) + "'";
        }
        string userid = Request["userid"];
        if (!string.IsNullOrEmpty(userid))
        {
            where += " and userid=" + int.Parse(userid);
        }
        TaskID = Request["taskid"];
        if (!string.IsNullOrEmpty(TaskID))
        {
            where += " and TaskID=" + int.Parse(TaskID);
        }
        msgcontent = Request["msgcontent"];
        if (!string.IsNullOrEmpty(msgcontent))
        {
            where += " and msgcontent like '%" + safeSql(msgcontent) + "%'";
        }
        starttime = Request["starttime"];
        if (!string.IsNullOrEmpty(starttime))
        {
            where += " and createtime>='" + safeSql(starttime) + "'";
        }
        else
        {
            // With no start time given, the lower bound is today at 00:00:00.
            starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
            where += " and createtime>='" + starttime + "'";
        }
        // The start time is parsed here, so an unparsable starttime parameter throws.
        DateTime startDate = DateTime.Parse(starttime);
        int startWeek = startDate.DayOfYear / 7;
        string weekWhere = " and WeekIndex>=" + startWeek;

        endtime = Request["endtime"];
        if (!string.IsNullOrEmpty(endtime))
        {
            where += " and createtime<='" + safeSql(endtime) + "'";
        }
        else
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            where += " and createtime<='" + endtime + "'";
        }
        DateTime endDate = DateTime.Parse(endtime);
        int endWeek = endDate.DayOfYear / 7;
        // WeekIndex restarts every year, so week bounds are added only when both ends fall in the
        // same year. For example, start on day 3 (week 0) and end on day 20 (week 2) add WeekIndex
        // between 0 and 2. Across a year boundary, only the createtime bounds apply.
        if (endDate.Year == startDate.Year)
        {
            where += weekWhere + " and WeekIndex<=" + endWeek;
        }
        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            where += " and userid in (select userid from tbl_user where company like '%" + safeSql(company) + "%')";
        }

        string field = "*";
        string orderby = "order by taskid desc";
        TaskBLL taskBll = new TaskBLL();
        // StrToInt falls back to page 1 when the parameter is missing or unusable.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        int totalCount = 0;
        // totalCount receives the number of matching rows across all pages, not just this page.
        List<parenttask> taskList = taskBll.GetPageParentTaskLogList(this.pageSize, PageIndex, where, field, out totalCount, orderby);
        if (taskList != null && taskList.Count > 0)
        {
            foreach (parenttask m in taskList)
            {
                string shownStartTime = m.startTime;
                // The IndexOf test alone already covers both Equals tests. An empty start time, or
                // one containing "1900-1-1", is shown as createTime instead.
                if (string.IsNullOrEmpty(shownStartTime) || shownStartTime.Equals("1900-1-1") || shownStartTime.Equals("1900-1-1 00:00:00") || shownStartTime.IndexOf("1900-1-1") != -1)
                {
                    shownStartTime = m.createTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                // Each task gets its own form, which wraps two TR rows and closes after the
                // second. The hidden action=edit and taskid_1 inputs make a submit save only that
                // task, and the other hidden inputs carry the current filters and page.
                s += "<form action='parenttaskEdit.aspx' id='Form" + m.taskID + "'><TR><input type='hidden' name='action' value='edit'><input type='hidden' name='taskid_1' value='" + m.taskID + "'>";
                s = s + "<input type='hidden' name='account' value='" + HttpUtility.HtmlEncode(account) + "'>";
                s = s + "<input type='hidden' name='TaskID' value='" + HttpUtility.HtmlEncode(TaskID) + "'>";
                s = s + "<input type='hidden' name='msgcontent' value='" + HttpUtility.HtmlEncode(msgcontent) + "'>";
                s = s + "<input type='hidden' name='starttime' value='" + HttpUtility.HtmlEncode(starttime) + "'>";
                s = s + "<input type='hidden' name='endtime' value='" + HttpUtility.HtmlEncode(endtime) + "'>";
                s = s + "<input type='hidden' name='page' value='" + HttpUtility.HtmlEncode(HttpContext.Current.Request["page"]) + "'>";
                s = s + "<td style='padding-left:5px;'>" + m.taskID + "</td><td>" + HttpUtility.HtmlEncode(m.account) + "</td><td>" + HttpUtility.HtmlEncode(m.realname) + "</td><td>";

                // Only issend values 2 to 5 have options. For any other value none is marked
                // selected, so the browser shows the first option and saving writes 2.
                s += "<select name='issend_1'>";
                s += "<option value='2'";

                if (m.issend == 2)
                {
                    s += " selected ";
                }
                s += ">发送完成</option>";
                s += "<option value='3'";
                if (m.issend == 3)
                {
                    s += " selected ";
                }
                s += ">终止发送</option>";
                s += "<option value='4'";
                if (m.issend == 4)
                {
                    s += " selected ";
                }
                s += ">手动完成</option>";
                s += "<option value='5'";
                if (m.issend == 5)
                {
                    s += " selected ";
                }
                s += ">异常完成</option>";
                s += "</select></td>";

                int shownNum = 0;
                // A task with issend 3 shows num as 0, so saving that row stores num=0.
                if (m.issend == 3) { shownNum = 0; } else { shownNum = m.num; }
                s += "<td><input type='text' style='width:30px'  name='msgCount_1' value='" + m.msgCount + "'></td>";
                s += "<td><input type='text' style='width:30px' name='num_1' value='" + shownNum + "'></td>";
                s += "<td><input type='text' style='width:30px' name='errnum_1' value='" + m.errnum + "'></td>";
                s += "<td><input type='text' style='width:30px' name='BlackNum_1' value='" + m.BlackNum + "'></td>";
                s += "<td><input type='text' style='width:30px' name='klnum_1' value='" + m.klnum + "'></td>";
                s += "<td><input type='text' style='width:30px' name='ydnum_1' value='" + m.ydnum + "'></td><td><input type='text' style='width:30px' name='dxnum_1' value='" + m.dxnum + "'></td><td><input type='text' style='width:30px' name='ltnum_1' value='" + m.ltnum + "'></td>";

                // The start time shown may be the createTime fallback from above, and saving the
                // row writes whatever this field holds into startTime.
                s = s + "<td><input type='text' style='width:130px' name='startTime_1' value='" + HttpUtility.HtmlEncode(shownStartTime) + "'  onfocus=\"WdatePicker({skin:'whyGreen',dateFmt:'yyyy-MM-dd HH:mm:ss'})\" class=\"Wdate\"></td>";
                s = s + "<td><input type='text' style='width:130px' name='createTime_1' value='" + m.createTime.ToString("yyyy-MM-dd HH:mm:ss") + "' onfocus=\"WdatePicker({skin:'whyGreen',dateFmt:'yyyy-MM-dd HH:mm:ss'})\" class=\"Wdate\"></td>";
                s += "</TR>";
                // The delete link sends action=del with this task's id and the current filters,
                // including userid and company. The confirm dialog cancels navigation when
                // declined.
                s += "<TR><td colspan='15' align='right' style='text-align:right;'><textarea name='msgContent_1' rows='3' cols='130'>" + HttpUtility.HtmlEncode(m.msgContent) + "</textarea> <input type='submit' class='button'  name='sub' value='保存'> <a href='parenttaskEdit.aspx?action=del&taskid_1=" + m.taskID + "&endtime=" + HttpUtility.HtmlEncode(endtime) + "&starttime=" + HttpUtility.HtmlEncode(starttime) + "&account=" + HttpUtility.HtmlEncode(account) + "&msgcontent=" + HttpUtility.HtmlEncode(msgcontent) + "&taskid=" + HttpUtility.HtmlEncode(TaskID) + "&userid=" + HttpUtility.HtmlEncode(userid) + "&company=" + HttpUtility.HtmlEncode(company) + "' onclick='if(confirm(\"你确定要删除吗？该操作不可能撤销！\")){return true;} else{return false;}'>删除</a></td></TR></form>";
            }
          
        }
        else
        {
            s += "<TR><td colspan='15'>暂无任务</td></TR>";
        }
        RecordCount = totalCount;
        //生成页码
        int currentPage = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // The pager markup is appended to pageStr, and its links repeat the filter values as they
        // were read.
        this.pageStr += MyPage.PageShow(this.pageSize, RecordCount, currentPage, PageIndex, "endtime=" + endtime + "&starttime=" + starttime + "&account=" + account + "&msgcontent=" + msgcontent + "&taskid=" + TaskID + "&userid=" + userid + "&company=" + company, "", "", "个任务信息");
        return s;
    }
    private static string safeSql(string value)
    {
        // Doubling single quotes keeps the value inside a single-quoted SQL literal. A null input
        // returns null, which string concatenation renders as empty text.
        return value == null ? null : value.Replace("'", "''");
    }
}
