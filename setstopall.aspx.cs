/*
 * Stops pending SMS parent tasks picked by request filters, then tells the parent frame the work
 * is done. Page_Load needs a user in session, and only action "set" runs setstop. setstop builds a
 * SQL filter from the task status, an optional account, optional content and the user's role, then
 * loads the matching parent tasks and joins their IDs into a comma list ending in "0". It writes
 * an audit log and reads the config: stoptaskTypes 2 passes the list to createSmslogs, and any
 * other value passes it to stopsSmsTask. getInterface separately renders a select list of SMS
 * interfaces.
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
using Model;
using Common;
using BLL;
using System.IO;
using System.Collections.Generic;

public partial class _setstopall : Base, System.Web.SessionState.IRequiresSessionState
{
 
    /// <summary>
    /// Session user, set in Page_Load before setstop runs; setstop and getInterface read its
    /// usertype and userid.
    /// </summary>
    public user u;


    protected void Page_Load(object sender, EventArgs e)
    {
        //从Session里判断用户是否已经登录
        object obj_userinfo = Session["userinfo"];
        // With no session user the request goes to session.aspx, and none of the code below is
        // meant to run for it.
        if (obj_userinfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];
        // Only the exact value "set" starts the stop; a missing or different action leaves the
        // page to render normally.
        string action = Request["action"]; 
        if (!string.IsNullOrEmpty(action) && action.Equals("set"))
        {
            setstop();
        }
    }
    private string _taskid = "";

    public string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
    }

    private string _parenttaskid = "";

    public string parenttaskid
    {
        get { return _parenttaskid; }
        set { _parenttaskid = value; }
    }



    /// <summary>
    /// Collects matching task IDs, logs them, stops them the way the config selects, and answers
    /// with a script that alerts and reloads the calling list page.
    /// </summary>
    private void setstop()
    {
        // Only parent tasks whose issend is 6, 7 or 8 are candidates; every clause below is ANDed
        // onto this one.
        string strwherea = " issend in (6,7,8) ";
        string account = Request["account"];

        // If the request has no dealpage, this sets the property to null, not "0", and the reply
        // later falls to the else branch.
        dealpage = Request["dealpage"];//默认为0 待定  作为1  定时待发送

        if (!string.IsNullOrEmpty(account))
        {
            // Single quotes are doubled so the account stays inside the SQL literal, e.g. O'Neil
            // becomes 'O''Neil'.
            strwherea += " and userid in (select userid from tbl_user where account = '" + account.Replace("'", "''") + "')";
        }
        // Business, finance, service and manager users only reach tasks of users assigned to them
        // through the matching column; any other usertype adds no owner restriction.
        if (u.usertype == UserType.business)
        {
            strwherea += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
            strwherea += " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.service)
        {
            strwherea += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            strwherea += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        string scontent = Request["scontent"];
        if (!string.IsNullOrEmpty(scontent))
        {
            // Content must equal the whole stored msgcontent after trimming, not just part of it.
            strwherea += " and msgcontent='" + scontent.Trim().Replace("'", "''") + "'";
        }
        TaskBLL tbll = new TaskBLL();

        List<parenttask> alist = tbll.GetParentTaskModelList(strwherea);

        // Tasks 12 and 15 give "12,15,", and the appended "0" makes "12,15,0", which fits inside
        // IN(...). The stop loops skip the "0". With no match strid stays empty, neither stop
        // method runs, and the log and reply still happen.
        string strid = "";
        if (alist != null && alist.Count > 0)
        {
            foreach (parenttask p in alist)
            {
                strid += p.taskID + ",";
            }
        }

        if (!string.IsNullOrEmpty(strid))
        {
            strid += "0";
        }
        Log log = new Log();
        log.ip = Utils.GetIp();
        // The log is written even when nothing matched, and then the task list in it is empty.
        log.content = "根据查询账户(" + account + ")或者内容(" + (scontent ?? "").Trim() + ")终止该部分待发送任务，任务"+strid+"被终止";
        log.userid = u.userid;
        LogBLL lbll = new LogBLL();
        lbll.Add(log);


        InterfaceBLL ibll = new InterfaceBLL();
        Model.config newconfig = ibll.GetConfigModel();
        // stoptaskTypes 2 writes a stopped log row per recipient and marks the tasks finished; any
        // other value hands each ID to StopZZTask.
        if (newconfig.stoptaskTypes==2)
        {
            if (!string.IsNullOrEmpty(strid))
            {
                createSmslogs(strid);
            }
          
        }
        else
        {
            if (!string.IsNullOrEmpty(strid))
            {
                stopsSmsTask(strid);
            }
           
        }
        if (!string.IsNullOrEmpty(dealpage)&&dealpage.Equals("1"))
        {
            // maiyuanstr carries the list page's query with "rw10" for "=" and "mykj" for "&", so
            // "pagerw102mykjkeyrw10a" becomes "page=2&key=a". It is then escaped for the
            // JavaScript string. dealpage "1" returns to parentdstask.aspx.
            Response.Write("<script type='text/javascript'>alert('操作完成。');parent.locationframehref('parentdstask.aspx?" + HttpUtility.JavaScriptStringEncode(Request["maiyuanstr"].Replace("rw10", "=").Replace("mykj", "&")) + "');</script>");
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('操作完成。');parent.locationframehref('parentdftaskneedcheck.aspx?" + HttpUtility.JavaScriptStringEncode(Request["maiyuanstr"].Replace("rw10", "=").Replace("mykj", "&")) + "');</script>");
        }
        
        // Ends the response so only the alert script reaches the browser.
        Response.End();
    }
    /// <summary>
    /// Default "0", but setstop overwrites it with the request value before reading it.
    /// </summary>
    private string _dealpage = "0";
    public string dealpage
    {
        get
        {
            return _dealpage;
        }
        set
        {
            _dealpage = value;
        }
    }
    /// <summary>
    /// 获取接口信息
    /// </summary>
    /// <returns></returns>
    public string getInterface()
    {
        InterfaceBLL bll = new InterfaceBLL();
        // Lists only non-MMS interfaces with a nonzero ID and errstatus 1. When setuseagents is 1,
        // users other than the admin constant are limited to interfaces granted in tbl_right.
        string strwherea = " ismms=0 and interfaceid<>0 and errstatus=1 ";
        Model.config conf = getConfigInfo();
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && conf != null && conf.setuseagents == 1)
        {
            strwherea += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }
        DataSet ds = bll.GetList(strwherea);
        string strmenu = "<select name='interfaceid' id='interfaceid'>";
        // With no table the method returns an empty string rather than an empty select.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "";
        }


        foreach (DataRow dr in ds.Tables[0].Rows)
        {
             
            strmenu += "<option value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "</option>";
        }
        return strmenu += "</select>";
    }
    /// <summary>
    /// 终止任务并写入发送记录
    /// </summary>
    /// <param name="taskarray"></param>
    public void createSmslogs(string taskarray)
    {
        // Logs the whole ID list before any task is processed.
        string formate = "_parentdftask# 终止 finishTask={0}";
        LogsHelper.Info(formate,taskarray);
       
        // "12,15,0" splits into "12", "15" and "0"; blank entries and "0" are skipped.
        string[] taskarrays = taskarray.Split(",".ToCharArray());
        if (taskarrays != null && taskarrays.Length > 0)
        {
            for (int i = 0; i < taskarrays.Length; i++)
            {
                string tstaskid = taskarrays[i];
                if (!string.IsNullOrEmpty(tstaskid.Trim())&&tstaskid.Trim()!="0")
                {

                    parenttask ptask = new TaskBLL().GetParentModel(int.Parse(tstaskid));

                    // The file at fileurl holds the task's recipients. It is read before the try
                    // block below, so a read error there is not caught by that handler.
                    string filepath = ptask.fileurl;


                    // 使用 FileStream 开读指定文本文件。
                    FileStream myFile = new FileStream(filepath, FileMode.Open);

                    // 使用 TextReader 类的派生类 StreamReader 来读取文件。
                    StreamReader sr = new StreamReader(myFile);

                    // 读取文件的所有行，直到到达末尾。
                    string telContent = sr.ReadToEnd();
                    // 关闭 StreamReader 对象，清理资源。
                    sr.Close();
                    myFile.Close();

                    // Commas become line breaks, and the split treats CR and LF as separate
                    // separators with empty entries dropped, so "a,b\r\nc" yields a, b and c.
                    telContent = telContent.Replace(",", "\r\n");
                    string[] mobiles = telContent.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);





                    // Numbers found in the klmobile, BlackMobile or errormobile sets get no log
                    // row.
                    Common.MobileSet kmobileSet = new Common.MobileSet();
                    kmobileSet.FromString(ptask.klmobile);

                    Common.MobileSet bmobileSet = new Common.MobileSet();

                    bmobileSet.FromString(ptask.BlackMobile);

                    Common.MobileSet errmobileset = new Common.MobileSet();

                    errmobileset.FromString(ptask.errormobile);
                    // Timestamps start at the task's startTime. WeekIndex is DayOfYear / 7, so day
                    // 45 gives 6.
                    DateTime dtnow = DateTime.Parse(ptask.startTime);
                    int weekchangeindex = dtnow.DayOfYear / 7;

                    Model.user usermodel = new UserBLL().GetModel(ptask.userid);
                    // Billed segment count from the message length and the owner's smslong
                    // setting; P2P lines recompute it below.
                    int actcount = Common.CommonsPagesCtrlDealHelper.mobilecount(ptask.msgContent.Length, usermodel.smslong, 1);




                    // n counts every line, including skipped numbers, and feeds both MID and the
                    // timestamp spacing.
                    int n = 0;
                    DataTable dt = new DataTable(string.Format("tbl_sms_log"));
                    try
                    {
                        DataColumnCollection columns = dt.Columns;

                        columns.AddRange(new DataColumn[]{
                new DataColumn("ID",System.Type.GetType("System.Int32")),
                new DataColumn("MID",System.Type.GetType("System.String")),
                new DataColumn("WeekIndex",System.Type.GetType("System.Int32")),
                new DataColumn("Mobile",System.Type.GetType("System.String")),
                new DataColumn("TaskID",System.Type.GetType("System.Int32")),
                new DataColumn("InterfaceID",System.Type.GetType("System.Int32")),
                new DataColumn("Content",System.Type.GetType("System.String")),
                new DataColumn("Userid",System.Type.GetType("System.Int32")),
                new DataColumn("UpdateTime",System.Type.GetType("System.DateTime")),
                new DataColumn("AddTime",System.Type.GetType("System.DateTime")),
                new DataColumn("Status",System.Type.GetType("System.Int32")),
                new DataColumn("SubmitErrorCode",System.Type.GetType("System.String")),
                new DataColumn("ReportErrorCode",System.Type.GetType("System.String")),
                new DataColumn("mobilearea",System.Type.GetType("System.String")),
                new DataColumn("ActualCount",System.Type.GetType("System.Int32"))
            });
                        foreach (string tel in mobiles)
                        {
                            n++;
                            string tl = tel;
                            string msgcontent = ptask.msgContent;

                            #region P2P
                            if (ptask.isP2p == 1)
                            {
                                // A P2P line "mobile<TAB>content" supplies its own number and
                                // text. Any other shape keeps the whole line as the number with
                                // empty content.
                                string[] tmodel = tel.Split(Convert.ToChar("\t"));
                                if (tmodel.Length == 2)
                                {
                                    tl = tmodel[0];
                                    msgcontent = tmodel[1];
                                    actcount = Common.CommonsPagesCtrlDealHelper.mobilecount(msgcontent.Length, usermodel.smslong, 1);
                                }
                                else
                                {
                                    tl = tel;
                                    msgcontent = "";
                                    
                                }
                            }

                            #endregion

                            // Built from the current time text with "-", spaces and ":" removed,
                            // plus n; the exact digits depend on the culture's date format.
                            string logid = DateTime.Now.ToString().Replace("-", "").Replace(" ", "").Replace(":", "") + (n);
                            if (kmobileSet.Contains(tl) || bmobileSet.Contains(tl) || errmobileset.Contains(tl))
                            { }
                            else
                            {
                                DataRow row = dt.NewRow();
                                row["MID"] = logid + "-" + tl + n;
                                row["WeekIndex"] = weekchangeindex;
                                row["Mobile"] = tl;
                                row["TaskID"] = ptask.taskID;
                                row["InterfaceID"] = 0;
                                row["Content"] = msgcontent;
                                row["Userid"] = ptask.userid;
                                row["UpdateTime"] = DBNull.Value;
                                if (n % 20 == 0)
                                    dtnow = dtnow.AddSeconds(2);
                                row["AddTime"] = dtnow;
                                // Status 20 and both error codes mark the row as a stopped-task
                                // record.
                                row["Status"] = 20;
                                row["SubmitErrorCode"] = "终止任务";
                                row["ReportErrorCode"] = "终止任务";
                                row["mobilearea"] = "";
                                row["ActualCount"] = actcount;
                                dt.Rows.Add(row);
                            }
                        }

                        // One bulk insert per task. An exception in this block is logged, and the
                        // loop moves on to the next task.
                        DbHelperSQL.ExecuteBulkInsert(dt);
                    }

                    catch (Exception ex)
                    {
                        string formates = "_parentdftask#{0} error={1}";
                        LogsHelper.Error(formates, ex.Message, ex.ToString());
                    }



                }

            }
         

            // After all tasks are handled, these three updates cover the whole list: sub-tasks get
            // status 3, success counts are set to msgcount, per-number fields are cleared, and
            // issend becomes 4 last.
            new InterfaceBLL().Update(string.Format("update tbl_sms_sub_task set status=3,success=msgcount where parenttaskid in(" + taskarray + ")"));

            new InterfaceBLL().Update(string.Format("update tbl_sms_task set success=msgcount,klnum=msgcount,errnum=0,blackNum=0,errormobile='',blackMobile='',ltmobile='',ydmobile='',dxmobile='',ltnum='',ydnum='',dxnum='' where taskid in(" + taskarray + ")"));
            
            new InterfaceBLL().Update(string.Format("update tbl_sms_task set issend=4 where taskid in(" + taskarray + ")"));
        }
    }
    /// <summary>
    /// 终止任务
    /// </summary>
    /// <param name="taskarray"></param>
    public void stopsSmsTask(string taskarray)
    {
        // Same split and skip rules as createSmslogs, but no log rows are written here.
        string[] taskarrays = taskarray.Split(",".ToCharArray());
        if (taskarrays != null && taskarrays.Length > 0)
        {
            for (int i = 0; i < taskarrays.Length; i++)
            {
                string tstaskid = taskarrays[i];
                if (!string.IsNullOrEmpty(tstaskid.Trim())&&tstaskid.Trim()!="0")
                {

                    // The parent task supplies the owner userid and num that StopZZTask takes.
                    parenttask ptask = new TaskBLL().GetParentModel(int.Parse(tstaskid));
                    int result = 0;
                    // The result is returned through the out parameter and not read here.
                    new TaskBLL().StopZZTask(int.Parse(tstaskid), ptask.userid, ptask.num, out result);
                    
                }
              
            }
            
        }
    }
  
}
