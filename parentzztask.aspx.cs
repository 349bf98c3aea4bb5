/*
 * Lists sent parent SMS tasks as HTML table rows and handles two bulk actions, "stop" and
 * "finish", on selected task ids. On the first request, Page_Load checks the session and
 * permission 22. It then runs the requested action on the comma-separated ids and stores getList's
 * HTML in ViewState. The task list is filtered by the logged-in user's role and by the search
 * fields in the request. Finishing writes one tbl_sms_log row per accepted number of each pending
 * sub task, then marks the tasks done. Stopping uses a config flag to choose between bulk-logging
 * every number in the task file as stopped and calling TaskBLL.StopZZTask. The list and both
 * actions read the session user from field u, so it must be set before they run.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.IO;
using BLL;
using Model;
using Common;

public class _parentzztask : Base
{
    /// <summary>
    /// Session user, assigned in Page_Load before any action runs; getList, getUser, finishTask and
    /// stopTask all dereference it, so calling them before that assignment throws a
    /// NullReferenceException.
    /// </summary>
    public Model.user u;

    /// <summary>
    /// 总条数
    /// </summary>
    private int recordCount;
    /// <summary>
    /// 分页参数
    /// </summary>
    private string _param;
    /// <summary>
    /// Fixed at 30 rows; the same value goes to both GetPageParentTaskList and MyPage.PageShow, so
    /// the query and the pager stay aligned.
    /// </summary>
    private int pageSize = 30;
    /// <summary>
    /// Starts at 1 and is overwritten from Request["page"] in getList, falling back to 1 when the
    /// value is missing or not numeric.
    /// </summary>
    private int pageIndex = 1;

    /// <summary>
    /// Set by getList to the encoded search state that is appended to each sub task link.
    /// </summary>
    public string param
    {
        get { return _param; }
        set { _param = value; }
    }
    private string _account = "";
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    private string _pageStr = "";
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
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    private string _suserid;

    /// <summary>
    /// 所属用户
    /// </summary>
    public string suserid
    {
        get { return _suserid; }
        set { _suserid = value; }
    }

    private string _scontent;
    public string scontent
    {
        get { return _scontent; }
        set { _scontent = value; }
    }

    private string _smobile;
    public string smobile
    {
        get { return _smobile; }
        set { _smobile = value; }
    }

    private string _taskidcheck;
    public string taskidcheck
    {
        get { return _taskidcheck; }
        set { _taskidcheck = value; }
    }
    
    private string _endtime = "";
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    private string _starttime = "";
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
        
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Everything below runs only on the first request; a postback neither repeats the action
        // nor rebuilds the list, so the page keeps the HTML already stored in ViewState.
        if (!IsPostBack)
        {
            object objSession = Session["userinfo"];
            if (objSession == null)
            {
                // A missing session user sends the request to session.aspx, so nothing below runs
                // without a user object.
                Server.Transfer("session.aspx");
                Response.End();
            }
            //检查是否有查看 子任务的权限
            System.Text.StringBuilder sbScript;
            // Without right 22 the response gets an alert script that redirects to Default.aspx,
            // and the response ends before any action or listing.
            if (!checkright(22))
            {
                sbScript = new StringBuilder();
                sbScript.Append("<script language='javascript' defer>");
                sbScript.AppendFormat("alert('{0}');", "无访问权限");
                sbScript.AppendFormat("location.href='{0}'", "Default.aspx");
                sbScript.Append("</script>");
                Response.Write(sbScript.ToString());
                Response.End();
            }
            
            DataSecurity.ProcessRequest();
            // Must be assigned before the action branch, because stopTask and finishTask write
            // u.userid into their log entries.
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            // A missing action is normalized to an empty string so the Equals calls below cannot
            // throw; any value other than stop or finish only lists.
            if (string.IsNullOrEmpty(action)) action = "";
            if (action.Equals("stop"))
            {
               // ids is the comma-separated set of checked taskID values, the same values written
               // into each row's checkbox by getList.
               stopTask(Request["ids"]);
            }
            else if (action.Equals("finish"))
            {
                finishTask(Request["ids"]);
            }
            // The list is built after the action, so the changed tasks drop out at once: the
            // filter keeps only issend=1, and finishing sets issend=4 while the file-based stop
            // sets issend=3.
            ViewState["taskList"] = getList();
        }
    }

    /// <summary>
    /// 获取列表
    /// </summary>
    /// <returns>列表HTML</returns>
    public string getList()
    {
        //根据对应的ID查找下面的用户
        string wheresql = "( issend=1)";
        UserBLL userbll = new UserBLL();
        int total = default(Int32);
        
        // Role scoping: business, service and manager users see only tasks of users whose matching
        // column equals their own userid; finance and any other type add no condition and see
        // every issend=1 task. For example, service user 7 yields "( issend=1) and userid
        // in(select userid from tbl_user where serviceuserid=7)".
        if (u.usertype == UserType.business)
        {
            wheresql = wheresql + " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
        }
        else if (u.usertype == UserType.service)
        {
            wheresql = wheresql + " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            wheresql = wheresql + " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }

        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            // Text filters double single quotes before being placed inside the quoted LIKE
            // pattern, so a search for O'Neil becomes like '%O''Neil%'.
            wheresql = wheresql + " and userid in (select userid from tbl_user where account like '%" + account.Replace("'", "''") + "%')";
        }
        
        string userid = Request["userid"];
        if (!string.IsNullOrEmpty(userid))
        {
            // Numeric filters pass through StrToInt with default 0, so userid=abc becomes
            // "userid=0" rather than being dropped.
            wheresql = wheresql + " and userid=" + Common.DataConverter.StrToInt(userid, 0);
        }
        //任务ID
        taskidcheck = Request["taskidcheck"];
        if (!string.IsNullOrEmpty(taskidcheck))
        {
            wheresql = wheresql + " and taskid =" + Common.DataConverter.StrToInt(taskidcheck, 0);
        }
        //搜索内容
        scontent = Request["scontent"];
        if (!string.IsNullOrEmpty(scontent))
        {
            wheresql = wheresql + " and msgcontent like '%" + scontent.Trim().Replace("'", "''") + "%'";
        }
        //手机号查询
        smobile = Request["smobile"];
        if (!string.IsNullOrEmpty(smobile))
        {
            wheresql = wheresql + " and mobiles like '%" + smobile.Replace("'", "''") + "%'";
        }

        starttime = Request["starttime"];
        if (!string.IsNullOrEmpty(starttime))
        {
            // Dates are compared as quoted strings, and both bounds are inclusive, so a task
            // created exactly at endtime still matches.
            wheresql = wheresql + " and createTime>='" + starttime.Replace("'", "''") + "'";
        }
        endtime = Request["endtime"];
        if (!string.IsNullOrEmpty(endtime))
        {
            wheresql = wheresql + " and createTime<='" + endtime.Replace("'", "''") + "'";
        }
        

        string sqlField = "*";
        string sqlOrder = "order by taskid desc";
        TaskBLL taskbll = new TaskBLL();

        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        // Page number and where clause go to the paged query; total comes back through the out
        // parameter and becomes RecordCount for the pager.
        List<Model.parenttask> list = taskbll.GetPageParentTaskList(pageSize, PageIndex, wheresql, sqlField, out total, sqlOrder);
        RecordCount = total;

        // Reads the same page parameter again, so under normal requests curpage equals PageIndex;
        // it is the value embedded in param and passed to the pager.
        int curpage = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        param = "account=" + account + "&suserid=" + suserid + "&scontent=" + scontent + "&smobile=" + smobile + "&taskid=" + taskidcheck + "&starttime=" + starttime + "&endtime=" + endtime + "&page=" + curpage;
        // Every '=' and '&' is replaced by a fixed token, and the result is placed under a single
        // key, so the whole search state travels as one value in the sub task link without
        // splitting the outer query string.
        param = ("cylaniastr=" + param.Replace("=", "rw10").Replace("&", "lornenix"));
        
        StringBuilder sbList = new StringBuilder();
        if (list != null && list.Count > 0)
        {
            foreach (Model.parenttask task in list)
            { 
                string startTime = task.startTime;
                string cfmsg = "";
                // Adds the long-message label whenever num is greater than msgCount.
                if(task.num > task.msgCount)
                {
                    cfmsg = "(长短信)";
                }
                // An empty start time, or any value containing 1900-1-1, is shown as the
                // immediate-send label instead of a date.
                if (string.IsNullOrEmpty(startTime) || startTime.Equals("1900-1-1") || startTime.IndexOf("1900-1-1") != -1)
                {
                    startTime = "立即发送";
                }
                // account, company, realname and content are HTML-encoded; taskID, priority, the
                // counts and startTime are written as they are.
                sbList.Append("<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" +
                    task.taskID + "' />" + task.taskID + "</td><td>"
                    + HttpUtility.HtmlEncode(task.account) + "</td><td>" + HttpUtility.HtmlEncode(task.Company) + "</td><td>" + HttpUtility.HtmlEncode(task.realname) + "</td><td>" + task.priority + "</td><td>" + task.msgCount + "</td><td>"
                         + task.num + cfmsg + "</td><td><font color='#ff9900'>" + startTime + "</font></td><td>");
                // The download link appears only with right 219, but its cell is always emitted;
                // the sub task cell below is omitted entirely without right 224, so those rows
                // have one fewer cell.
                if (checkright(219))
                {
                    sbList.Append("<a href='" + task.filepath + "'>下载号码</a>");
                }
                sbList.Append("</td>");
                if (checkright(224))
                {
                    sbList.Append("<td><a href='curtask.aspx?parenttaskid=" + task.taskID + "&" + param + "'>子任务</a> </td>");
                }
                sbList.Append("</TR>");
                sbList.Append("<TR><td colspan='11' align='right' style='text-align:right'>");
                // The second row spans 11 columns and shows the message with its character count
                // taken from msgContent.Length, so a null msgContent would throw here.
                sbList.Append("<div style='word-wrap:break-word;word-break:break-all;width:860px;float:right;margin-right:5px;'>" + HttpUtility.HtmlEncode(task.msgContent) + "<font color='red'>(共" + task.msgContent.Length + "个字)</font></div>");
                sbList.Append("</td></TR>");
            }
        }
        else
        {
            // An empty or null result gives a single placeholder row instead of an empty body.
            sbList.Append("<TR><td colspan='11'>暂无任务</td></TR>");
        }
        sbList.Append("</TBODY></TABLE>");
        //分页代码
        pageStr = MyPage.PageShow(pageSize, RecordCount, curpage, PageIndex, "account=" + account +"&suserid="+suserid+"&scontent="+scontent+"&smobile="+smobile+"&taskid="+taskidcheck+"&starttime="+starttime+"&endtime="+endtime, "", "", "个任务信息") ?? "";
        return sbList.ToString();
    }

    //计算实际发送数量
    public static int mobilecount(int contentLength, int firstLength, int phonelength)
    {
        // Returns segment count times phonelength. A first-segment limit of 3 or less becomes 70,
        // and empty content counts as length 1. Content that fits the limit costs one unit per
        // phone; longer content is split into chunks of firstLength-3. Example: 150 characters
        // with limit 70 gives ceil(150/67)=3, so 3 per phone; exactly 70 characters gives 1.
        if (firstLength <= 3)
        {
            firstLength = 70;
        }
        if (contentLength <= 0)
        {
            contentLength = 1;
        }
        int length = phonelength;
        int tmpcontentLength = firstLength - 3;
        if (contentLength <= firstLength)
        {
            length = phonelength;
        }
        else
        {
            length = Convert.ToInt32(System.Math.Ceiling((Double)contentLength / (Double)tmpcontentLength)) * phonelength;
        }
        return length;
    }
    
    /// <summary>
    /// 人工完成任务
    /// </summary>
    /// <param name="taskarray"></param>
    public void finishTask(string taskarray)
    {
        // An empty or null id list does nothing at all, including no log entry.
        if (!string.IsNullOrEmpty(taskarray))
        {
             string[] tasks = taskarray.Split(",".ToCharArray());
            foreach (string task in tasks)
            {
                // Each non-empty id is parsed with int.Parse, so a non-numeric id throws. Tasks
                // for which taskInScope returns false are skipped.
                if (!string.IsNullOrEmpty(task.Trim()) && taskInScope("tbl_sms_task", int.Parse(task), userScope()))
                {
                    Model.parenttask mtask = new BLL.TaskBLL().GetParentModel(int.Parse(task));
                    Model.user luser = new BLL.UserBLL().GetModel(mtask.userid);
                    // The per-number count comes from the shared content length and the task
                    // owner's smslong, using phonelength 1.
                    int msgCount = mobilecount(mtask.msgContent.Length, luser.smslong, 1);
                    //终止子任务以及插入运营商状态
                    List<Model.task> taskList = new BLL.TaskBLL().GetModelList(" status=0 and islocked=0 and parenttaskid="+task);
                    foreach (Model.task tmptask in taskList)
                    {
                        // Line breaks become commas and runs of commas are collapsed. For example,
                        // "a\r\n\r\nb" becomes "a,,b" and then "a,b".
                        string mobileStr = tmptask.mobiles.Replace("\r\n", ",").Replace(",,,", ",").Replace(",,", ",");
                        //获取黑名单
                        Common.MobileSet failset = new Common.MobileSet();
                        // Numbers listed in klmobile are excluded from logging below.
                        failset.FromString(mtask.klmobile);

                        Common.MobileSet blackset = new Common.MobileSet();
                        blackset.FromString(mtask.BlackMobile);

                        Common.MobileSet errorset = new Common.MobileSet();
                        errorset.FromString(mtask.errormobile);

                        string[] mobiles = mobileStr.Split(",".ToCharArray());

                        StringBuilder sMobiles = new StringBuilder("");
                        // All log times start from the parent's startTime; a value that
                        // DateTime.Parse cannot read throws and aborts the remaining tasks.
                        DateTime subtime = System.DateTime.Parse(mtask.startTime);
                        // Integer division of the day of the year; for example, day 45 gives
                        // WeekIndex 6.
                        Int32 WeekIndex = subtime.DayOfYear / 7;
                        List<string> cmdlist = new List<string>();
                        for (int i = 1; i <= mobiles.Length; i++)
                        {
                            bool flag = DataValidate.IsMobile(mobiles[i - 1]);
                            // The message id is the current time text with '-', ' ' and ':'
                            // removed, plus the index. The exact text follows the server culture's
                            // DateTime format.
                            string mid = System.DateTime.Now.ToString().Replace("-", "").Replace(" ", "").Replace(":", "") + i;
                            // A number is logged only if DataValidate.IsMobile accepts it and it
                            // is not in the klmobile set.
                            if (flag  && !failset.Contains(mobiles[i-1]))
                            {
                                Model._status status = new Model._status();
                                status.mid = mid + "-" + mobiles[i - 1] + i;
                                status.mobile = mobiles[i - 1];
                                status.taskid = mtask.taskID;
                                status.userid = mtask.userid;
                                status.status = 0;
                                status.content = mtask.msgContent;
                                // Every 20th index moves addtime forward 2 seconds. The index also
                                // counts rejected numbers, so the step follows position in the
                                // list, not the number of rows written.
                                if (i % 20 == 0)
                                {
                                    subtime = subtime.AddSeconds(2);
                                }
                                status.addtime = subtime;
                                //插入运营商
                                StringBuilder sb = new StringBuilder();
                                sb.Append("insert into  tbl_sms_log(");
                                sb.Append("mid,WeekIndex,mobile,taskid,userid,status,addtime,content,interfaceid,actualCount)");
                                sb.Append(" values (");
                                // Every value is quoted into the statement; only content has its
                                // quotes doubled. interfaceid is fixed at 0, and addtime is
                                // written through DateTime's default string form.
                                sb.Append("'" + status.mid + "','" + WeekIndex + "','" + status.mobile + "','" + status.taskid + "','" + status.userid + "','" + status.status + "','" + status.addtime + "','" + (status.content == null ? null : status.content.Replace("'", "''")) + "',0," + msgCount + ")");
                                cmdlist.Add(sb.ToString());
                            }
                        }
                        // Each sub task's inserts run as one transaction, so a failure rolls back
                        // only that sub task's rows.
                        DbHelperSQL.ExecuteSqlTran(cmdlist);
                    }
                }
            }
            // Runs once after the loop using the raw id list plus the userScope() string, not just
            // the ids that passed taskInScope; pending sub tasks become status 3 with success set
            // to msgcount.
            new BLL.InterfaceBLL().Update("update tbl_sms_sub_task set status=3,success=msgcount where status=0 and parenttaskid in(" + taskarray + ")" + userScope());
            // issend=4 takes the finished tasks out of getList's issend=1 filter.
            new BLL.InterfaceBLL().Update("update tbl_sms_task set issend=4,success=msgcount where taskid in(" + taskarray + ")" + userScope());

            //记录日志
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "完成任务" + taskarray;
            // Logged only after both updates succeed; an exception earlier leaves no log entry.
            log.userid = u.userid;
            new LogBLL().Add(log);
        }

    }
    /// <summary>
    /// 终止任务
    /// </summary>
    /// <param name="taskid"></param>
    public void stopTask(string taskid)
    {
        //记录日志
        Model.Log log = new Model.Log();
        // The log entry is written before the stop work, so it exists even if the stop throws.
        log.ip = Utils.GetIp();
        log.content = "终止任务" + taskid;
        log.userid = u.userid;
        new LogBLL().Add(log);

        InterfaceBLL bll = new InterfaceBLL();
        Model.config cmodel = bll.GetConfigModel();
        // A config value of 2 selects the file-based bulk log; any other value uses StopZZTask.
        if (cmodel.stoptaskTypes == 2)
        {
            //终止任务第二种方法
            createSmslogs(taskid);
        }
        else
        {
            //原来的终止任务
            stopsSmsTask(taskid);
        }

        //输出终止完成提示js
        System.Text.StringBuilder sb = new StringBuilder();
        // The alert is written directly to the response, whichever path ran.
        sb.Append("<script language='javascript'>");
        sb.AppendFormat("alert('{0}');", "终止任务！");
        sb.Append("</script>");
        Response.Write(sb.ToString());
    }

    /// <summary>
    /// 获取用户列表的搜索列表
    /// </summary>
    /// <returns></returns>
    private string getUser()
    {
        string userid = Request["userid"];
        if (string.IsNullOrEmpty(userid))
            userid = "";

        // Starts from " 1=1 " so each role clause can be appended with " and "; it uses the same
        // role scoping as getList.
        string strwhere = " 1=1 ";
        if (u.usertype == UserType.business)
        {
            strwhere = strwhere + " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
        }
        else if (u.usertype == UserType.service)
        {
            strwhere = strwhere + " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            strwhere = strwhere + " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        UserBLL userbll = new UserBLL();
        string option = "<option value=''>全部</option>";
        DataSet ds = userbll.GetList(strwhere);
        // A null DataSet or one without tables yields only the no-users option; a table with no
        // rows yields just the "all" option.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // Compares strings, so the request userid must match the column text exactly for the
            // option to be pre-selected; labels are account and company without encoding.
            if (userid.Equals(dr["userid"].ToString()))
            {
               option += "<option value=\"" + dr["userid"].ToString() + "\" selected='selected'>" + dr["account"].ToString() + "：" + dr["company"].ToString() + "</option>";
            }
            else
            {
                option += "<option value=\"" + dr["userid"].ToString() + "\">" + dr["account"].ToString() + "：" + dr["company"].ToString() + "</option>";
            }
        }
        return option;
    }
    
    
    /// <summary>
    /// 终止任务第二种方法：生成发送日志
    /// </summary>
    /// <param name="taskarray"></param>
    public void createSmslogs(string taskarray)
    {
        string LogFormat = "_parentdftask# 终止 finishTask={0}";
       // Records the raw id list before any work, so every stop attempt is logged even if it later
       // fails.
       LogsHelper.Info(LogFormat, taskarray);

        //生成日志
        string[] tasks = taskarray.Split(",".ToCharArray());
        if (tasks != null && tasks.Length > 0)
        {
            foreach (string task in tasks)
            {
                // Uses the same parse and taskInScope check as finishTask; a non-numeric id throws
                // before any database update.
                if (!string.IsNullOrEmpty(task.Trim()) && taskInScope("tbl_sms_task", int.Parse(task), userScope()))
                {
                    Model.parenttask mtask = new BLL.TaskBLL().GetParentModel(int.Parse(task));
                    string filepath = mtask.fileurl;//文件地址
                    // Reads the whole number file from fileurl, which differs from the filepath
                    // used by the list's download link. This read is outside the try, so a missing
                    // file throws out of the method.
                    FileStream fileRead = new FileStream(filepath, FileMode.Open);
                    StreamReader read = new StreamReader(fileRead);
                    string Numbers = read.ReadToEnd();
                    read.Close();
                    fileRead.Close();
                    Numbers = Numbers.Replace(",", "\r\n");
                    // Commas become line breaks, then the text is split on CR/LF with empty
                    // entries dropped, so comma-separated and line-separated files both work.
                    string[] mobiles = Numbers.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    //获取黑名单
                    Common.MobileSet failset = new Common.MobileSet();
                    failset.FromString(mtask.klmobile);

                    Common.MobileSet blackset = new Common.MobileSet();
                    blackset.FromString(mtask.BlackMobile);

                    Common.MobileSet errorset = new Common.MobileSet();
                    errorset.FromString(mtask.errormobile);

                    DateTime subtime = System.DateTime.Parse(mtask.startTime);
                    Int32 intweekIndex = subtime.DayOfYear / 7;
                    List<string> cmdlist = new List<string>();

                    Model.user luser = new BLL.UserBLL().GetModel(mtask.userid);
                    // Default count for the shared content; P2P lines recompute msgCount, and the
                    // new value stays for the lines that follow.
                    int msgCount = mobilecount(mtask.msgContent.Length, luser.smslong, 1);
                    
                    int i = 0;
                    //构建Datatable
                    DataTable dtLog = new DataTable(string.Format("tbl_sms_log"));
                    try
                    {
                        // Columns mirror tbl_sms_log for the bulk insert; ID is never filled in.
                        dtLog.Columns.AddRange(new DataColumn[] { 
                                    new DataColumn("ID", Type.GetType("System.Int32")), new DataColumn("MID", Type.GetType("System.String")), 
                                    new DataColumn("WeekIndex", Type.GetType("System.Int32")), new DataColumn("Mobile", Type.GetType("System.String")), 
                                    new DataColumn("TaskID", Type.GetType("System.Int32")), new DataColumn("InterfaceID", Type.GetType("System.Int32")), 
                                    new DataColumn("Content", Type.GetType("System.String")), new DataColumn("Userid", Type.GetType("System.Int32")), 
                                    new DataColumn("UpdateTime", Type.GetType("System.DateTime")), new DataColumn("AddTime", Type.GetType("System.DateTime")), 
                                    new DataColumn("Status", Type.GetType("System.Int32")), new DataColumn("SubmitErrorCode", Type.GetType("System.String")), 
                                    new DataColumn("ReportErrorCode", Type.GetType("System.String")), new DataColumn("mobilearea", Type.GetType("System.String")),
                                    new DataColumn("ActualCount", Type.GetType("System.Int32"))
                                });
                        foreach (string mmm in mobiles)
                        {
                            i++;
                            string mobile = mmm;
                            string content = mtask.msgContent;
                            // For P2P tasks a line "mobile<TAB>content" carries its own text; any
                            // other shape keeps the whole line as the mobile and uses empty
                            // content.
                            if (mtask.isP2p == 1)
                            {
                                string[] str = mmm.Split("\t".ToCharArray());
                                if (str.Length == 2)
                                {
                                    mobile = str[0];
                                    content = str[1];
                                    msgCount = mobilecount(content.Length, luser.smslong, 1);
                                }
                                else
                                {
                                    mobile = mmm;
                                    content = "";
                                }
                            }
                            
                            string mid = System.DateTime.Now.ToString().Replace("-", "").Replace(" ", "").Replace(":", "") + i;
                            // A number is logged only if it is absent from all three sets; unlike
                            // finishTask, there is no IsMobile check here.
                            if ( !failset.Contains(mobile) && !blackset.Contains(mobile) && !errorset.Contains(mobile))
                            {
                                Model._status status = new Model._status();
                                if (i % 20 == 0)
                                {
                                    subtime = subtime.AddSeconds(2);
                                }
                                DataRow dr = dtLog.NewRow();
                                dr["MID"] = mid + "-" + mobile + i;
                                dr["WeekIndex"] = intweekIndex;
                                dr["Mobile"] = mobile;
                                dr["TaskID"] = mtask.taskID;
                                dr["InterfaceID"] = 0;
                                dr["Content"] = content;
                                dr["Userid"] = mtask.userid;
                                dr["UpdateTime"] = DBNull.Value;
                                dr["AddTime"] = subtime;
                                // Status 20, with both error codes set to the stop label, marks
                                // each number as stopped rather than sent.
                                dr["Status"] = 20;
                                dr["SubmitErrorCode"] = "终止任务";
                                dr["ReportErrorCode"] = "终止任务";
                                dr["mobilearea"] = "";
                                dr["ActualCount"] = msgCount;
                                dtLog.Rows.Add(dr);
                            }
                        }
                        //Build Over ,Bulk Insert
                        DbHelperSQL.ExecuteBulkInsert(dtLog);
                    }

                    catch (Exception ex)
                    {
                        string LogFormatError = "_parentdftask#{0} error={1}";
                        // Errors while building or inserting are logged, and the loop moves on to
                        // the next task; the status updates below still run.
                        LogsHelper.Error(LogFormatError, new Object[] { ex.Message, ex.ToString() });
                    }
                }
            }
            //修改子任务
            new BLL.InterfaceBLL().Update("update tbl_sms_sub_task set status=4,success=msgcount where parenttaskid in(" + taskarray + ")" + userScope());

            //更改父任务状态
            new BLL.InterfaceBLL().Update("update tbl_sms_task set success=msgcount,klnum=msgcount,errnum=0,blackNum=0,errormobile='',blackMobile='',ltmobile='',ydmobile='',dxmobile='',ltnum='',ydnum='',dxnum='' where taskid in(" + taskarray + ")" + userScope());

            // issend=3 removes the stopped tasks from the list's issend=1 filter.
            new BLL.InterfaceBLL().Update("update tbl_sms_task set issend=3 where taskid in(" + taskarray + ")" + userScope());
        }
    }

    /// <summary>
    /// 原来的终止任务操作
    /// </summary>
    /// <param name="taskarray"></param>
    public void stopsSmsTask(string taskarray)
    {
        string[] tasks = taskarray.Split(",".ToCharArray());
        if (tasks != null && tasks.Length > 0)
        {
            foreach (string task in tasks)
            {
                // An empty id list splits into one empty entry, which this check skips. Each
                // accepted task is passed to StopZZTask with its owner and num.
                if (!string.IsNullOrEmpty(task.Trim()) && taskInScope("tbl_sms_task", int.Parse(task), userScope()))
                {
                    Model.parenttask mtask = new BLL.TaskBLL().GetParentModel(int.Parse(task));
                    int result = 0;
                    new BLL.TaskBLL().StopZZTask(int.Parse(task), mtask.userid, mtask.num, out result);
                }
            }
        }
    }
}
