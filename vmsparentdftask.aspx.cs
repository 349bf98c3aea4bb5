/*
 * Renders a paged admin list of parent voice tasks whose status is 0, 6, 7, 8 or 9, and applies
 * bulk actions to task IDs passed in the query string. Page_Load runs only on the first request:
 * it checks the session user and right 101, then sends the action parameter to at most one
 * handler, then stores the HTML rows from getList in ViewState. The use, pause, stop and finish
 * handlers end with Response.End and a redirect back to this page, so the list is built on the
 * next request. The send, nosend and sort handlers fall through, so the list is built in the same
 * request. Most handlers pass the IDs through SafeIdList and append the string from userScope() to
 * their SQL, and sort and finish also change tbl_vms_log rows.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
using BLL;
using System.Collections.Generic;

public class _vmsparentdftask : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Rows per page, passed both to GetPageParentList and to MyPage.PageShow so the query and the
    /// pager agree.
    /// </summary>
    private int pageSize = 30;
    /// <summary>
    /// Replaced in getList by the "page" request value, which falls back to 1 when missing or not a
    /// number.
    /// </summary>
    private int pageIndex = 1;
    
    private string _endtime="";
    private string _starttime="";
    private string _pageStr="";
    /// <summary>
    /// Assigned from Session["userinfo"] in Page_Load before any handler runs; the handlers and
    /// getList read its userid and usertype, so they depend on that order.
    /// </summary>
    public Model.user u=null;
    private int recordCount = 0;


    private string _param;
    public string param
    {
        get { return _param; }
        set { _param = value; }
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
    protected void Page_Load(object sender, EventArgs e)
    {
        // Actions and the listing run only on a first request; a postback neither repeats an
        // action nor rebuilds ViewState["taskList"].
        if (!IsPostBack)
        {
            // Without a session user the request is transferred to session.aspx, so nothing below
            // runs with u unset.
            if (Session["userinfo"] == null)
            {

                Server.Transfer("session.aspx");
                Response.End();
            }
            if (!checkright(101))
            {
                System.Text.StringBuilder stb = new System.Text.StringBuilder();
                stb.Append("<script language='javascript' defer>");
                stb.AppendFormat("alert('{0}');", "无访问权限");
                stb.AppendFormat("location.href='{0}'", "Default.aspx");
                stb.Append("</script>");
                Response.Write(stb.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            string action = Request["action"];
			// A missing action becomes an empty string so the Equals calls below cannot throw; an
			// empty or unknown action just shows the list.
			if(string.IsNullOrEmpty(action))
			{
				action="";
			}
            if (action.Equals("send"))
                sendTask(Request["taskid"]);
            else if (action.Equals("nosend"))
                nosendTask(Request["taskid"]);
            else if (action.Equals("pause"))
                pauseTask(Request["taskid"]);
            else if (action.Equals("use"))
                useTask(Request["taskid"]);
            else if (action.Equals("finish"))
                finishTask(Request["taskid"]);
            else if (action.Equals("stop"))
                stopTask(Request["taskid"]);
            else if (action.Equals("sort"))
                sortTask(Request["ids"]);

            // Runs after send, nosend or sort, so the list reflects their updates; the other
            // handlers end the response before this line.
            ViewState["taskList"] = getList();
        }

    }

    /// <summary>
    /// Keeps only the comma-separated parts that parse as integers and rebuilds them, so the result
    /// can be placed in an SQL IN list; for example "3, x,5" becomes "3,5".
    /// </summary>
    private static string SafeIdList(string ids)
    {
        if (string.IsNullOrEmpty(ids))
            return "";
        List<string> list = new List<string>();
        foreach (string id in ids.Split(",".ToCharArray()))
        {
            int value;
            if (int.TryParse(id.Trim(), out value))
                list.Add(value.ToString());
        }
        // If no part parses, the result is an empty string, which is why every caller checks
        // Length > 0 before building SQL.
        return string.Join(",", list.ToArray());
    }

    /// <summary>
    /// Resets each listed task whose status is 6, 7, 8 or 9 and which passes taskInScope, so it is
    /// split into subtasks again. Each such task goes back to status 9, which the list shows as
    /// "正在分包" (splitting in progress).
    /// </summary>
    public void sortTask(string taskid) {
        VmsParentTaskBLL parenttaskBll = new VmsParentTaskBLL();
        // Expects Request["ids"] to be present, since Split is called on it directly; blank
        // entries are skipped in the loop below.
        string[] taskids = taskid.Split(",".ToCharArray());
        string strtemp = "";
        if (taskids!=null&&taskids.Length>0)
        {
            foreach (string task in taskids)
            {
                if (!string.IsNullOrEmpty(task.Trim()))
                {
                    vmsparenttask m = parenttaskBll.GetModel(Int32.Parse(task.Trim()));
                    // Tasks in any other status, or outside the user's scope, are skipped without
                    // notice; only matched IDs are collected for the log and the alert.
                    if ((m.Status == 9 || m.Status == 6||m.Status==7||m.Status==8) && taskInScope("tbl_vms_task", Int32.Parse(task.Trim()), userScope()))
                    {
                        
                        // Builds a list that starts with a comma; for ids "3,5", if both match,
                        // strtemp becomes ",3,5".
                        strtemp = strtemp + "," + task.Trim();
                        // Subtasks are deleted before the parent row is reset, so no old subtask
                        // remains tied to a task that again reads status 9 with zeroed counters
                        // and cleared number lists.
                        parenttaskBll.executeSql("delete from tbl_vms_sub_task where TaskID=" + task.Trim());
                        parenttaskBll.executeSql("update tbl_vms_task set isread=0,readerror='',issend=0,status=9,errnum=0,blackNum=0,DeductNum=0,ErrMobiles='',blackMobiles='',DeductMobiles='' where taskid=" + task.Trim());
                        StringBuilder strWeek = new StringBuilder("");
                        // Deletes log rows starting at or after the task's SendTime. The week
                        // index is DayOfYear / 7; for example, day 20 gives 2, and the range 2 to
                        // 3 is handed to MyPage.weekIndexStr.
                        strWeek.Append(" and StartTime>='").Append(m.SendTime.ToString("yyyy-MM-dd HH:mm:ss")).Append("'");
                        int weekIndex = m.SendTime.DayOfYear / 7;
                        strWeek.Append(MyPage.weekIndexStr(weekIndex, weekIndex + 1));
                        parenttaskBll.executeSql("delete from tbl_vms_log where 1=1 " + strWeek + " and TaskID=" + task.Trim());
                       
                    }
 
                }
            }
        }
        // The log entry and the alert are written even when no task matched, in which case strtemp
        // is empty.
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "语音任务" + strtemp + "重新分包";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);


        
        System.Text.StringBuilder stb = new System.Text.StringBuilder();
        stb.Append("<script language='javascript'>");
        stb.AppendFormat("alert('{0}');", "语音任务" + strtemp + "重新分包！");
        stb.Append("</script>");
        Response.Write(stb.ToString());
    }
    /// <summary>
    /// Sets isaudit=3, which getList shows as "审核不通过" (audit rejected); it writes no log entry and
    /// no alert.
    /// </summary>
    public void nosendTask(string taskid)
    {
        if (SafeIdList(taskid).Length > 0)
            new BLL.InterfaceBLL().Update("update tbl_vms_task set isaudit=3 where taskid in(" + SafeIdList(taskid) + ")" + userScope());
    }
    /// <summary>
    /// Sets isaudit=2, which getList shows as "手动通过" (manually approved).
    /// </summary>
    public void sendTask(string taskid)
    {
        if (SafeIdList(taskid).Length > 0)
            new BLL.InterfaceBLL().Update("update tbl_vms_task set isaudit=2 where taskid in(" + SafeIdList(taskid) + ")" + userScope());
    }
    public void finishTask(string taskid)
    {
		
         
         // The parent goes to status 4 and its subtasks to status 3, with success set to
         // TotalCount. Status 4 is outside the listing filter, so finished tasks drop off this
         // page.
         if (SafeIdList(taskid).Length > 0)
         {
             new BLL.InterfaceBLL().Update("update tbl_vms_task set status=4,success=TotalCount where taskid in(" + SafeIdList(taskid) + ")" + userScope());
             new BLL.InterfaceBLL().Update("update tbl_vms_sub_task set status=3,success=TotalCount where taskid in(" + SafeIdList(taskid) + ")" + userScope());
         }
		
		
		
		
		
        // Splits the sanitized list again with RemoveEmptyEntries, so an empty result yields no
        // iterations and each tid parses safely with Int32.Parse.
        string[] ids = SafeIdList(taskid).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        if (ids != null && ids.Length > 0)
        {
            foreach (string tid in ids)
            {
                // The scope check applies only to the log rows built below; the UPDATE statements
                // above rely on the string from userScope() instead.
                if (!taskInScope("tbl_vms_task", Int32.Parse(tid), userScope()))
                    continue;
                vmsparenttask parentmodel = new BLL.VmsParentTaskBLL().GetModel(Int32.Parse(tid));
				
				 
				  string Mobiles = parentmodel.Mobiles;
				
				 
				  DataTable dt = GetTableSchema();
             
             
             
              
              
             
             
              
              // Numbers found in the task's DeductMobiles set are skipped, so only valid numbers
              // outside that set receive a log row.
              MobileSet m=new MobileSet();
			  m.FromString(parentmodel.DeductMobiles);
			 
              string[] arrlist = Mobiles.Split(",".ToCharArray());
              DateTime sendtime = parentmodel.SendTime;

              //计费周索引
              int weekIndex = sendtime.DayOfYear / 7;
              // Each entry of the comma-separated Mobiles that passes IsMobile and is not in the
              // set yields exactly one DataRow; duplicates in Mobiles yield duplicate rows.
              for (int i = 1; i <= arrlist.Length; i++)
              {
                  bool isMobile = Common.DataValidate.IsMobile(arrlist[i - 1]);
                  if (isMobile)
                  {
					    if(!m.Contains(arrlist[i - 1])){
                      DataRow dr = dt.NewRow();
                      dr["WeekIndex"] = weekIndex;
                      dr["UserID"] = parentmodel.UserID;
                      dr["InterfaceID"] = parentmodel.Interfaceid;
                      dr["TaskName"] = parentmodel.TaskName;
                      dr["Mobile"] = arrlist[i - 1];
                      dr["CallingMobile"] = parentmodel.CallingMobile;
                      dr["TaskID"] = parentmodel.TaskID;
                      dr["Status"] = 0;
                       //随机生成秒数
                      
                      
                       Random ran = new System.Random(System.DateTime.Now.Millisecond);
                       int randomseconds = ran.Next(1, 120); 
                       
                       int calltime = ran.Next(1, 25);
                      // For example, with SendTime 10:00:00, an offset of 30 and a call length of
                      // 10, StartTime is 10:00:30, and EndTime and ReportTime are both 10:00:40.
                      // Calltime and FeeTime are both 10.
                      dr["StartTime"] = sendtime.AddSeconds(randomseconds);
                      dr["EndTime"] = sendtime.AddSeconds(randomseconds+calltime);
                      dr["Calltime"] = calltime;
                      dr["FeeTime"] = calltime;
                      dr["Deductflag"] = 1;
					  
                      dr["SubmitTime"] = sendtime;
                      dr["SubmitErrorCode"] = "";
                      dr["ReportTime"] = sendtime.AddSeconds(randomseconds+calltime);
                      dr["ReportErrorCode"] = "";
                      dt.Rows.Add(dr);
					  }
                  }
              }


              // No ColumnMappings are added, so SqlBulkCopy matches columns by position. The
              // column order in GetTableSchema must therefore match tbl_vms_log.
              SqlBulkCopy sqlbulkcopy = new SqlBulkCopy(PubConstant.ConnectionString);
              sqlbulkcopy.DestinationTableName = "tbl_vms_log";
              // BatchSize equals the row count, so each task's rows go in one batch, with a
              // timeout of 300 seconds.
              sqlbulkcopy.BatchSize = dt.Rows.Count;
              SqlConnection sqlconn = new SqlConnection(PubConstant.ConnectionString);
              sqlconn.Open();
              // A task with no qualifying numbers leaves an empty table, and WriteToServer is
              // skipped for it.
              if (dt != null && dt.Rows.Count != 0)
              {
                  sqlbulkcopy.BulkCopyTimeout = 300;
                  sqlbulkcopy.WriteToServer(dt);
              }
              sqlbulkcopy.Close();
              sqlconn.Close();
            }
        }
		
		
		
		
		
		
        // Logs the raw taskid request value rather than the sanitized list.
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "完成任务" + taskid;
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
		
		 
        
       
        
        
        
        
        System.Text.StringBuilder stb = new System.Text.StringBuilder();
        stb.Append("<script language='javascript'>");
        stb.AppendFormat("alert('{0}');", "完成任务！");
        stb.AppendFormat("location.href='{0}'", "vmsparentdftask.aspx");
        stb.Append("</script>");
        Response.Write(stb.ToString());
        // Response.End stops the request here, so Page_Load never reaches getList; the script's
        // redirect reloads the list.
        Response.End();
		
    }
	
	/// <summary>
	/// Builds the in-memory shape of a tbl_vms_log row. ID is never filled, so it stays null. Rows
	/// set "UserID", which resolves to the "Userid" column because DataTable falls back to a
	/// case-insensitive name lookup.
	/// </summary>
	private static DataTable GetTableSchema() 
    {
            DataTable dataTable = new DataTable();
            DataColumnCollection columns = dataTable.Columns;
            columns.AddRange(new DataColumn[] {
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
			new DataColumn("ReportErrorCode", System.Type.GetType("System.String"))});
			
			return dataTable;
     }

    /// <summary>
    /// Sets status 0, shown as "分包完成，待发送" (split done, waiting to send). The log entry is written
    /// before the update, even when no ID is valid.
    /// </summary>
    public void useTask(string taskid)
    {
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "启动任务" + taskid;
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        if (SafeIdList(taskid).Length > 0)
            new BLL.InterfaceBLL().Update("update tbl_vms_task set status=0 where taskid in(" + SafeIdList(taskid) + ")" + userScope());
        System.Text.StringBuilder stb = new System.Text.StringBuilder();
        stb.Append("<script language='javascript'>");
        stb.AppendFormat("alert('{0}');", "启动任务！");
        stb.AppendFormat("location.href='{0}'", "vmsparentdftask.aspx");
        stb.Append("</script>");
        Response.Write(stb.ToString());
        Response.End();
    }
    /// <summary>
    /// Sets status 5, which is outside the listing filter, so paused tasks no longer appear on this
    /// page.
    /// </summary>
    public void pauseTask(string taskid)
    {
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "暂停任务" + taskid;
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        if (SafeIdList(taskid).Length > 0)
            new BLL.InterfaceBLL().Update("update tbl_vms_task set status=5 where taskid in(" + SafeIdList(taskid) + ")" + userScope());
        System.Text.StringBuilder stb = new System.Text.StringBuilder();
        stb.Append("<script language='javascript'>");
        stb.AppendFormat("alert('{0}');", "暂停任务！");
        stb.AppendFormat("location.href='{0}'", "vmsparentdftask.aspx");
        stb.Append("</script>");
        Response.Write(stb.ToString());
        Response.End();
    }

    /// <summary>
    /// Hands each in-scope task whose status is not 1 to StopZZVMSTask; the log text does not
    /// include the IDs.
    /// </summary>
    public void stopTask(string taskid)
    {
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "终止任务";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        
        string[] ids = SafeIdList(taskid).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        if (ids != null && ids.Length > 0)
        {
            foreach (string tid in ids)
            {
                vmsparenttask parentmodel = new BLL.VmsParentTaskBLL().GetModel(Int32.Parse(tid));
                int parentout = 0;
                // The value returned through parentout is not used, and tasks failing the check
                // are skipped silently.
                if (parentmodel.Status != 1 && taskInScope("tbl_vms_task", Int32.Parse(tid), userScope()))
                    new BLL.VmsParentTaskBLL().StopZZVMSTask(int.Parse(tid), parentmodel.UserID,ref parentout);

            }
        }
        System.Text.StringBuilder stb = new System.Text.StringBuilder();
        stb.Append("<script language='javascript'>");
        stb.AppendFormat("alert('{0}');", "终止任务！");
        stb.AppendFormat("location.href='{0}'", "vmsparentdftask.aspx");
        stb.Append("</script>");
        Response.Write(stb.ToString());
        Response.End();
    }
    /// <summary>
    /// Builds the WHERE clause from the user type and the request filters, fetches one page, and
    /// returns the table rows as an HTML string. As a side effect it sets RecordCount, PageIndex,
    /// account and pageStr, which are used by the paging bar.
    /// </summary>
    public string getList()
    {
        string strTemp = "";
        // Only these statuses are listed; statuses 4 and 5, set by finish and pause, drop out.
        string strWhere = " status in(0,6,7,8,9) ";
        UserBLL ubll = new UserBLL();
        int recordCount = 0;
        //用户参数
        if (u.usertype == UserType.business)
        {
            // Business, service and manager users see only tasks of users linked to them through
            // the matching tbl_user column. Finance users and any other type get no extra
            // condition here.
            strWhere += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
            
        }
        else if (u.usertype == UserType.service)
        {
            strWhere += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            strWhere += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        // The userid filter applies only when the value parses as an integer; otherwise it is
        // ignored.
        string useridtemp = Request["userid"];
        if (!string.IsNullOrEmpty(useridtemp))
        {
            int useridvalue;
            if (int.TryParse(useridtemp.Trim(), out useridvalue))
                strWhere += " and userid=" + useridvalue + "";
        }
        // Single quotes are doubled before the value is placed in the LIKE pattern. The raw value
        // is also kept in account so the paging links repeat the filter.
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            strWhere += " and userid in (select userid from tbl_user where account like '%" + account.Replace("'", "''") + "%')";
        }

        string strFileds = "*";

        string strOrder = "order by taskid desc";
        VmsParentTaskBLL selBll = new BLL.VmsParentTaskBLL();
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<vmsparenttask> result = selBll.GetPageParentList(pageSize, PageIndex, strWhere, strFileds, ref recordCount, strOrder);


        RecordCount = recordCount;
        int currentPageIndex = Common.DataConverter.StrToInt(StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        //检查状态
        if (result != null && result.Count > 0)
        {
            foreach (vmsparenttask item in result)
            {
                string sendtime = item.SendTime.ToString();
                string time2 = "";
                string ishavereadin = "";
				// IsAudit values 0 to 3 map to colored labels; any other value leaves the audit
				// cell empty.
				if(item.IsAudit==0)
					ishavereadin="<font color='blue'>待审核</font>";
				else if(item.IsAudit==1)
					ishavereadin="<font color='green'>自动通过</font>";
				else if(item.IsAudit==2)
					ishavereadin="<font color='green'>手动通过</font>";
				else if(item.IsAudit==3)
					ishavereadin="<font color='red'>审核不通过</font>";
                // Statuses 0 and 6 show the same text. Statuses 7 and 8 append the HTML-encoded
                // ReadError under the label.
                if (item.Status == 0)
                {
                    time2 = "<td>分包完成，待发送</td>";
                }
                else if (item.Status == 9)
                {
                    time2 = "<td style='color:blue;'>正在分包</td>";
                }
                else if (item.Status == 6)
                {

                    time2 = "<td>分包完成，待发送</td>";
                }
                else if (item.Status == 7)
                {

                    time2 = time2 + "<td style='color:red;'>分包异常，待处理<br>" + System.Web.HttpUtility.HtmlEncode(item.ReadError) + "</td>";
                }
                else if (item.Status == 8)
                {

                    time2 = time2 + "<td style='color:red;'>分包完成，包含未分配通道<br>" + System.Web.HttpUtility.HtmlEncode(item.ReadError) + "</td>";
                }
                // A SendTime on 1900-1-1 stands for no scheduled time and is shown as "立即发送" (send
                // immediately). The IndexOf test alone covers both exact matches.
                if (string.IsNullOrEmpty(sendtime) || sendtime.Equals("1900-1-1")
                    || sendtime.Equals("1900-1-1 00:00:00") || sendtime.IndexOf("1900-1-1") != -1)
                {
                    sendtime = "立即发送";
                }
                // TaskName and Account are HTML-encoded, and the checkbox value carries the
                // TaskID.
                strTemp = strTemp + "<TR ><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='"
                            + item.TaskID + "' /> " + item.TaskID + "</td><td>" + System.Web.HttpUtility.HtmlEncode(item.Account)
                            + "</td><td>" + item.Priority + "</td><td>" + (ishavereadin + "") +"</td><td>" + item.TotalCount + "</td>" + time2 + "<td><font color='#ff9900'>" + item.CreateTime + "</font></td><td><font color='#ff9900'>" +
                            sendtime + "</font></td><td>" + System.Web.HttpUtility.HtmlEncode(item.TaskName) + "</td>";

                strTemp += "<td>";
                // Each link or player is added only when the user holds the matching right, so the
                // last cell may be empty.
                if (checkright(1016))
                {
                    strTemp += "<a href='vmssubdftask.aspx?taskid=" + item.TaskID + "'>子任务</a> |";
                }
                if (checkright(219))
                {
                    strTemp += " <a href='#' onclick=\"getmobiles('查看号码','vmsgetMobiles.aspx?taskid=" + item.TaskID + "');return false;\">查看号码</a> |";
                }
                if (checkright(1017))
                {
                    // The .mp3 test compares the last four characters and is case-sensitive. Any
                    // other extension uses the WAV player.
                    if (item.FileRelativePath.Substring(item.FileRelativePath.Length - 4, 4) == ".mp3")
                        strTemp += " <object type='application/x-shockwave-flash' data='dewplayer.swf?mp3=" + System.Web.HttpUtility.HtmlEncode(item.FileRelativePath) + "' width='60' height='20' id='dewplayer'><param name='wmode' value='transparent' /><param name='movie' value='dewplayer.swf?mp3=" + System.Web.HttpUtility.HtmlEncode(item.FileRelativePath) + "' /></object> ";
                    else
                        strTemp += " <object classid='clsid:d27cdb6e-ae6d-11cf-96b8-444553540000' width='18' height='18' id='audio" + item.TaskID + "' align='middle'><embed src='wavplayer.swf?gui=mini&h=38&w=38&sound=" + System.Web.HttpUtility.HtmlEncode(item.FileRelativePath) + "' bgcolor='#ffffff' width='18' height='18' allowScriptAccess='always' type='application/x-shockwave-flash' pluginspage='http://www.macromedia.com/go/getflashplayer' /></object> ";
                    
                }
                
                
                strTemp += "</td>";

                strTemp += "</TR>";
            }
        }
        else
        {
            // Shown when the page query returns no rows, spanning all 12 columns.
            strTemp = strTemp + "<TR><td colspan='12' style='padding-left:5px;'>暂无任务</td></TR>";
        }
        // Only the account filter is carried into the paging links, so userid is dropped when
        // changing pages; a null result becomes an empty string.
        pageStr = MyPage.PageShow(pageSize, RecordCount, currentPageIndex, PageIndex, "account=" + account, "", "", "个任务信息");
        if (pageStr == null)
            pageStr = "";

        return strTemp;
    }
    private string _account;
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
}
