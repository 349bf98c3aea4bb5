/*
 * Lists parent voice tasks with status 1, limited to the logged-in user's role, and lets a
 * top-level account stop or finish selected tasks through the action and taskid request values. On
 * a first request Page_Load checks the session and right 102, then runs the chosen action. Each
 * action writes an alert script and ends the response; otherwise getList renders the table rows
 * into ViewState and fills pageStr for paging. Finishing marks parent and pending sub-tasks
 * complete and bulk-inserts generated call records for every valid mobile of the pending
 * sub-tasks. Field u is read by finishTask, stopTask, getUser and getList, so Page_Load must
 * assign it before any of them runs.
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
using System.Text;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Web.Profile;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Xml.Serialization;

public class _vmsparentzztask : Common.Base, IRequiresSessionState
{
    /// <summary>
    /// Session user, assigned only inside Page_Load's first-request branch; null on postbacks.
    /// </summary>
    public user u;
    /// <summary>
    /// Passed by ref to GetPageParentList, which fills it with the total number of matching tasks
    /// for the pager.
    /// </summary>
    private int recordCount = 0;
    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["userinfo"] == null)
            {
                // A missing session sends the request to session.aspx before anything reads u.
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Without right 102 the user gets an alert and a redirect to Default.aspx, and
            // Response.End stops the page before any action or listing.
            if (!checkright(102))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            // Appending "" turns a missing action into an empty string, so the Equals calls below
            // cannot hit a null.
            string action = Request["action"] + "";
            // Only accounts whose parentuserid is 0 can stop or finish; for others the action is
            // ignored and the list is shown.
            if (u.parentuserid == 0)
            {
                if (action.Equals("stop"))
                {
                    stopTask(Request["taskid"]);
                }
                else if (action.Equals("finish"))
                {
                    finishTask(Request["taskid"]);
                }
            }
            // Both actions end the response, so this line runs only when no action was taken.
            // Postbacks skip it and rely on the stored ViewState.
            ViewState.Add("taskList", getList());
        }
    }
    /// <summary>
    /// taskid is a comma-separated id list such as "12,15", normally the checked boxes rendered by
    /// getList.
    /// </summary>
    public void finishTask(string taskid)
    {
        string[] arr = taskid.Split(',');
        // Each piece is parsed and rejoined, so "12, 15" becomes "12,15". Any non-numeric piece
        // throws a FormatException before any update runs.
        string ids = string.Join(",", Array.ConvertAll(arr, s => int.Parse(s).ToString()));
        // Parent tasks become status 4 with success equal to TotalCount, limited by the clause
        // that userScope appends.
        new BLL.InterfaceBLL().Update("update tbl_vms_task set status=4,success=TotalCount where taskid in(" + ids + ")" + userScope());
        //完成任务时，需要将发送未成功部分生成发送记录
        if (arr != null && arr.Length > 0)
        {
            foreach (string id in arr)
            {
                Model.vmsparenttask task = new VmsParentTaskBLL().GetModel(int.Parse(id));
                //获取未完成子任务
                List<Model.vmstask> vmstasks = new BLL.VMSTaskBLL().GetModelList(" status=0 and taskid=" + id + userScope());
                // Only sub-tasks still at status 0 get generated records; finished or stopped ones
                // are skipped.
                if (vmstasks != null && vmstasks.Count > 0)
                {
                    foreach (Model.vmstask vmstask in vmstasks)
                    {
                        // Line breaks become commas and runs of commas are collapsed, e.g.
                        // "a\r\n\r\nb" → "a,,b" → "a,b". Any empty entries left over fail the
                        // IsMobile check below.
                        string mobiles = vmstask.Mobiles.Replace("\r\n", ",").Replace(",,,", ",").Replace(",,", ",");
                        string[] mobileArr = mobiles.Split(',');
                        // Every generated record is timed from the parent task's SendTime, not
                        // from the current clock.
                        DateTime nowdt = task.SendTime;
                        DataTable dtable = GetTableSchema();
                        // Integer division by 7, e.g. day 15 of the year gives week index 2.
                        int weekindex = nowdt.DayOfYear / 7;
                        for (int i = 1; i <= mobileArr.Length; i++)
                        {
                            bool ismobile = DataValidate.IsMobile(mobileArr[i - 1]);
                            if (ismobile)
                            {
                                DataRow dr = dtable.NewRow();
                                dr["WeekIndex"] = weekindex;
                                dr["UserID"] = task.UserID;
                                dr["InterfaceID"] = task.Interfaceid;
                                dr["TaskName"] = task.TaskName;
                                dr["Mobile"] = mobileArr[i - 1];
                                dr["CallingMobile"] = task.CallingMobile;
                                dr["TaskID"] = task.TaskID;
                                dr["Status"] = 0;

                                // Random.Next excludes its upper bound, so the start offset is
                                // 1–119 seconds and the call length is 1–24. With offset 30 and
                                // length 10, StartTime is SendTime+30s and EndTime is
                                // SendTime+40s.
                                Random rd = new Random(DateTime.Now.Millisecond);
                                int startoffset = rd.Next(1, 120);
                                int calltime = rd.Next(1, 25);
                                //通话时长
                                dr["StartTime"] = nowdt.AddSeconds(startoffset);
                                dr["EndTime"] = nowdt.AddSeconds(startoffset + calltime);
                                // Calltime and FeeTime carry the same length, and ReportTime below
                                // equals EndTime.
                                dr["Calltime"] = calltime;
                                dr["FeeTime"] = calltime;
                                dr["Deductflag"] = 1;
                                dr["SubmitTime"] = nowdt;
                                dr["SubmitErrorCode"] = "";
                                dr["ReportTime"] = nowdt.AddSeconds(startoffset + calltime);
                                dr["ReportErrorCode"] = "";

                                dtable.Rows.Add(dr);
                            }
                        }
                        //插入发送记录
                        SqlBulkCopy sqlBC = new SqlBulkCopy(PubConstant.ConnectionString);
                        sqlBC.DestinationTableName = "tbl_vms_log";
                        // SqlBulkCopy built from a connection string opens its own connection.
                        // With no ColumnMappings, columns go by position, so GetTableSchema's
                        // order must match tbl_vms_log.
                        sqlBC.BatchSize = dtable.Rows.Count;
                        SqlConnection sqlConn = new SqlConnection(PubConstant.ConnectionString);
                        sqlConn.Open();

                        // WriteToServer is called only when at least one valid mobile produced a
                        // row.
                        if (dtable != null && dtable.Rows.Count != 0)
                        {
                            sqlBC.BulkCopyTimeout = 300;
                            sqlBC.WriteToServer(dtable);
                        }

                        sqlBC.Close();
                        sqlConn.Close();
                    }
                }
            }
        }
        // This must follow the loop above, because the loop selects sub-tasks with status 0.
        // Updating them to 3 first would leave nothing to generate records for.
        new BLL.InterfaceBLL().Update("update tbl_vms_sub_task set status=3,success=TotalCount where status=0 and taskid in(" + ids + ")" + userScope());
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "完成任务" + taskid;
        log.userid = u.userid;
        // The log entry stores the raw taskid string as received, with the caller's IP and user
        // id.
        new BLL.LogBLL().Add(log);

        StringBuilder strb = new StringBuilder();
        strb.Append("<script language='javascript'>");
        strb.AppendFormat("alert('{0}');", "完成任务！");
        strb.AppendFormat("location.href='{0}'", "vmsparentzztask.aspx");
        strb.Append("</script>");
        Response.Write(strb.ToString());
        // Response.End aborts the request, so Page_Load never reaches getList after a finish.
        Response.End();
    }
    /// <summary>
    /// Builds an empty table whose column order defines the bulk copy's positional mapping. The
    /// leading ID column is left null in every row. finishTask writes "UserID" into the "Userid"
    /// column, which works because DataRow name lookup falls back to a case-insensitive match.
    /// </summary>
    private static DataTable GetTableSchema()
    {
        DataTable dt = new DataTable();
        DataColumnCollection dc = dt.Columns;
        dc.AddRange(new DataColumn[]{
                                            new DataColumn("ID", System.Type.GetType("System.Int32")),
                                            new DataColumn("WeekIndex", System.Type.GetType("System.Int32")),
                                            new DataColumn("Userid", System.Type.GetType("System.Int32")),
                                            new DataColumn("InterfaceID", System.Type.GetType("System.Int32")),
                                            new DataColumn("TaskName", System.Type.GetType("System.String")),
                                            new DataColumn("Mobile", System.Type.GetType("System.String")),
                                            new DataColumn("CallingMobile", System.Type.GetType("System.String")),
                                            new DataColumn("TaskID", System.Type.GetType("System.Int32")),
                                            new DataColumn("Status", System.Type.GetType("System.Int32")),
                                            new DataColumn("StartTime", System.Type.GetType("System.DateTime")),
                                            new DataColumn("EndTime", System.Type.GetType("System.DateTime")),
                                            new DataColumn("Calltime", System.Type.GetType("System.Int32")),
                                            new DataColumn("FeeTime", System.Type.GetType("System.Int32")),
                                            new DataColumn("Deductflag", System.Type.GetType("System.Int32")),
                                            new DataColumn("SubmitTime", System.Type.GetType("System.DateTime")),
                                            new DataColumn("SubmitErrorCode", System.Type.GetType("System.String")),                                            
                                            new DataColumn("ReportTime", System.Type.GetType("System.DateTime")),
                                            new DataColumn("ReportErrorCode", System.Type.GetType("System.String"))
            });
        return dt;
    }
    public void stopTask(string taskid)
    {
        // The stop is logged before any id is parsed or checked, so a failing or out-of-scope id
        // still leaves a log entry.
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "终止任务" + taskid;
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        string[] arr = taskid.Split(',');
        if (arr != null && arr.Length > 0)
        {
            foreach (string id in arr)
            {
                Model.vmsparenttask task = new VmsParentTaskBLL().GetModel(int.Parse(id));
                int success = 0;
                // Each id is stopped only if taskInScope accepts it for tbl_vms_task under the
                // current userScope clause. The success value filled by StopZZVMSTask is not used
                // afterward.
                if (taskInScope("tbl_vms_task", int.Parse(id), userScope()))
                    new VmsParentTaskBLL().StopZZVMSTask(int.Parse(id), task.UserID, ref success);
            }
        }

        StringBuilder strb = new StringBuilder();
        strb.Append("<script language='javascript'>");
        strb.AppendFormat("alert('{0}');", "终止任务！");
        strb.AppendFormat("location.href='{0}'", "vmsparentzztask.aspx");
        strb.Append("</script>");
        Response.Write(strb.ToString());
        // Ends the response like finishTask does, so the list is not rebuilt in this request.
        Response.End();
    }
    /// <summary>
    /// Builds option tags for the users visible to the current role, marking as selected the one
    /// whose id equals the userid request value.
    /// </summary>
    private string getUser()
    {
        string userid = Request["userid"];
        if (string.IsNullOrEmpty(userid))
        {
            userid = "";
        }
        string strWhere = " 1=1 ";
        BLL.UserBLL bll2 = new BLL.UserBLL();
        // Business, service and manager users see only users linked to them through the matching
        // column. Finance users and any other type keep the bare "1=1" filter and see all users.
        if (u.usertype == UserType.business)
        {
            strWhere += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype != UserType.finance)
        {
            if (u.usertype == UserType.service)
            {
                strWhere += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
            }
            else if (u.usertype == UserType.manager)
            {
                strWhere += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
            }
        }
        BLL.UserBLL userbll = new BLL.UserBLL();
        string useroption = "<option value=''>全部</option>";
        DataSet dset = userbll.GetList(strWhere);
        // A null result or one with no tables yields a single placeholder option. An empty table
        // instead yields only the "all" option.
        if (dset == null || dset.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow dr in dset.Tables[0].Rows)
        {
            if (userid.Equals(dr["userid"].ToString()))
            {
                useroption += "<option value=\"" + dr["userid"].ToString() + "\" selected='selected'>" + dr["account"].ToString() + "：" + dr["company"].ToString() + "</option>";
            }
            else
            {
                useroption += "<option value=\"" + dr["userid"].ToString() + "\">" + dr["account"].ToString() + "：" + dr["company"].ToString() + "</option>";
            }
        }
        return useroption;
    }
    #region 分页
    /// <summary>
    /// Fixed page size of 30 rows, used by both the paged query and the pager.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    private string _pageStr = "";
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
    #endregion
    #region 列表
    /// <summary>
    /// Returns the table-body rows for parent tasks with status 1. As a side effect it sets
    /// PageIndex, RecordCount, account and pageStr.
    /// </summary>
    public string getList()
    {
        string myTr = "";
        // Role scoping below repeats getUser's rules, so the visible tasks and the user list stay
        // consistent.
        string strWhere = "( status=1) ";
        BLL.UserBLL bll2 = new BLL.UserBLL();
        if (u.usertype == UserType.business)
        {
            strWhere += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype != UserType.finance)
        {
            if (u.usertype == UserType.service)
            {
                strWhere += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
            }
            else if (u.usertype == UserType.manager)
            {
                strWhere += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
            }
        }
        // The account filter is matched with LIKE, with single quotes doubled inside the literal.
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            strWhere += " and userid in (select userid from tbl_user where account like '%" + account.Replace("'", "''") + "%')";
        }
        string userid = Request["userid"];
        int useridValue;
        // The userid filter applies only when the value parses as an integer; otherwise it is
        // ignored.
        if (!string.IsNullOrEmpty(userid) && int.TryParse(userid, out useridValue))
        {
            strWhere += " and userid=" + useridValue;
        }
        string strOrder = "order by taskid desc";
        string fieldOrder = "*";
        BLL.VmsParentTaskBLL bll = new BLL.VmsParentTaskBLL();
        // A missing or invalid page value falls back to page 1.
        this.PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model.vmsparenttask> vmstasklist = bll.GetPageParentList(pageSize, PageIndex, strWhere, fieldOrder, ref recordCount, strOrder);
        if (vmstasklist != null && vmstasklist.Count > 0)
        {
            foreach (Model.vmsparenttask task in vmstasklist)
            {
                string sendTime = task.SendTime.ToString();
                // A SendTime whose text contains "1900-1-1" is shown as the immediate-send label.
                // This text test depends on how the current culture formats the date.
                if (string.IsNullOrEmpty(sendTime) || sendTime.Equals("1900-1-1") || sendTime.Equals("1900-1-1 00:00:00") || sendTime.IndexOf("1900-1-1") != -1)
                {
                    sendTime = "立即发送";
                }
                // The checkbox value is TaskID, which the page posts back as taskid for stop and
                // finish. Account and TaskName are HTML-encoded.
                myTr += "<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + task.TaskID + "' /> " + task.TaskID + "</td><td>" + HttpUtility.HtmlEncode(task.Account) + "</td><td>" + task.Priority + "</td><td>" + task.TotalCount + "</td><td><font color='#ff9900'>" + task.CreateTime + "</font></td><td><font color='#ff9900'>" + sendTime + "</font></td><td>" + HttpUtility.HtmlEncode(task.TaskName) + "</td>";
                myTr += "<td>";
                // Each link or player is rendered only if the user holds its own right number.
                if (checkright(1024))
                {
                    myTr += " <a href='vmssubdftask.aspx?taskid=" + task.TaskID + "'>子任务</a> |";
                }
                if (checkright(219))
                {
                    myTr += " <a href='#' onclick=\"getmobiles('查看号码','vmsgetMobiles.aspx?taskid=" + task.TaskID + "');return false;\">查看号码</a> |";
                }
                if (checkright(1034))
                {
                    // A path ending in ".mp3" gets the dewplayer object; any other extension gets
                    // the wavplayer embed.
                    if (task.FileRelativePath.Substring(task.FileRelativePath.Length - 4, 4) == ".mp3")
                    {
                        myTr += " <object type='application/x-shockwave-flash' data='dewplayer.swf?mp3=" + task.FileRelativePath + "' width='60' height='20' id='dewplayer'><param name='wmode' value='transparent' /><param name='movie' value='dewplayer.swf?mp3=" + task.FileRelativePath + "' /></object> ";
                    }
                    else
                    {
                        myTr += " <object classid='clsid:d27cdb6e-ae6d-11cf-96b8-444553540000' width='18' height='18' id='audio" + task.TaskID + "' align='middle'><embed src='wavplayer.swf?gui=mini&h=38&w=38&sound=" + task.FileRelativePath + "' bgcolor='#ffffff' width='18' height='18' allowScriptAccess='always' type='application/x-shockwave-flash' pluginspage='http://www.macromedia.com/go/getflashplayer' /></object> ";
                    }
                }
                myTr += "</td>";
                myTr += "</TR>";
            }
        }
        else
        {
            // Shown when the page query returns null or no tasks.
            myTr += "<TR><td colspan='12'>暂无任务</td></TR>";
        }
        // The returned markup ends by closing tbody and table, so it must be placed after their
        // opening tags.
        myTr += "</TBODY></TABLE>";
        //统计计数
        RecordCount = recordCount;
        int requestedPage = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        // The account filter is passed into the pager links so paging keeps it. A null pager
        // result is stored as an empty string.
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, requestedPage, PageIndex, "account=" + account, "", "", "个任务信息") ?? "";
        return myTr;
    }
    private string _account;
    public string account
    {
        get
        {
            return _account;
        }
        set
        {
            _account = value;
        }
    }
    #endregion

}
