/*
 * Lists parent multimedia-message tasks that are still in packaging (status 0, 6, 7 or 8) and runs
 * bulk actions on them. On a first, non-postback request, Page_Load requires a session user and
 * right 81. It then dispatches on the "action" query value, passing the comma-separated "taskid"
 * value to one handler, and stores the HTML rows from getList in ViewState. Handlers change tasks
 * through the business-layer classes, and most limit rows with the clause from taskScope() or with
 * taskInScope. Finish, use, pause and stop write a Log entry, emit an alert-and-redirect script
 * and end the response, so getList does not run after them. The field u, set in Page_Load,
 * supplies the user id and type to every handler and to getList.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using BLL;
using Model;
using System.Data;
using SeldeVan.MMs.MMLib;

public partial class _parentdfmmstask : Common.Base
{
    /// <summary>
    /// Logged-in user taken from Session["userinfo"]; it is assigned only in Page_Load after the
    /// session and right checks, so handlers and getList rely on Page_Load running first.
    /// </summary>
    public user u;
    /// <summary>
    /// Rows per page; the same value goes to the paged query and to the pager markup.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;    
    /// <summary>
    /// Filled through the out parameter of GetPageParentList in getList, then copied into
    /// RecordCount.
    /// </summary>
    private int recordCount = 0;
    private string _endtime = "";
    private string _starttime = "";
    private string _param;
    private string _pageStr = "";
    private string _account;
    private string _titles;

    #region 属性

    public string param
    {
        get
        {
            return this._param;
        }
        set
        {
            this._param = value;
        }
    }
    

    /// <summary>
    /// Holds the "account" query value that getList uses as a filter and repeats into the pager
    /// links.
    /// </summary>
    public string account
    {
        set
        {
            this._account = value;
        }
        get
        {
            return _account;
        }
    }
    /// <summary>
    /// Holds the "titles" query value that getList matches against TaskName and repeats into the
    /// pager links.
    /// </summary>
    public string titles
    {
        set
        {
            this._titles = value;
        }
        get
        {
            return _titles;
        }
    }



    /// <summary>
    /// 设置或获取当前页码
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }

    /// <summary>
    /// 设置或获取记录总数量
    /// </summary>
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    /// <summary>
    /// 设置或获取搜索结束时间
    /// </summary>
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    /// <summary>
    /// 设置或获取搜索开始时间
    /// </summary>
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    /// <summary>
    /// 设置分页字符
    /// </summary>   
    public string pageStr
    {
        // Set by getList from Common.MyPage.PageShow; getList turns a null result into an empty
        // string before the page reads it.
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    #endregion
    /// <summary>
    /// All checks and actions run only when the request is not a postback.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {

            object userinfo = this.Session["userinfo"];
            // With no session user, control moves to session.aspx before any handler can read u.
            if (userinfo == null)
            {
                this.Server.Transfer("session.aspx");
                this.Response.End();
            }

            // Lacking right 81, the page writes an alert and a redirect to Default.aspx, and
            // Response.End stops the request before any action runs.
            if (!checkright(81))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
			Common.DataSecurity.ProcessRequest();	//SQL注入语句拦截程序
            u = (user)Session["userinfo"];
            string type = Request["action"];
            // A missing action becomes "" so the Equals calls below cannot hit null; unknown
            // actions fall through to listing only.
            if (string.IsNullOrEmpty(type))
            {
                type = "";
            }
            if (type.Equals("send"))
            {
                sendTask(Request["taskid"]);
            }
            else if (type.Equals("nosend"))
            {
                nosendTask(Request["taskid"]);
            }
            else if (type.Equals("pause"))
            {
                pauseTask(Request["taskid"]);
            }
            else if (type.Equals("use"))
            {
                useTask(Request["taskid"]);
            }
            else if (type.Equals("finish"))
            {
                finishTask(Request["taskid"]);
            }
            else if (type.Equals("stop"))
            {
                stopTask(Request["taskid"]);
            }
            else if (type.Equals("download"))
            {
                downloagMms(Request["taskid"]);
            }
            else if (type.Equals("sortr"))
            {
                sortr(Request["taskid"]);
            }
            else if (type.Equals("sortAll"))
            {
                sortAll();
            }
            // Reached after send, nosend and sortr, whose changes therefore show in the rebuilt
            // list.
            ViewState["taskList"] = getList();
        }
    }
    public void sortAll()
    {

    }
    /// <summary>
    /// 将任务编号串转换为只含数字的编号列表
    /// </summary>
    /// <param name="taskid"></param>
    /// <returns></returns>
    private static string toIdList(string taskid)
    {
        // Each piece is trimmed and kept only if it parses as an int, then written back from that
        // int, e.g. " 12, x,7 ,," gives "12,7"; null or empty input gives "".
        List<string> list = new List<string>();
        if (!string.IsNullOrEmpty(taskid))
        {
            foreach (string id in taskid.Split(",".ToCharArray()))
            {
                int n;
                if (int.TryParse(id.Trim(), out n))
                {
                    list.Add(n.ToString());
                }
            }
        }
        return string.Join(",", list.ToArray());
    }
    /// <summary>
    /// 任务重新分包
    /// </summary>
    /// <param name="taskid"></param>
    public void sortr(string taskid)
    {
        // Resets tasks so they are packaged again: it removes their sub-tasks and some log rows
        // and clears their counters.
        ParentMMSTaskBLL tb = new ParentMMSTaskBLL();
        string[] ids = taskid.Split(",".ToCharArray());
        string tasknames = "";
        if (ids != null && ids.Length > 0)
        {
            foreach (string id in ids)
            {
                if (!string.IsNullOrEmpty(id.Trim()))
                {
                    parentmmstask t = tb.GetModel(int.Parse(id.Trim()));
                    // A task is reset only if its status is one this page lists (0, 6, 7 or 8) and
                    // taskInScope accepts it for the current user; others are skipped silently and
                    // left out of the alert text.
                    if ((t.Status == 0 || t.Status == 6 || t.Status == 7 || t.Status == 8) && taskInScope("tbl_mms_task", int.Parse(id.Trim()), taskScope()))
                    {
                        // Ids collect with a leading comma, so resetting 12 then 7 gives ",12,7".
                        tasknames = tasknames + "," + id;
                        // Sub-tasks are deleted before the parent row is reset to status 0 with
                        // isread 0, which getList then shows as packaging in progress.
                        tb.executeSql("delete from tbl_mms_sub_task where TaskID=" + id.Trim());

                        tb.executeSql("update tbl_mms_task set isread=0,issend=0,Status=0,Remark='',Errnum=0,blackNum=0,DeductNum=0,ErrMobiles='',blackMobile='',DeductMobiles='',Cunum=0,Cmnum=0,Ctnum=0,CuMobiles='',CmMobiles='',CtMobiles='' where taskid=" + id.Trim());
                        
                        StringBuilder sb = new StringBuilder("");
                        // Log rows deleted are limited to SendTime at or after the task's
                        // CreateTime and to the week range for AtTime: week = DayOfYear / 7, so
                        // day 45 gives 6 and weekIndexStr(6, 7) supplies that clause.
                        sb.Append(" and SendTime>='" + t.CreateTime.ToString() + "'");
                        int week = t.AtTime.DayOfYear / 7;
                        sb.Append(Common.MyPage.weekIndexStr(week, week + 1));
                        tb.executeSql("delete from tbl_mms_log where 1=1 " + sb + " and taskid=" + id.Trim());
                    }
                }
            }
        }
        // One log entry is written per call, even when no task was reset.
        Log l = new Log();
        l.ip = Common.Utils.GetIp();
        l.content = "彩信任务" + tasknames + "重新分包";
        l.userid = u.userid;
        new LogBLL().Add(l);

        System.Text.StringBuilder sb2 = new System.Text.StringBuilder();
        sb2.Append("<script language='javascript'>");
        sb2.AppendFormat("alert('{0}');", ("任务" + tasknames + "重新分包！"));
        sb2.Append("</script>");
        // No Response.End here, so Page_Load goes on to rebuild the list under the alert.
        Response.Write(sb2.ToString());
    }
    /// <summary>
    /// 下载彩信文件（打包成ZIP文件）
    /// </summary>
    /// <param name="taskid"></param>
    public void downloagMms(string taskid)
    {
        // Right 834 is required; Response.End stops the request when it is missing.
        if (!checkright(834))
        {
            Response.Write("<script type='text/javascript'>alert('你无权下载！');history.back();</script>");
            Response.End();
        }
        ParentMMSTaskBLL tb = new ParentMMSTaskBLL();
        parentmmstask t = tb.GetModel(int.Parse(taskid));
        // The task's owner must pass isOwnUser before its file is read.
        if (!isOwnUser(t.UserID))
        {
            Response.Write("<script type='text/javascript'>alert('你无权下载！');history.back();</script>");
            Response.End();
        }
        string file = t.MMFilePath;
        // MMFilePath is a server file path; when it is missing, the browser gets an alert and goes
        // back.
        if (System.IO.File.Exists(file))
        {
            // The message file is opened, turned into a content list and zipped in memory into one
            // byte array, which is sent as the response body.
            MMFile mf = MMFile.Open(file);
            List<Common.MM7Content> contents = Common.MMFileToZipHelper.GenerateContentList(mf);
            byte[] result = Common.MMFileToZipHelper.ZipMMFile(contents);
            Response.ContentType = "application/x-zip-compressed";
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
            // The download name is the URL-encoded task name plus ".zip".
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(t.TaskName) + ".zip");
            Response.BinaryWrite(result);
            Response.End();
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('彩信文件不存在！');history.back();</script>");
            Response.End();
        }
    }
    /// <summary>
    /// 根据类型获取相应账户
    /// </summary>
    /// <returns></returns>
    private string getUser()
    {
        // Builds option tags for the accounts linked to the current user by business, finance,
        // service or manager id; other user types get no extra filter ("1=1"). The option whose
        // userid matches the "userid" query value is preselected.
        string userid = Request["userid"];
        if (string.IsNullOrEmpty(userid))
        {
            userid = "";
        }
        string where = " 1=1 ";
        UserBLL sb = new UserBLL();
        if (u.usertype == Common.UserType.business)
        {
            where += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.finance)
        {
            where += " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.service)
        {
            where += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.manager)
        {
            where += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        UserBLL ub = new UserBLL();
        string option = "<option value=''>全部</option>";
        DataSet ds = ub.GetList(where);
        // A null DataSet or one with no tables gives a single placeholder option; an empty table
        // gives only the "all" option.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow d in ds.Tables[0].Rows)
        {
            if (userid.Equals(d["userid"].ToString()))
            {
                option += "<option value=\"" + d["userid"] + "\" selected='selected'>" + HttpUtility.HtmlEncode(d["account"].ToString()) + "：" + HttpUtility.HtmlEncode(d["company"].ToString()) + "</option>";
            }
            else
            {
                option += "<option value=\"" + d["userid"] + "\">" + HttpUtility.HtmlEncode(d["account"].ToString()) + "：" + HttpUtility.HtmlEncode(d["company"].ToString()) + "</option>";
            }
        }
        return option;
    }
    /// <summary>
    /// 审核不通过
    /// </summary>
    /// <param name="taskid"></param>
    public void nosendTask(string taskid)
    {
       // Sets isaudit to 3, which getList shows as audit rejected; no log entry or response script
       // is written.
       new InterfaceBLL().Update("update tbl_mms_task set isaudit=3 where taskid in(" + toIdList(taskid) + ")" + taskScope());
    }
    /// <summary>
    /// 开始发送
    /// </summary>
    /// <param name="taskid"></param>
    public void sendTask(string taskid)
    {
        // Sets isaudit to 2, which getList shows as manually approved; no log entry or response
        // script is written.
        new InterfaceBLL().Update("update tbl_mms_task set isaudit=2 where taskid in(" + toIdList(taskid) + ")" + taskScope());
    }
    /// <summary>
    /// 完成任务处理
    /// </summary>
    /// <param name="taskid"></param>
    public void finishTask(string taskid)
    {
         // Marks parent tasks as status 4 with success equal to TotalCount and their sub-tasks as
         // status 3, then writes one log row per accepted number for each task.
         new InterfaceBLL().Update("update tbl_mms_task set status=4,success=TotalCount where taskid in(" + toIdList(taskid) + ")" + taskScope());
         new InterfaceBLL().Update("update tbl_mms_sub_task set status=3,success=TotalCount where taskid in(" + toIdList(taskid) + ")" + taskScope());

        string[] ids = toIdList(taskid).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        if (ids != null && ids.Length > 0)
        {
            foreach (string id in ids)
            {
                // Scope is checked again per id, so ids outside the user's scope get no log rows.
                if (!taskInScope("tbl_mms_task", int.Parse(id), taskScope()))
                    continue;
                parentmmstask task = new ParentMMSTaskBLL().GetModel(int.Parse(id));
                string sendTime = task.CreateTime.ToString();
                string[] ss = sendTime.Split("-".ToCharArray());
                string yearMonth = "";
                for (int i = 0; i < ss.Length; i++)
                {
                    string part = ss[i];
                    if (i == 0)
                    {
                        yearMonth = part;
                    }
                    else if (i == 1)
                    {
                        if (int.Parse(part) >= 10)
                        {
                            yearMonth += part;
                        }
                        else
                        {
                            yearMonth = yearMonth + "0" + part;
                        }
                    }
                }
                string nofile = task.NoFilePath;
                string sendMobs = task.Mobiles;
                // Numbers listed in the task's DeductMobiles are skipped when log rows are built.
                Common.MobileSet blackSet = new Common.MobileSet();
                blackSet.FromString(task.DeductMobiles);

                string[] mobiles = sendMobs.Split(",".ToCharArray());
                StringBuilder str = new StringBuilder("");
                DateTime sendAt = task.AtTime;
                DateTime createTime = task.CreateTime;
                // Week index for the inserted rows is CreateTime.DayOfYear / 7, e.g. day 45 gives
                // 6.
                int week = createTime.DayOfYear / 7;
                List<string> sql = new List<string>();
                // i is 1-based and counts every entry, skipped ones included, so at i = 20, 40, …
                // sendAt moves 2 seconds later: with 45 numbers the last rows carry AtTime plus 4
                // seconds.
                for (int i = 1; i <= mobiles.Length; i++)
                {
                    bool isMobile = Common.DataValidate.IsMobile(mobiles[i - 1]);
                    // mmsId is the current time's text with "-", spaces and ":" removed, plus i;
                    // the stored MMsID further appends the mobile and i again.
                    string mmsId = DateTime.Now.ToString().Replace("-", "").Replace(" ", "").Replace(":", "") + i.ToString();
                    if (isMobile && !(blackSet.Contains(mobiles[i - 1])))
                    {
                        if (i % 20 == 0)
                        {
                            sendAt = sendAt.AddSeconds(2);
                        }
                        System.Text.StringBuilder strSql = new System.Text.StringBuilder();
                        strSql.Append("insert into tbl_mms_log(");
                        strSql.Append("WeekIndex, MMsID,mobile,taskid,userid,status,SendTime,TaskName,interfaceid) ");
                        strSql.Append(" values (");
                        strSql.Append(week + ",'" + mmsId + mobiles[i - 1] + i + "','" + mobiles[i - 1] + "','" + task.TaskID + "','" + task.UserID + "','" + 0 + "','" + sendAt + "','" + (task.TaskName == null ? null : task.TaskName.Replace("'", "''")) + "',0)");
                        sql.Add(strSql.ToString());
                    }
                }
                // All inserts for one task run in a single ExecuteSqlTran call.
                Common.DbHelperSQL.ExecuteSqlTran(sql);
            }
        }


        // The log text uses the raw taskid string as received, not the filtered list.
        Log l = new Log();
        l.ip = Common.Utils.GetIp();
        l.content = "完成彩信任务" + taskid;
        l.userid = u.userid;
        new LogBLL().Add(l);

        StringBuilder str2 = new StringBuilder();
        str2.Append("<script language='javascript'>");
        str2.AppendFormat("alert('{0}');", "完成彩信任务！");
        str2.AppendFormat("location.href='{0}'", "parentdfmmstask.aspx");
        str2.Append("</script>");
        Response.Write(str2.ToString());
        Response.End();
    }
    /// <summary>
    /// 启动任务
    /// </summary>
    /// <param name="taskid"></param>
    public void useTask(string taskid)
    {
        Log l = new Log();
        l.ip = Common.Utils.GetIp();
        l.content = "启动彩信任务" + taskid;
        l.userid = u.userid;
        new LogBLL().Add(l);
        // The log entry is written before status is set back to 0.
        new InterfaceBLL().Update("update tbl_mms_task set status=0 where taskid in(" + toIdList(taskid) + ")" + taskScope());

        StringBuilder str = new StringBuilder();
        str.Append("<script language='javascript'>");
        str.AppendFormat("alert('{0}');", "启动任务！");
        str.AppendFormat("location.href='{0}'", "parentdfmmstask.aspx");
        str.Append("</script>");
        Response.Write(str.ToString());
        Response.End();
    }
    /// <summary>
    /// 暂停任务
    /// </summary>
    /// <param name="taskid"></param>
    public void pauseTask(string taskid)
    {
        Log l = new Log();
        l.ip = Common.Utils.GetIp();
        l.content = "暂停任务" + taskid;
        l.userid = u.userid;
        new LogBLL().Add(l);
        // Status 5 is not among the statuses getList shows, so paused tasks leave this list.
        new InterfaceBLL().Update("update tbl_mms_task set status=5 where taskid in(" + toIdList(taskid) + ")" + taskScope());

        StringBuilder str = new StringBuilder();
        str.Append("<script language='javascript'>");
        str.AppendFormat("alert('{0}');", "暂停任务！");
        str.AppendFormat("location.href='{0}'", "parentdfmmstask.aspx");
        str.Append("</script>");
        Response.Write(str.ToString());
        Response.End();
    }
    /// <summary>
    /// 终止任务
    /// </summary>
    /// <param name="taskid"></param>
    public void stopTask(string taskid)
    {
        Log l = new Log();
        l.ip = Common.Utils.GetIp();
        l.content = "终止任务" + taskid;
        l.userid = u.userid;
        new LogBLL().Add(l);

        string[] ids = toIdList(taskid).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        if (ids != null && ids.Length > 0)
        {
            foreach (string id in ids)
            {
                // The task is loaded before the scope check, and StopZZMMSTask runs only for tasks
                // in scope; its out count is not read.
                parentmmstask task = new ParentMMSTaskBLL().GetModel(int.Parse(id));
                int count = 0;
                if (taskInScope("tbl_mms_task", int.Parse(id), taskScope()))
                    new ParentMMSTaskBLL().StopZZMMSTask(int.Parse(id), task.UserID, out count);
            }
        }

        StringBuilder str = new StringBuilder();
        str.Append("<script language='javascript'>");
        str.AppendFormat("alert('{0}');", "终止任务！");
        str.AppendFormat("location.href='{0}'", "parentdfmmstask.aspx");
        str.Append("</script>");
        Response.Write(str.ToString());
        Response.End();
    }

    public string getList()
    {
        string table = "";
        // Base filter keeps statuses 0, 6, 7 and 8; the user-type clauses below also include the
        // user's own id, unlike getUser.
        string where = " status in(0,6,7,8) ";
        UserBLL sb = new UserBLL();
        if (u.usertype == Common.UserType.business)
        {
            where += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + " or userid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.finance)
        {
            where += " and userid in(select userid from tbl_user where financialuserid=" + u.userid + " or userid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.service)
        {
            where += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + " or userid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.manager)
        {
            where += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + " or userid=" + u.userid + ")";
        }
        string userid = Request["userid"];
        int uid;
        // The userid filter is applied only when the value parses as an integer.
        if (!string.IsNullOrEmpty(userid) && int.TryParse(userid.Trim(), out uid))
        {
            where += " and userid=" + uid;
        }
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            where += " and userid in (select userid from tbl_user where account like '%" + account.Replace("'", "''") + "%')";
        }
        titles = Request["titles"];
        if (!string.IsNullOrEmpty(titles))
        {
            where += " and TaskName like '%" + titles.Replace("'", "''") + "%' ";
        }

        string field = "*";
        string order = "order by priority desc,taskid desc";
        ParentMMSTaskBLL taskBLL = new ParentMMSTaskBLL();
        // PageIndex comes from "page", defaulting to 1; results are sorted by priority, then by
        // newest taskid.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        List<parentmmstask> data = taskBLL.GetPageParentList(pageSize, PageIndex, where, field, out recordCount, order);
        RecordCount = recordCount;
        // Reads the same "page" value again; both this and PageIndex go to PageShow.
        int currentIndex = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        if (data != null && data.Count > 0)
        {
            foreach (var m in data)
            {
                string sendTime = m.AtTime.ToString();
                string statusCell = "";
                string isaudit = "";
                if (m.isaudit == 0)
                {
                    isaudit = "<font color='blue'>待审核</font>";
                }
                else if (m.isaudit == 1)
                {
                    isaudit = "<font color='green'>自动通过</font>";
                }
                else if (m.isaudit == 2)
                {
                    isaudit = "<font color='green'>手动通过</font>";
                }
                else if (m.isaudit == 3)
                {
                    isaudit = "<font color='red'>审核不通过</font>";
                }
                // Status 0 shows packaging while isread is 0 and ready-to-send when isread is 1
                // and issend is 6; other status-0 combinations reach the final branch and show as
                // abnormal with the remark.
                if (m.Status == 0 && m.isread == 0)
                {
                    statusCell += "<td>正在分包</td>";
                }
                else if (m.Status == 0 && m.isread == 1 && m.issend == 6)
                {
                    statusCell += "<td>分包完成，待发送</td>";
                }
                else if (m.Status == 6)
                {
                    statusCell += "<td>分包完成，待发送</td>";
                }
                else if (m.Status == 7)
                {
                    statusCell += "<td>分包异常，待处理<br>" + HttpUtility.HtmlEncode(m.Remark) + "</td>";
                }
                else if (m.Status == 8)
                {
                    statusCell += "<td>分包完成，包含未分配通道<br>" + HttpUtility.HtmlEncode(m.Remark) + "</td>";
                }
                else
                {
                    statusCell += "<td>分包异常，待处理<br>" + HttpUtility.HtmlEncode(m.Remark) + "</td>";
                }
                string ismms = "";
                if (m.Ismms == 1)
                {
                    ismms = "彩信";
                }
                else
                {
                    ismms = "手机报";
                }
                // An empty send time, or one containing the literal checked here, is shown as send
                // immediately; the IndexOf test alone covers both Equals tests.
                if (string.IsNullOrEmpty(sendTime) || sendTime.Equals("1900-1-1") || sendTime.Equals("1900-1-1 00:00:00") || sendTime.IndexOf("1900-1-1") != -1)
                {
                    sendTime = "立即发送";
                }
                // Each row's checkbox value is the TaskID, the form that the action handlers
                // accept in their comma-separated taskid.
                table += "<TR ><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + m.TaskID + "' /> " + m.TaskID + "</td><td>" + HttpUtility.HtmlEncode(m.account) + "</td><td>" + m.Priority + "</td><td>" + isaudit + "</td><td>" + m.TotalCount + "</td>" + statusCell + "<td><font color='#ff9900'>" + m.CreateTime + "</font></td><td><font color='#ff9900'>" + sendTime + "</font></td><td>" + HttpUtility.HtmlEncode(m.TaskName) + "</td>";
                table += "<td>" + ismms + "</td>";
                table += "<td>";
                // Link columns depend on rights 816, 219 and 834; right 834 also gates downloagMms
                // itself.
                if (checkright(816))
                {
                    table += "<a href='subdfmmstask.aspx?taskid=" + m.TaskID + "'>子任务</a> |";
                }
                if (checkright(219))
                {
                    table += " <a href='" + m.NoFileRelativePath + "'>下载号码</a>  |";
                }
                if (checkright(834))
                {
                    table += " <a href='parentdfmmstask.aspx?action=download&taskid=" + m.TaskID + "'>导出</a>";
                    // The task name is first JavaScript-string-encoded and then attribute-encoded
                    // because it sits inside a quoted script call inside an HTML attribute.
                    table += "| <a href='#' onclick=\"showmmsinfos('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(m.TaskName)) + "','" + m.TaskID + "')\">预览</a>";
                    
                }
                table += "</td>";
                table += "</TR>";
            }
        }
        else
        {
            // Spans all 12 columns of a task row.
            table += "<TR><td colspan='12' style='padding-left:5px;'>暂无任务</td></TR>";
        }
        // The pager query string carries account and titles so those filters stay applied across
        // pages.
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, currentIndex, PageIndex, "account=" + account + "&titles=" + titles, "", "", "个任务信息");
        if (string.IsNullOrEmpty(pageStr))
        {
            pageStr = "";
        }
        return table;
    }
}
