/*
 * Serves a paged admin list of SMS sub-tasks and two actions on them. On the first request,
 * Page_Load requires a user in session and runs the permission check. It then calls finishTask or
 * stopTask when the action value and the matching right (221 or 222) are present, and finally
 * renders the list with getList into ViewState. finishTask marks a pending sub-task as manually
 * completed and bulk-writes one send-log row per number; stopTask marks it stopped and refunds its
 * count to the user. Both close the parent task when no other sub-task remains and write an
 * operation log for the session user held in u.
 */
using System;
using System.Data;

using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;
using Common;
using Model;
using System.Collections.Generic;
using System.Data.SqlClient;

public partial class _curtask : Base,IRequiresSessionState
{
    /// <summary>
    /// Session user, assigned only on Page_Load's first-request path; finishTask and stopTask read
    /// its userid for the log and voucher, so they must run after that assignment.
    /// </summary>
    public user u;
    /// <summary>
    /// 每页数
    /// </summary>
    int pageSize = 30;
    /// <summary>
    /// 现在第几页
    /// </summary>
    int pageIndex = 1;
    /// <summary>
    /// 总记录数
    /// </summary>
    private int recordCount = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object sesUserId = Session["userinfo"];
            // Without a session user the request is handed to session.aspx; the cast to user below
            // relies on this check.
            if (sesUserId == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            /*权限检验*/
            Common.DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
             
            string action = Request["action"];
            // A missing action becomes empty so the Equals calls below neither throw nor match.
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
			// Each action runs only when the caller holds its right: 221 for finish, 222 for stop.
			// The list is built afterwards, so it already shows the changed status.
			if (action.Equals("finish") && checkright(221))
			{
				finishTask(Request["taskid"]);
			}
			else if (action.Equals("stop") && checkright(222))
			{
				stopTask(Request["taskid"]);
			}
            
            ViewState["taskList"] = getList();
            
        }
    }
    /// <summary>
    /// Pager markup set by getList; PageShow's result is coalesced to empty there, so it is not
    /// null after getList runs.
    /// </summary>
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
    private string _pageStr = "";

    /// <summary>
    /// 当前第几页
    /// </summary>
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
    /// <summary>
    /// 总记录数
    /// </summary>
	public int RecordCount
	{
		get
		{
			return this.recordCount;
		}
		set
		{
			this.recordCount = value;
		}
	}

	/// <summary>
	/// Only sub-tasks still at status -1 or 0 are handled; any other status returns with no change
	/// and no log. The sub-task is set to 3 before the log rows are built, and the catch block puts
	/// back the status read here if building or inserting them throws.
	/// </summary>
	public void finishTask(string taskid)
	{
          task taskM = new TaskBLL().GetModel(Int32.Parse(taskid));
          if (taskM.status != -1 && taskM.status != 0)
          {
              return;
          }
          string sql="update tbl_sms_sub_task set status=3,ismakestatus=1 where taskid=" + Int32.Parse(taskid);
          new InterfaceBLL().Update(sql);
          parenttask ptaskM = new TaskBLL().GetParentModel(taskM.parenttaskid);

        // Numbers may be separated by CRLF or commas, and runs of commas are collapsed, e.g.
        // "a\r\n,b" becomes "a,,b" and then "a,b". Long comma runs or a trailing comma still leave
        // empty entries, and each entry yields a row.
        string mobiles = taskM.mobiles.Replace("\r\n", ",").Replace(",,,", ",").Replace(",,", ",");
        string[] mobileList = mobiles.Split(',');
        DateTime ndt = DateTime.Parse(taskM.startTime);
        // Week number is the day of year divided by 7 with truncation, e.g. 1 February (day 32)
        // gives 4.
        int weekIndex = ndt.DayOfYear / 7;

        user userM = new UserBLL().GetModel(taskM.userid);
        // Billing units per number for the shared message text; in point-to-point mode it is
        // recomputed per entry below.
        int klcount = mobilecount(taskM.msgContent.Length, userM.smslong, 1);
        DataTable dtLog = new DataTable(string.Format("tbl_sms_log"));

        int i = 0;
        bool hasOtherTask = false;
        try
        {
            #region 日志
            DataColumnCollection columns = dtLog.Columns;
            columns.AddRange(new DataColumn[]{
                   new DataColumn("MID", System.Type.GetType("System.String")),
                   new DataColumn("Mobile", System.Type.GetType("System.String")),
                   new DataColumn("WeekIndex", System.Type.GetType("System.Int32")),
                   new DataColumn("TaskID", System.Type.GetType("System.Int32")),
                   new DataColumn("InterfaceID", System.Type.GetType("System.Int32")),
                   new DataColumn("Content", System.Type.GetType("System.String")),
                   new DataColumn("Userid", System.Type.GetType("System.Int32")),
                   new DataColumn("AddTime", System.Type.GetType("System.DateTime")),
                   new DataColumn("Status", System.Type.GetType("System.Int32")),
                   new DataColumn("ActualCount", System.Type.GetType("System.Int32"))
               });
            foreach (string phone in mobileList)
            {
                i++;
                string mobile = phone;
                string content = taskM.msgContent;
                // For point-to-point parent tasks each entry is "number<TAB>text" with its own
                // content. An entry without exactly one tab keeps the whole entry as the number
                // and gets empty content.
                if (ptaskM.isP2p == 1)
                {
                    string[] mobileConn = phone.Split('\t');
                    if (mobileConn.Length == 2)
                    {
                        mobile = mobileConn[0];
                        content = mobileConn[1];
                        klcount = mobilecount(content.Length, userM.smslong, 1);
                    }
                    else
                    {
                        mobile = phone;
                        content = "";
                    }

                }

                // The row id joins the current time without separators, the running index and the
                // number; the index differs between rows built within the same second.
                string mid = DateTime.Now.ToString().Replace("-", "").Replace(" ", "").Replace(":", "") + i;

                DataRow sjRow = dtLog.NewRow();
                sjRow["MID"] = mid + "-" + mobile + i;
                sjRow["Mobile"] = mobile;
                sjRow["WeekIndex"] = weekIndex;
                // TaskID stores the parent task id, not this sub-task's id.
                sjRow["TaskID"] = taskM.parenttaskid;
                sjRow["InterfaceID"] = 0;
                sjRow["Content"] = content;
                sjRow["UserID"] = taskM.userid;
                // Send times are spread out: rows 1-19 use the start time, rows 20-39 use +2s,
                // rows 40-59 use +4s. This follows because ndt advances before the 20th row is
                // stamped.
                if (i % 20 == 0)
                {
                    ndt = ndt.AddSeconds(2);
                }
                sjRow["AddTime"] = ndt;
                sjRow["Status"] = 0;
                sjRow["ActualCount"] = klcount;
                dtLog.Rows.Add(sjRow);
                
            }
            // All rows go in one bulk insert. The parent's klnum then grows by i, the number of
            // entries processed, not by billing units.
            DbHelperSQL.ExecuteBulkInsert(dtLog);
            new TaskBLL().UpdateSql("update tbl_sms_task set klnum=" + (ptaskM.klnum + i) + " where taskid=" + taskM.parenttaskid);
            #endregion
        }
        catch (Exception e)
        {
            LogsHelper.Error("curtask {0} # ", e.Message);
            LogsHelper.Error("curtask {0} # ", e.Source);
            LogsHelper.Error("curtask {0} # ", e.ToString());
            // Restores the status read at the start, undoing the status=3 update; ismakestatus
            // stays as set.
            DbHelperSQL.ExecuteSql("update tbl_sms_sub_task set status=@status where taskid=@taskid", new SqlParameter("@status", taskM.status), new SqlParameter("@taskid", Int32.Parse(taskid)));
            return;
        }

        // The parent is marked issend=2 only when isExistOtherTask reports no other sub-task
        // besides this one.
        hasOtherTask = new TaskBLL().isExistOtherTask(taskM.parenttaskid, taskM.taskID);
        if (hasOtherTask == false)
        {
            new TaskBLL().UpdateSql("update tbl_sms_task set issend=2 where taskid=" + taskM.parenttaskid);
        }
        Model.Log logM = new Model.Log();
        logM.ip = Utils.GetIp();
        logM.content = "完成任务" + taskid;
        logM.userid = u.userid;
        new LogBLL().Add(logM);
	}

    /// <summary>
    /// Builds the table body as HTML, two rows per sub-task, optionally filtered to one parent
    /// task. As side effects it sets RecordCount and pageStr for the page to render.
    /// </summary>
    public string getList()
    {
        string returnstr = "";
        string strWhere = " 1=1 ";
        string tmpAction = "";
        string tmpI = "";

        int recordCount = 0;
        string parenttaskid = Request["parenttaskid"];
        if (!string.IsNullOrEmpty(parenttaskid))
        {
            // The value is converted to int (0 on bad input) before it is appended, so only a
            // number reaches the WHERE text.
            strWhere += " and parenttaskid=" + DataConverter.StrToInt(parenttaskid, 0);
        }
        string field = "*";

        string Orderby = "order by taskid desc";
        TaskBLL subtaskB = new TaskBLL();

        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        //取出记录集
        List<taskuserinterface> dt = subtaskB.GetPageSubTaskList(pageSize, PageIndex, strWhere, field, out recordCount, Orderby);
        if (dt != null && dt.Count > 0)
        {
            string sendstatus;
            foreach (taskuserinterface item in dt)
            {
                sendstatus = item.startTime;
                // A missing start time, or one containing 1900-1-1, is shown as immediate sending.
                if (string.IsNullOrEmpty(sendstatus) || sendstatus.Equals("1900-1-1") || sendstatus.Equals("1900-1-1 00:00:00") || sendstatus.IndexOf("1900-1-1") != -1)
                {
                    sendstatus = "立即发送";
                }

                // Only pending sub-tasks get action links: -1 waits for processing and 0 waits to
                // send, the same statuses finishTask and stopTask accept. Statuses 1-6 show a
                // label and an empty action cell.
                if (item.status == -1 || item.status == 0)
                {
                    tmpI = "<td>" + item.priority + "</td>";
                    
                    if (item.status == -1)
                    {
                        tmpI += "<td>等待处理</td>";
                    }
                    else
                    {
                        tmpI += "<td>等待发送</td>";
                    }
                    tmpAction = "<td>";

                    if (checkright(221))
                    {
                        tmpAction += " <a href='curtask.aspx?cylaniastr=" + QueryValue(Request["cylaniastr"]) + "&action=finish&parenttaskid=" + item.parenttaskid + "&taskid=" + item.taskID + "'>完成</a> |";
                    }

                    if (checkright(222))
                    {
                        tmpAction += " <a href='curtask.aspx?cylaniastr=" + QueryValue(Request["cylaniastr"]) + "&action=stop&parenttaskid=" + item.parenttaskid + "&taskid=" + item.taskID + "'>终止</a> |";
                    }

                    if (checkright(222))
                    {
                        // The channel link is gated by the same right 222 as stopping.
                        tmpAction += " <a href='#' onclick=\"setinterface('设置通道','" + item.taskID + "','" + item.interfaceID + "');return false;\">通道</a>";
                    }



                    tmpAction = tmpAction + "</td>";
                }
                else if (item.status == 1)
                {
                    tmpI = "<td>" + item.priority + "</td><td>正在发送</td>";
                    tmpAction = "<td></td>";
                }
                else if (item.status == 2)
                {
                    tmpI = "<td>" + item.priority + "</td><td>已完成</td>";
                    tmpAction = "<td></td>";
                }
                else if (item.status == 3)
                {
                    tmpI = "<td>" + item.priority + "</td><td>手工完成</td>";
                    tmpAction = "<td></td>";
                }
                else if (item.status == 4)
                {
                    tmpI = "<td>" + item.priority + "</td><td>终止</td>";
                    tmpAction = "<td></td>";
                }
                else if (item.status == 5)
                {
                    tmpI = "<td>" + item.priority + "</td><td>暂停</td>";
                    tmpAction = "<td></td>";
                }
                else if (item.status == 6)
                {
                    tmpI = "<td>" + item.priority + "</td><td>异常终止</td>";
                    tmpAction = "<td></td>";
                }

                returnstr = returnstr + "<TR><td style='padding-left:5px;'>" + item.taskID + "</td><td>" + HttpUtility.HtmlEncode(item.interfaceName) + "</td><td>" + HttpUtility.HtmlEncode(item.company) + "</td>" + tmpI + "<td>" + item.msgCount + "</td><td>" + item.currentIndex + "</td>";

                // A sub-task with an uploaded file links to its file path; otherwise its numbers
                // open from getMobiles.aspx in a popup.
                if (item.absolutepath != null && item.absolutepath != "")
                {
                    returnstr += "<td><a href='" + HttpUtility.HtmlAttributeEncode(item.filepath) + "'>查看</a>";
                }
                else
                {
                    returnstr += "<td><a href='#' onclick=\"getmobiles('查看所有号码','getMobiles.aspx?getType=task&isSub=1&taskid=" + item.taskID + "');return false;\">查看</a></td>";
                }
                returnstr += "</td>" + tmpAction + "</TR>";
                returnstr += "<TR><td colspan='9' align='right' style='text-align:right'><div style='word-wrap:break-word;word-break:break-all;width:860px;float:right;margin-right:5px;'>创建时间:<font color='#ff9900'>" + item.createTime + "</font>&nbsp;&nbsp;发送时间:<font color='#ff9900'>" + sendstatus + "</font>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(item.msgContent) + "</div></td></TR>";

            }
        }
        else
        {
            returnstr += "<TR><td colspan='9'>暂无任务</td></TR>";
        }
        this.RecordCount = recordCount;
        int page = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);

        // The pager links carry the parent filter and the cylaniastr value, both passed through
        // QueryValue.
        this.pageStr = MyPage.PageShow(pageSize, this.RecordCount, page, this.PageIndex, "parenttaskid=" + QueryValue(parenttaskid) + "&cylaniastr=" + QueryValue(Request["cylaniastr"]), "", "", "个任务信息") ?? "";
        return returnstr;
    }

    /// <summary>
    /// 终止子任务：未发送的子任务(-1、0)置为终止，其条数返还用户；母任务没有其它未完成的子任务时置为发送完成
    /// </summary>
    public void stopTask(string taskid)
    {
        task taskM = new TaskBLL().GetModel(Int32.Parse(taskid));
        // A sub-task in any other status changes nothing, but the operation log below is still
        // written.
        if (taskM.status == -1 || taskM.status == 0)
        {
            user userM = new UserBLL().GetModel(taskM.userid);
            // @remain is the balance after the refund, taken from the user record loaded above:
            // point minus isusedpoint plus this sub-task's num, e.g. 1000 - 600 + 50 = 450.
            SqlParameter[] ps = { new SqlParameter("@taskid", taskM.taskID), new SqlParameter("@num", taskM.num), new SqlParameter("@userid", taskM.userid),
                new SqlParameter("@type", "任务" + taskM.parenttaskid + "子任务" + taskM.taskID + "终止返还"), new SqlParameter("@remain", userM.point - userM.isusedpoint + taskM.num),
                new SqlParameter("@company", userM.company ?? ""), new SqlParameter("@opt", u.userid) };
            // The status change, the refund and the voucher record are sent as one batch command.
            DbHelperSQL.ExecuteSql("update tbl_sms_sub_task set status=4 where taskid=@taskid;update tbl_user set isusedpoint=isusedpoint-@num,remainpoint=remainpoint+@num where userid=@userid;"
                + "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(@num,@userid,@opt,@company,@type,0,@remain,@opt)", ps);
            if (!new TaskBLL().isExistOtherTask(taskM.parenttaskid, taskM.taskID))
            {
                DbHelperSQL.ExecuteSql("update tbl_sms_task set issend=2 where taskid=@taskid", new SqlParameter("@taskid", taskM.parenttaskid));
            }
        }
        Model.Log logM = new Model.Log();
        logM.ip = Utils.GetIp();
        logM.content = "终止任务" + taskid;
        logM.userid = u.userid;
        new LogBLL().Add(logM);
    }

    private static string QueryValue(string value)
    {
        // Null becomes empty. Quote characters are percent-encoded so they do not appear literally
        // inside the quoted href or onclick text where the value is placed.
        return HttpUtility.UrlEncode(value ?? "").Replace("'", "%27").Replace("\"", "%22");
    }


    /// <summary>
    /// Counts billed message units. Text up to firstLength characters is one unit; longer text is
    /// split into segments of firstLength - 3. With firstLength 70: 70 characters give 1, 71 give
    /// ceil(71/67) = 2, and 150 give 3. The result is multiplied by phonelength.
    /// </summary>
    public static int mobilecount(int contentLength, int firstLength, int phonelength)
    {
        // A firstLength of 3 or less falls back to 70, which also keeps secondLength positive.
        if (firstLength <= 3)
        {
            firstLength = 70;
        }
        // Empty content still counts as one unit.
        if (contentLength <= 0)
        {
            contentLength = 1;
        }
        int retcode = phonelength;
        int secondLength = firstLength - 3;

        if (contentLength <= firstLength)
        {
            retcode = phonelength;
        }
        else
        {
            retcode = Convert.ToInt32(Math.Ceiling((double)contentLength / (double)secondLength)) * phonelength;
        }

        return retcode;
    }
}
