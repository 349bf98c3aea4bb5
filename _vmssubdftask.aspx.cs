/*
 * Code-behind for a page that lists the sub-tasks of one voice task and lets an authorised
 * top-level account finish or stop a sub-task. On the first, non-postback request, Page_Load
 * checks the session and the access right, then runs any requested action from the query string.
 * It then stores the HTML rows built by getList in ViewState. finishTask marks the sub-task and
 * its parent task, turns each logged handset number into a call-log row with randomized timings,
 * bulk-copies those rows, and records an operation log. getList pages through sub-tasks for the
 * parent id in "taskid" and fills pageStr and RecordCount for pagination.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using BLL;
using Model;
using System.Data.SqlClient;
using System.Data;

public partial class _vmssubdftask : Common.Base
{
    /// <summary>
    /// Session user; set in Page_Load before any action runs, and read by finishTask for the
    /// operation log.
    /// </summary>
    public Model.user u;
    private int recordCount;
    /// <summary>
    /// Fixed page size of 10 rows; pageIndex defaults to 1 and is replaced by the "page" query
    /// value in getList.
    /// </summary>
    int pageSize = 10;
    int pageIndex = 1;
    private string _pageStr = "";

    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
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

    /// <summary>
    /// 页面初始化
    /// </summary>
    protected void Page_Load(Object sender, System.EventArgs e)
    {
        // All work happens only on the initial request; postbacks skip both the actions and the
        // list rebuild.
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                // Without a session user the request is handed to session.aspx, and Response.End
                // stops this page from running further.
                Server.Transfer("session.aspx");
                Response.End();
                return;
            }

            // Right 1016 gates the whole page. On failure a script alerts and redirects to
            // Default.aspx, and Response.End stops processing before any action or listing.
            if (!this.checkright(1016))//无权限
            {
                StringBuilder sb1 = new StringBuilder();
                sb1.Append("<script language='javascript' defer>");
                sb1.AppendFormat("alert('{0}');", "无访问权限");
                sb1.AppendFormat("location.href='{0}'", "Default.aspx");
                sb1.Append("</script>");
                Response.Write(sb1.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            // Cast is safe to reach only because the null session case was already ended above.
            u = (Model.user)Session["userinfo"];

            //执行操作
            String postAction = Request["action"];
            // A missing action becomes "", so the Equals calls below never see null.
            if (String.IsNullOrEmpty(postAction))
            {
                postAction = "";
            }

            // Only accounts with no parent user (parentuserid 0) may finish or stop; each action
            // also needs its own right (1012 finish, 1013 stop).
            if (u.parentuserid == 0)
            {
                if (postAction.Equals("finish") && this.checkright(1012))
                {
                    finishTask(Request["taskid"]);
                }
                else if (postAction.Equals("stop") && this.checkright(1013))
                {
                    stopTask(Request["taskid"]);
                }
            }
            // The list is rebuilt after the action only when the action did not end the response;
            // both actions call Response.End.
            this.ViewState["taskList"] = getList();
        }
    }

    /// <summary>
    /// 完成任务
    /// </summary>
    /// <param name="taskid"></param>
    public void finishTask(String taskid)
    {
      
        // The sub-task is identified by "subtaskid" from the request and the parent by "taskid".
        // The taskid parameter itself is only used in the log text.
        Model.vmstask modelTask = new VMSTaskBLL().GetModel(int.Parse(Request["subtaskid"]));
        Model.vmsparenttask modelParentTask = new VmsParentTaskBLL().GetModel(int.Parse(Request["taskid"]));

        // 更新子任务状态为完成
        new InterfaceBLL().Update("update tbl_vms_sub_task set status=3 where SubTaskID=" + int.Parse(Request["subtaskid"]) + "");

       //是否存在其他有效拨打子任务
        bool hideOtherTask = new VmsParentTaskBLL().isExistOtherTask(int.Parse(Request["taskid"]), int.Parse(Request["subtaskid"]) );

        //如果有，更新父任务状态为继续任务
        if (hideOtherTask)
        {
            // Another active sub-task exists, so the parent returns to status 0; otherwise it is
            // set to 2.
            new TaskBLL().UpdateSql("update tbl_vms_task set status=0 where taskid=" + int.Parse(Request["taskid"]) + "");
        }
        //如果没有，就更新父任务状态为完成
        else
        {
            new TaskBLL().UpdateSql("update tbl_vms_task set status=2 where taskid=" + int.Parse(Request["taskid"]) + "");
        }

        // 写入VMS通话记录
        string[] mobilearr;
        // Line breaks become commas and runs of commas collapse. For example, "a\r\nb,,c" becomes
        // "a,b,c".
        string mobiles = modelTask.Mobiles.Replace("\r\n", ",").Replace(",,,", ",").Replace(",,", ",");

        // Numbers listed in the parent task's DeductMobiles are excluded from the generated call
        // log.
        Common.MobileSet deductMobiles = new Common.MobileSet();
        deductMobiles.FromString(modelParentTask.DeductMobiles);

        mobilearr = mobiles.Split(",".ToCharArray());

        DateTime sendtime = modelTask.SendTime; // 实际提交时间
        System.Data.DataTable dtdt = GetTableSchema();

        // Week bucket is integer DayOfYear / 7. For example, day 10 gives week 1 and day 6 gives
        // week 0.
        int weekidx = (sendtime.DayOfYear / 7); // 周数
        // The loop is 1-based, so every access uses j - 1. Entries that fail IsMobile, including
        // any empty entries, produce no row.
        for (int j = 1; j <= mobilearr.Length; j++)
        {
            bool isHandset = Common.DataValidate.IsMobile(mobilearr[j - 1]); // 判断是否手机号
            bool isExists = deductMobiles.Contains(mobilearr[j - 1]); // 判断是否为扣除号码, TRUE为扣除

            if (isHandset && !isExists) // 如果非扣除号码，则写入日志库
            {
                DataRow dr = dtdt.NewRow();
                dr["WeekIndex"] = weekidx;
                dr["UserID"] = modelTask.UserID;
                dr["InterfaceID"] = modelTask.InterfaceId;
                dr["TaskName"] = modelTask.TaskName;
                dr["Mobile"] = mobilearr[j - 1];
                dr["CallingMobile"] = modelTask.CallingMobile;
                dr["TaskID"] = modelTask.TaskID;
                dr["Status"] = 0;

                Random rand = new Random(DateTime.Now.Millisecond);
                // Next's upper bound is exclusive, so r1 is 1–119 seconds of delay and r2 is 1–24
                // seconds of call length.
                int r1 = rand.Next(1, 120); // 延后2分钟内
                int r2 = rand.Next(1, 25); // 1-24秒的通话时间
                // With r1 = 30 and r2 = 10, StartTime is sendtime+30s, EndTime and ReportTime are
                // sendtime+40s, and Calltime/FeeTime are 10.
                dr["StartTime"] = sendtime.AddSeconds(r1); // 随机延时2分钟内
                dr["EndTime"] = sendtime.AddSeconds(r1 + r2); // 随机通话1-24秒
                dr["Calltime"] = r2;
                dr["FeeTime"] = r2;
                dr["Deductflag"] = 1;
                dr["SubmitTime"] = sendtime;
                dr["SubmitErrorCode"] = "";
                dr["ReportTime"] = sendtime.AddSeconds(r1 + r2); // 报告时间
                dr["ReportErrorCode"] = "";
                dtdt.Rows.Add(dr);
            }
        }

        // SqlBulkCopy maps DataTable columns to tbl_vms_log by ordinal position, so the column
        // order in GetTableSchema must match the table.
        SqlBulkCopy bcp = new SqlBulkCopy(PubConstant.ConnectionString); // 写入通话记录
        bcp.DestinationTableName = "tbl_vms_log";

        // The batch size equals the row count, so all rows go in one batch.
        bcp.BatchSize = dtdt.Rows.Count;

        SqlConnection conn = new SqlConnection(PubConstant.ConnectionString);
        conn.Open();

        // WriteToServer runs only when at least one row was generated; an empty table skips the
        // copy.
        if (dtdt != null && dtdt.Rows.Count != 0)
        {
            bcp.BulkCopyTimeout = 300;//修改为5分钟
            bcp.WriteToServer(dtdt);
        }
        // The bulk copy owns its own connection built from the connection string; both objects are
        // closed here.
        bcp.Close();
        conn.Close();

        //添加操作日志
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "完成任务" + taskid;
        log.userid = u.userid;
        new LogBLL().Add(log);
        // The script alerts and sends the browser to the parent task list. Response.End means
        // Page_Load's list rebuild does not run.
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript'>");
        sb.AppendFormat("alert('{0}');", "完成任务！");
        sb.AppendFormat("location.href='{0}'", "vmsparentdftask.aspx");
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();

    }

    // 返回空白通话表结构
    private static System.Data.DataTable GetTableSchema()
    {
        // Empty table whose columns mirror the log table layout; finishTask fills rows and never
        // sets ID.
        System.Data.DataTable dt = new System.Data.DataTable();
        System.Data.DataColumnCollection dataColumnCollection = dt.Columns;

        // Column order matters for the positional bulk-copy mapping described in finishTask.
        System.Data.DataColumn[] commonColumns = { 
                                                   new System.Data.DataColumn("ID",System.Type.GetType("System.Int32")),
                                                   new System.Data.DataColumn("WeekIndex",System.Type.GetType("System.Int32")),
                                                   new System.Data.DataColumn("Userid",System.Type.GetType("System.Int32")),
                                                   new System.Data.DataColumn("InterfaceID",System.Type.GetType("System.Int32")),
                                                   new System.Data.DataColumn("TaskName",System.Type.GetType("System.String")),
                                                   new System.Data.DataColumn("Mobile", System.Type.GetType("System.String")),
                                                   new System.Data.DataColumn("CallingMobile", System.Type.GetType("System.String")),
                                                   new System.Data.DataColumn("TaskID",System.Type.GetType("System.Int32")),
                                                   new System.Data.DataColumn("Status",System.Type.GetType("System.Int32")),
                                                   new System.Data.DataColumn("StartTime", System.Type.GetType("System.DateTime")),
                                                   new System.Data.DataColumn("EndTime", System.Type.GetType("System.DateTime")),
                                                   new System.Data.DataColumn("Calltime", System.Type.GetType("System.Int32")),
                                                   new System.Data.DataColumn("FeeTime", System.Type.GetType("System.Int32")),
                                                   new System.Data.DataColumn("Deductflag", System.Type.GetType("System.Int32")),
                                                   new System.Data.DataColumn("SubmitTime",System.Type.GetType("System.DateTime")),
                                                   new System.Data.DataColumn("SubmitErrorCode",System.Type.GetType("System.String")),
                                                   new System.Data.DataColumn("ReportTime",System.Type.GetType("System.DateTime")),
                                                   new System.Data.DataColumn("ReportErrorCode",System.Type.GetType("System.String"))
                                        
                                                };
        dataColumnCollection.AddRange(commonColumns);
        return dt;
    }
    public void stopTask(string taskid)
    {
        // Status 4 is the stopped state shown by getList. The sub-task id is passed as a SQL
        // parameter.
        DbHelperSQL.ExecuteSql("update tbl_vms_sub_task set status=4 where SubTaskID=@subtaskid", new SqlParameter("@subtaskid", int.Parse(Request["subtaskid"])));
        // Parsing taskid as int throws on non-numeric input before any redirect script is written.
        // On success it returns to this page filtered to the same parent.
        Response.Write("<script language='javascript'>alert('终止子任务成功！');location.href='vmssubdftask.aspx?taskid=" + int.Parse(taskid) + "'</script>");
        Response.End();
    }
    /// <summary>
    /// Builds table rows as one HTML string and sets RecordCount and pageStr as side effects, so it
    /// must run before the page renders those properties.
    /// </summary>
    public string getList()
    {
        string str = "";
       
        string strwhere = " 1=1 ";
        string td = "";
        string priority = ""; // 优先级
        int total = 0;
        // An unparsable taskid converts to 0, filtering on taskid=0. A missing one leaves the
        // filter at "1=1", listing all sub-tasks.
        string parentid = Request["taskid"]; // 父任务ID
        if (!string.IsNullOrEmpty(parentid))
        {
            strwhere += " and taskid=" + Common.DataConverter.StrToInt(parentid, 0);
        }

        String strGetFields = "*";
        string orderby = "order by subtaskid desc";

        BLL.VMSTaskBLL bll = new BLL.VMSTaskBLL();
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        // GetPageList fills total through ref with the full match count used for paging.
        List<Model.vmstask> list = bll.GetPageList(pageSize, PageIndex, strwhere, strGetFields, ref total, orderby);
        if (list != null && list.Count > 0)
        {
            string sendtime;
            foreach (Model.vmstask model in list)
            {
                sendtime = model.SendTime.ToString();
                // A send time whose text contains the 1900-1-1 placeholder date is shown as
                // immediate sending. The match relies on the culture's default DateTime text
                // format.
                if (String.IsNullOrEmpty(sendtime) || sendtime.Equals("1900-1-1") || sendtime.Equals("1900-1-1 00:00:00"))
                {
                    sendtime = "立即发送";
                }
                else if (sendtime.IndexOf("1900-1-1") != -1)
                {
                    sendtime = "立即发送";
                }

                // Only waiting sub-tasks (status 0) get action links, each shown only if the user
                // holds its right. The finish and stop links carry taskid and subtaskid back to
                // Page_Load.
                if (model.Status == 0)  // 等待发送
                {
                    priority = "<td>" + model.Priority + "</td>" + "<td>等待发送</td>";
                    td = "<td>";
                    if (checkright(219))
                    {
                        td += " <a href='#' onclick=\"getmobiles('查看号码','vmsgetMobiles.aspx?action=sub&taskid=" + model.SubTaskID + "');return false;\">查看号码</a> | ";
                    }
                    if (checkright(1012))
                        td += "<a href='vmssubdftask.aspx?action=finish&taskid=" + model.TaskID + "&subtaskid=" + model.SubTaskID + "'>完成</a> |";
                    if (checkright(1013))
                        td += " <a href='vmssubdftask.aspx?action=stop&taskid=" + model.TaskID + "&subtaskid=" + model.SubTaskID + "'>终止</a> |";
                    if (checkright(1014))
                        td += " <a href='#' onclick=\"setpriority('设置优先级','" + model.SubTaskID + "');return false;\">优先级</a> |";
                    if (checkright(1015))
                    {
                        td += "  <a href='#' onclick=\"setinterface('设置通道','" + model.SubTaskID + "','" + model.InterfaceId + "');return false;\">通道</a>";
                    }
                    td += "</td>";
                }
                else if (model.Status == 1)
                {
                    priority = "<td>"+model.Priority+"</td>" + "<td>正在发送</td>";
                    td = "<td></td>";
                }
                else if (model.Status == 2)
                {
                    priority = "<td>" + model.Priority + "</td>" + "<td>已完成</td>";
                    td = "<td></td>";
                }
                else if (model.Status == 3)
                {
                    priority = "<td>" + model.Priority + "</td>" + "<td>手工完成</td>";
                    td = "<td></td>";
                }
                else if (model.Status == 4)
                {
                    priority = "<td>" + model.Priority + "</td>" + "<td>终止</td>";
                    td = "<td></td>";
                }
                else if (model.Status == 5)
                {
                    priority = "<td>" + model.Priority + "</td>" + "<td>暂停</td>";
                    td = "<td></td>";
                }
                else if (model.Status == 6)
                {
                    priority = "<td>" + model.Priority + "</td>" + "<td>失败</td>";
                    td = "<td></td>";
                }
                else
                {
                    priority = "<td>" + model.Priority + "</td>" + "<td>未知</td>";
                    td = "<td></td>";
                }
                // Text fields are HTML-encoded. Numeric fields and the computed send time are
                // inserted directly.
                str += "<TR><td style='padding-left:5px;'>" + model.TaskID + "</td><td>" + HttpUtility.HtmlEncode(model.InterfaceName) + "</td><td>" + HttpUtility.HtmlEncode(model.Company) + "</td>"+ priority +"<td>" + model.TotalCount + "</td><td>" + sendtime + "</td><td>" + HttpUtility.HtmlEncode(model.CallingMobile) + "</td><td>" + HttpUtility.HtmlEncode(model.DeputyCall) + "</td><td>" + HttpUtility.HtmlEncode(model.TaskName) + "</td>" + td + "</TR>";
            }
        }
        else
        {
            // With no rows, a single placeholder row spanning the table is returned instead.
            str += "<TR style='padding-left:5px;'><td colspan='12'>暂无任务</td></TR>";
        }
        RecordCount = total;
        int page = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        // The pager links carry the URL-encoded parent taskid, so moving between pages keeps the
        // same filter.
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, page, PageIndex, "taskid=" + HttpUtility.UrlEncode(parentid), "", "", "个任务信息");
        return str;
    }
}
