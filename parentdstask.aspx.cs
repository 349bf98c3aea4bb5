/*
 * Lists parent SMS tasks whose send state is 0, 6, 7 or 8 as HTML table rows, and applies bulk
 * actions to them. Page_Load checks the session user and right 21, loads that user into u, runs
 * the single action named by the "action" request value on the comma-separated "ids", then builds
 * the table with getList and keeps it in ViewState. getList, getUser and sortAllTask limit tasks
 * by role to users linked to the current staff account, and the per-task actions gate or restrict
 * their SQL with taskInScope and the fragment from taskScope(). finishTask and createSmslogs share
 * one flow: read each task's number file, drop excluded numbers, bulk insert one log row per
 * remaining number, then update status only for tasks whose insert succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using Model;
using BLL;
using Common;
using System.IO;
using System.Data;


public partial class parentdstask : Common.Base
{
    #region
    /// <summary>
    /// Holds the filter query string encoded by getList for the subtask links; it has a value only
    /// after getList has run.
    /// </summary>
    public string param { get { return _param; } set { _param = value; } }
    public string company { get { return _company; } set { _company = value; } }
    private string _param;
    private string _company = "";
    #endregion 

 /// <summary>
 /// The logged-in user, read from session in Page_Load; getList and every action read its usertype
 /// and userid, so it must be set before any of them run.
 /// </summary>
 public Model.user u;


    /// <summary>
    /// Page size passed both to the paged query and to the pager: 50 tasks per page.
    /// </summary>
    private int pageSize = 50;  //设置每页显示的数据条数 

     private int pageIndex = 1;//初始化页面
    public string account { get { return _account; } set { _account = value; } }
    private string _account = "";
    /// <summary>
    /// 1-based page number, set in getList from the "page" request value with 1 as the fallback.
    /// </summary>
    public int PageIndex { get { return pageIndex; } set { pageIndex = value; } }

    public string isaudit { get { return _isaudit; } set { _isaudit = value; } }
  
    private int recordCount;


    /// <summary>
    /// Total number of matching tasks across all pages, reported by the paged query and used by the
    /// pager.
    /// </summary>
    public int RecordCount { get { return recordCount; } set { recordCount = value; } }
   
    public string endtime { get { return _endtime; } set { _endtime = value; } }
    private string _isaudit = "";
    private string _endtime = "";
    
    public string starttime { get { return _starttime; } set { _starttime = value; } }
    private string _starttime = "";
    private string _pageStr = "";
    public string pageStr { get { return _pageStr; } set { _pageStr = value; } }
   public string taskidcheck { get { return _taskidcheck; } set { _taskidcheck = value; } }
  
  public string suserid { get { return _suserid; } set { _suserid = value; } }
 

  public string scontent { get { return _scontent; } set { _scontent = value; } }
  public string smobile { get { return _smobile; } set { _smobile = value; } }
  public string issend { get { return _issend; } set { _issend = value; } }
  public string smstypes { get { return _smstypes; } set { _smstypes = value; } }

  private string _taskidcheck;
  private string _suserid;
  private string _scontent;
  private string _smobile;
  private string _issend;
  private string _smstypes;
  /// <summary>
  /// Optional lower and upper bounds on msgCount, applied in getList only when numeric; they are
  /// not carried into param or the pager links.
  /// </summary>
  public string minNum { get; set; }
  public string maxNum { get; set; }
    protected void Page_Load(object sender, EventArgs e)
    {
        // All work runs only on the first request, not on postbacks, so actions arrive as request
        // values rather than as control events.
        if (!Page.IsPostBack)
        {
            //检测是否登录
            object userInfo = this.Session["userinfo"];
            // Without a session user the request is handed to the session page; everything after
            // this relies on a user being present.
            if (userInfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            StringBuilder strb;

            // Right 21 gates the whole page; without it a script alerts that there is no access,
            // redirects to Default.aspx, and Response.End stops the rest of the page.
            if (!this.checkright(21))
            {

                strb = new StringBuilder();
                strb.Append("<script language='javascript' defer>");
                strb.AppendFormat("alert('{0}');", "无访问权限");
                strb.AppendFormat("location.href='{0}'", "Default.aspx");
                strb.Append("</script>");
                Response.Write(strb.ToString());
                Response.End();
            }
            


            // Runs before any request value is read for the actions or the list filters.
            DataSecurity.ProcessRequest();
             // Assigned after both checks and before the dispatch below, because every action and
             // getList read u.
             u =(Model.user)this.Session["userinfo"];
            // A missing action becomes "" so the Equals checks cannot fail on null; any unmatched
            // value simply falls through to building the list.
            string ac = Request["action"];
            if (string.IsNullOrEmpty(ac))
            {
                ac = "";
            }
            if (ac.Equals("send"))
            {
              // ids is a comma-separated list of task ids, e.g. "12,15"; each action parses it on
              // its own.
              this.sendTask(Request["ids"]);

            }
            else if ((ac.Equals("nosend")))
            {
                this.nosendTask(Request["ids"]);

            }
            else if ((ac.Equals("finish")))
            {
                this.finishTask(Request["ids"]);

            }
            else if ((ac.Equals("stop")))
            {
                this.stopTask(Request["ids"]);
            }
            else if ((ac.Equals("sort")))
            {
                this.sortTask(Request["ids"]);
            }
            else if ((ac.Equals("sortAll")))
            {
                // Takes no ids and resets every task returned for the current role.
                this.sortAllTask();
            }
            // Built after the action so the rendered list already reflects the status changes that
            // action made.
            this.ViewState["taskList"] = this.getList();
        }
    }

 
    /// <summary>
    /// 返回母任务列表
    /// </summary>
    /// <returns></returns>
    public string getList()
    {
        this.smstypes = Request["smstypes"];

        string strt = "";
        string options = "";
        // The base filter keeps only the four send states that the row labels below describe as
        // splitting, split and waiting, split error, and split with an unassigned channel.
        string where = " issend in(0,6,7,8) ";
        UserBLL userBLL = new UserBLL();
        int checknum = 0;


        // Staff roles see only tasks of users linked to them through the matching column of
        // tbl_user, plus their own; any other usertype gets no user restriction here.
        if (u.usertype == UserType.business)
        {
            where = where + " and userid in(select userid from tbl_user where businessuserid=" + u.userid + " or userid=" + u.userid + ")";

        }
        else if (u.usertype == UserType.finance)
        {
            where = where + " and userid in(select userid from tbl_user where financialuserid=" + u.userid + " or userid=" + u.userid + ")";

        }
        else if (u.usertype == UserType.service)
        {
            where = where + " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + " or userid=" + u.userid + ")";

        }
        else if (u.usertype == UserType.manager)
        {
            where = where + " and userid in(select userid from tbl_user where manageruserid=" + u.userid + " or userid=" + u.userid + ")";

        }
        this.isaudit = Request["isaudit"];
        // Numeric filters are added only when DataValidate.IsNumber accepts the value, e.g.
        // isaudit=2 appends " and isaudit=2"; other values are ignored rather than reported.
        if (!string.IsNullOrEmpty(isaudit) && DataValidate.IsNumber(isaudit))
        {
            where = where + " and isaudit=" + isaudit;

        }
        this.account = Request["account"];
        // Text filters become LIKE '%...%' with each single quote doubled, so an account value of
        // o'b becomes like '%o''b%'.
        if (!string.IsNullOrEmpty(account))
        {
            where = where + " and userid in (select userid from tbl_user where account like '%" + account.Replace("'", "''") + "%')";

        }

        string userid = Request["userid"];
        if (!string.IsNullOrEmpty(userid) && DataValidate.IsNumber(userid))
        {
            where = where + " and userid=" + userid;

        }

        this.taskidcheck = Request["taskidcheck"];
        if (!string.IsNullOrEmpty(taskidcheck) && DataValidate.IsNumber(taskidcheck))
        {
            where = where + " and taskid =" + taskidcheck;

        }
        this.scontent = Request["scontent"];
        if (!string.IsNullOrEmpty(scontent))
        {
            where = where + " and msgcontent like '%" + scontent.Trim().Replace("'", "''") + "%'";

        }

        this.smobile = Request["smobile"];
        if (!string.IsNullOrEmpty(smobile))
        {
            where = where + " and mobiles like '%" + smobile.Replace("'", "''") + "%'";

        }

        // The start and end bounds are inserted as quoted strings and are inclusive on both ends.
        this.starttime = Request["starttime"];
        if (!string.IsNullOrEmpty(starttime))
        {
            where = where + " and createTime>='" + starttime.Replace("'", "''") + "'";

        }

        this.endtime = Request["endtime"];
        if (!string.IsNullOrEmpty(endtime))
        {
            where = where + " and createTime<='" + endtime.Replace("'", "''") + "'";
        }

        this.issend = Request["issend"];
        if (!string.IsNullOrEmpty(issend) && DataValidate.IsNumber(issend))
        {
            where = where + " and issend=" + issend;
        }

        this.minNum = Request["minNum"];
        if (!string.IsNullOrEmpty(minNum) && DataValidate.IsNumber(minNum))
        {
            where = where + " and msgCount>=" + minNum;
        }

        this.maxNum = Request["maxNum"];
        if (!string.IsNullOrEmpty(maxNum) && DataValidate.IsNumber(maxNum))
        {
            where = where + " and msgCount<=" + maxNum;
        }
        // Newest tasks first, by descending taskid.
        string orderby = "order by taskid desc";


        //定时任务过滤
        this.smstypes = "1";
        // smstypes is set to "1" just above, so the "1" branch applies on every call whatever the
        // request sent; it appends " and (starttime>getdate() or (TaskID in (...) and
        // starttime>getdate() [role clause]))", keeping only tasks that start in the future.
        if (!string.IsNullOrEmpty(smstypes) && smstypes == "0")
        {
           
        }
        else if (!string.IsNullOrEmpty(smstypes) && smstypes == "1")
        {
            where = where + " and (starttime>getdate() ";
            where = where + " or (TaskID in (select Parenttaskid from tbl_sms_sub_task where Status=10 and StartTime>GETDATE()) " +
                " and starttime>getdate() ";

            // Inside the scheduled clause the role restriction covers only linked users, without
            // the "or userid=" self part used at the top of the method.
            if (u.usertype == UserType.business)
            {
               

                where = where + " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";

            }
            else if (u.usertype == UserType.finance)
            {
               
                where = where + " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")";

            }
            else if (u.usertype == UserType.service)
            {
               

                where = where + " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";

            }
            else if (u.usertype == UserType.manager)
            {
               

                where = where + " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";

            }
            where = where + "))";
        }



        
                 // Added after the scheduled clause and outside its parentheses, so it narrows the
                 // whole result.
                 company = Request["company"];
              if (!string.IsNullOrEmpty(company))
              {
                  where = where + " and userid in (select userid from tbl_user where company like '%" + company.Replace("'", "''") + "%')";

              }
        // "*" is passed as the column list of the paged query.
        string dst = "*";

        TaskBLL taskBLL = new TaskBLL();


        // Falls back to 1 when "page" is missing or not an integer.
        this.PageIndex = DataConverter.StrToInt(Request["page"], 1);

        // taskList holds at most pageSize rows of the requested page; checknum receives the total
        // count across all pages.
        List<Model.parenttask> taskList = taskBLL.GetPageParentTaskList(pageSize, PageIndex, where, dst, out checknum, orderby);

        this.RecordCount = checknum;

        // The same page value read again; it feeds param and is passed to the pager as the current
        // page.
        int pageinin_t = DataConverter.StrToInt(Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        
        // Carries account, isaudit, issend, suserid, scontent, smobile, taskid, the time range and
        // page; company, userid, minNum, maxNum and smstypes are not included.
        param = "account=" + account + "&isaudit=" + isaudit + "&issend=" + issend + "&suserid=" + suserid + "&scontent=" + scontent + "&smobile=" + smobile + "&taskid=" + taskidcheck + "" +
            "&starttime=" + starttime + "&endtime=" + endtime + "&page=" + pageinin_t + ""; 
        // Every "=" becomes "rw10" and every "&" becomes "lornenix", so "account=a&page=2" turns
        // into "cylaniastr=accountrw10alornenixpagerw102", one single value passed on to the
        // subtask page.
        param = "cylaniastr=" + param.Replace("=", "rw10").Replace("&", "lornenix"); 
        
        // The lookup tables are loaded only when there are rows to render.
        if (taskList != null && taskList.Count > 0)
        {



            // All users are loaded once (" 1=1 ") and turned into dictionaries, so each row
            // resolves its names by key instead of by a query.
            List<Model.user> userList = new UserBLL().GetUserForAccountUsernameList(" 1=1 ");

            Dictionary<int, string> userDic = getUserDic(userList);

            // Sub-tasks with Status 10 and a future StartTime; their parent ids mark rows whose
            // audit label is overridden below.
            List<Model.task> subTaskList = new TaskBLL().GetModelList(" Status=10 and StartTime>GETDATE() ");
            Dictionary<int, int> subTaskDic = getDicForSubtask(subTaskList);

            Dictionary<int, int> userGroupDic = getUserGroupDic(userList);

            List<Model.Custgroup> groupList = new CustgroupBLL().GetModelList(" 1=1 ");

            Dictionary<int, string> groupDic = getGroupDic(groupList);
            foreach (Model.parenttask info in taskList)
            {


                string useracount = "";
                // The account shown is that of the task's parentuserid, left empty when that id is
                // not in the user table.
                if (userDic.ContainsKey(info.parentuserid))
                {
                    useracount = userDic[info.parentuserid];
                }

                // A task whose user is not found gets group 0, which falls back to the default
                // group name unless a group with id 0 exists.
                int groupid = 0;
                if (userGroupDic.ContainsKey(info.userid))
                {
                    groupid = userGroupDic[info.userid];
                }

                string groupname = "默认群组";
                if (groupDic.ContainsKey(groupid))
                {
                    groupname = groupDic[groupid];
                }

                string useridstr = "";







                string sendtime = info.startTime;


                string appendstr = "";
                // When num exceeds msgCount, e.g. a cell of 100/300, the count is tagged as a long
                // message.
                if (info.num > info.msgCount)
                {
                    appendstr = "(长短信)";
                }





                string auditstr = "";

                // Audit codes 0 to 4 map to coloured labels (pending, auto pass, manual pass,
                // rejected, pending identification); any other value leaves the label empty.
                if (info.isaudit == 0)
                {
                    auditstr = "<font color='blue'>待审核</font>";
                }
                else if (info.isaudit == 1)
                {
                    auditstr = "<font color='green'>自动通过</font>";
                }
                else if (info.isaudit == 2)
                {
                    auditstr = "<font color='green'>手动通过</font>";
                }
                else if (info.isaudit == 3)
                {
                    auditstr = "<font color='red'>审核不通过</font>";
                }
                else if (info.isaudit == 4)
                {
                    auditstr = "<font color='red'>待鉴定</font>";
                }


                // A pending scheduled sub-task overrides the audit label: with isaudit 0 it reads
                // channel and task pending, otherwise it reads channel pending even for tasks
                // already passed or rejected.
                if ((info.isaudit == 0 && subTaskDic.ContainsKey(info.taskID)))
                {
                    auditstr = "<font color='blue'>通道/任务待审核</font>";
                }
                else if (subTaskDic.ContainsKey(info.taskID))
                {

                    auditstr = "<font color='blue'>通道待审核</font>";
                }



                string issendstr = "";
                // Each of the four states admitted by the base filter has a label; 7 and 8 also
                // show readerror, 8 in red.
                if (info.issend == 0)
                {
                    issendstr = issendstr + "<td>正在分包</td>";
                }
                else if (info.issend == 6)
                {
                    issendstr = issendstr + "<td>分包完成，待发送</td>";
                }
                else if (info.issend == 7)
                {
                    issendstr = issendstr + "<td>分包异常，待处理<br>" + info.readerror + "</td>";
                }
                else if (info.issend == 8)
                {
                    issendstr = issendstr + "<td>分包完成，包含未分配通道<br>" + "<font color='red'>" + info.readerror + "</font>" + "</td>";
                }

                useridstr = "<td><font color='blue'>" + groupname + "</font></td>" +
                "<td>" + auditstr
                 + "</td>";


                // An empty start time or one containing "1900-1-1" (the later checks are covered
                // by the IndexOf test) is shown as send immediately.
                if (string.IsNullOrEmpty(sendtime) || sendtime.Equals("1900-1-1") || sendtime.Equals("1900-1-1 00:00:00") || sendtime.IndexOf("1900-1-1") != -1)
                {
                    sendtime = "立即发送";
                }

                // The checkbox value joins task id and send state with "|", e.g. "123|6"; account,
                // company, realname and message content are HTML-encoded, the other values are
                // written as they are.
                strt += "<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='"
                 + info.taskID + "|" + info.issend + "' />" + info.taskID + ""
               + "</td><td><a href='usershow.aspx?userid=" + info.userid + "'>" + HttpUtility.HtmlEncode(info.account) + "</a></td><td>" + HttpUtility.HtmlEncode(info.Company) + "</td><td>" + HttpUtility.HtmlEncode(info.realname) + "</td><td>" + useracount + "</td>" + useridstr +

                                          "<td>" + info.msgCount + "/" + info.num + appendstr + "</td>"
                    + "<td>" + info.errnum;
                // Right 220 adds links that open the error-number and blacklist-number lists of
                // this task through getmobiles; the counts are shown either way.
                if (checkright(220))
                {
                    strt = strt + "<a href='#' onclick=\"getmobiles('查看所有号码','getMobiles.aspx?action=err&getType=task&taskid=" + info.taskID + "');return false;\">查看</a>";
                }

                strt = strt + "</td>" +


                     "<td>" + info.BlackNum;
                if (checkright(220))
                {
                    strt = strt + "<a href='#' onclick=\"getmobiles('查看所有号码','getMobiles.aspx?action=black&getType=task&taskid=" + info.taskID + "');return false;\">查看</a>";
                }

                strt = strt + "</td>";
                // Right 6011001 adds a whole extra cell with BMDNum and its number list, so the
                // column count of a row depends on this right.
                if (checkright(6011001))
                {
                    strt = strt + "<td>" + info.BMDNum;
                    strt = strt + "<a href='#' onclick=\"getmobiles('查看所有号码','getMobiles.aspx?action=white&getType=task&taskid=" + info.taskID + "');return false;\">查看</a>";

                    strt = strt + "</td>";
                }
                

                strt = strt + issendstr
                     + "<td><font color='green'>" + info.createTime + "</font></td>";
                // The start time is green when the string form of createTime equals startTime and
                // red otherwise.
                if (info.createTime.ToString().Equals(info.startTime))
                {
                    strt = strt + "<td><font color='green'>" + sendtime + "</font></td>";
                }
                else
                {
                    strt = strt + "<td><font color='red'>" + sendtime + "</font></td>";
                }

                strt = strt + "<td>";
                    // Right 219 adds a download link to the task's filepath.
                    if (checkright(219))
                    {
                        strt = strt + "<a href='" + info.filepath + "'>下载号码</a> ";
                    }
                    strt = strt ?? "";


                // Right 217 adds the subtask link with parenttaskid and the HTML-encoded param;
                // the " | " separator is written even when the download link is absent.
                if (checkright(217))
                {
                    strt = strt + " | <a href='subdstask.aspx?parenttaskid=" + info.taskID + "&" + HttpUtility.HtmlEncode(param) + "'>子任务</a>";
                }

                strt = strt + "</td></TR>";

                // A second row spanning 20 columns shows the full message and its length in
                // characters, e.g. a 75-character message ends with (共75个字).
                strt = strt + "<TR><td colspan='20' align='right' style='text-align:right'><div style='word-wrap:break-word;word-break:break-all;width:890px;float:right;margin-right:5px;'>" + HttpUtility.HtmlEncode(info.msgContent) + "<font color='red'>(共" + info.msgContent.Length + "个字)</font></div></td></TR>";

            }

        }
        else
        {
            // With no tasks on this page a single placeholder row is returned instead.
            strt += "<TR><td colspan='20' style='padding-left:5px;'>暂无任务</td></TR>";
        }

        // The pager gets the filters as a plain query string, unlike the encoded param; a null
        // result becomes "".
        this.pageStr = MyPage.PageShow(pageSize, RecordCount, pageinin_t, PageIndex, "account=" + account + "&issend=" + issend + "&isaudit=" + isaudit + "&suserid=" + suserid + "&scontent=" + scontent + "&smobile=" + smobile + "&taskid=" + taskidcheck + "" +
            "&starttime=" + starttime + "&endtime=" + endtime + "", "", "", "个任务信息") ?? "";


     


        return strt;
    }


 

    /// <summary>
    /// Returns SMS parts per message times phonelength: firstLength of 3 or less becomes 70 and
    /// contentLength of 0 or less becomes 1; content up to firstLength characters is one part,
    /// longer content is cut into parts of firstLength minus 3.
    /// </summary>
    public static int mobilecount(int contentLength, int firstLength, int phonelength)
    {

        if (firstLength <= 3)
        {
            firstLength = 70;
        }

        if (contentLength <= 0)
        {
            contentLength = 1;
        }

        int count = phonelength;
        int laterLength = firstLength - 3;

        if (contentLength <= firstLength)
        {

            count = phonelength;
        }
        else
        {
            // Example: 150 characters with firstLength 70 gives laterLength 67, 150/67 = 2.24,
            // rounded up to 3, times phonelength.
            count = Convert.ToInt32(Math.Ceiling(((double)contentLength / (double)laterLength))) * phonelength;
        }

        return count;
    }


    /// <summary>
    /// 筛选代理用户
    /// </summary>
    /// <returns></returns>
    private string getUser()
    {
        // Builds option tags for users visible to the current role, marking the one matching the
        // "userid" request value as selected; a missing value matches nothing.
        string userid = Request["userid"];
        if (string.IsNullOrEmpty(userid))
        {
            userid = "";
        }

        string where = " 1=1 ";
        UserBLL userBLL = new UserBLL();

        // Same role columns as getList but without the self part, and the finance role adds no
        // restriction here.
        if (u.usertype == UserType.business)
        {
            where = where + " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";

        }
        else if (u.usertype == UserType.finance)
        {

        }
        else if (u.usertype == UserType.service)
        {
            where = where + " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";

        }
        else if (u.usertype == UserType.manager)
        {
            where = where + " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";

        }

        UserBLL userblll = new UserBLL();

        string options = "<option value=''>全部</option>";
        DataSet ds = userblll.GetList( where);


        // Only a null DataSet or one without tables gives the no-sub-users option; an empty table
        // returns just the "all" option.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        else
        {
            foreach (DataRow rows in ds.Tables[0].Rows)
            {
                if (userid.Equals(rows["userid"].ToString()))
                {
                    // Each option is labelled "account：company" with the userid as value.
                    options = options + "<option value=\"" + rows["userid"].ToString() + "\" selected='selected'>" + rows["account"].ToString() + "：" + rows["company"].ToString() + "</option>";
                }
                else
                {
                    options = options + "<option value=\"" + rows["userid"].ToString() + "\">" + rows["account"].ToString() + "：" + rows["company"].ToString() + "</option>";
                }
            }
        }

        return options;
    }



    public void nosendTask(string taskid)
    {
        // The log records the raw ids string before it is parsed.
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "任务" + taskid + "设置为待鉴定";
        log.userid = u.userid;
        new LogBLL().Add(log);

        string ids = "";
        // Keeps only entries that parse as integers and rejoins them, e.g. "12, x,15" becomes
        // "12,15"; null input is treated as empty.
        foreach (string id in (taskid ?? "").Split(','))
        {
            int value;
            if (int.TryParse(id.Trim(), out value))
            {
                ids = ids + (ids.Length > 0 ? "," : "") + value;
            }
        }

        // Sets isaudit 4, shown in the list as pending identification; the taskScope() fragment
        // limits which of these tasks change.
        new InterfaceBLL().Update("update tbl_sms_task set isaudit=4 where taskid in(" + ids + ")" + taskScope());


    }


    /// <summary>
    /// 任务通过审核
    /// </summary>
    /// <param name="taskid"></param>
    public void sendTask(string taskid)
    {
        // Marks each listed task as manually passed (isaudit 2); the log entry with the raw ids is
        // written before any update.
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "任务" + taskid + "审核通过";
        log.userid = u.userid;
        new LogBLL().Add(log);

        InterfaceBLL interfaceBLL = new InterfaceBLL();

        // Split always returns at least one element, so the length check passes for any string;
        // empty pieces are skipped below.
        string[] taskid_arry = taskid.Split(",".ToCharArray());

        if (taskid_arry != null && taskid_arry.Length > 0)
        {
            // The config is read once and reused for every id.
            Model.config configModel = interfaceBLL.GetConfigModel();
            foreach (string id in taskid_arry)
            {
                if (!string.IsNullOrEmpty(id.Trim()))
                {
                    // Each id has its own try, so a non-numeric id or a failed update logs the
                    // error and processing moves on to the next id.
                    try
                    {
                        interfaceBLL.Update("update tbl_sms_task set isaudit=2 where taskid=" + int.Parse(id.Trim()) + taskScope());
                        // With dfAuditType 1, passing one task also passes every still-pending
                        // (isaudit 0) task in scope with exactly the same msgContent.
                        if (configModel.dfAuditType == 1)
                        {
                            //母母任务审核通过
                            Model.parenttask parenttask = new TaskBLL().GetParentModel(int.Parse(id.Trim()));
                            interfaceBLL.Update("update tbl_sms_task set isaudit=2 where isaudit=0 and msgContent='" + (parenttask.msgContent ?? "").Replace("'", "''") + "'" + taskScope());

                        }



                    }
                    catch (Exception ex)
                    {
                       LogsHelper.Error("parentdstask {0} # ", new object[]{ex.Message}); LogsHelper.Error("parentdstask {0} # ", new object[] { ex.Source }); LogsHelper.Error("parentdstask {0} # ", new object[] { ex.ToString() });


                    }


                }
            }

        }



    }

/// <summary>
    /// 任务完结
/// </summary>
/// <param name="taskarray"></param>
    public void finishTask(string taskarray)
    {
        // okids collects only tasks whose log rows were bulk inserted; only those receive the
        // status updates after the loop.
        string okids = "";
        LogsHelper.Info("_parentdstask# finishTask={0}", new object[] { taskarray });  



        string[] task_arry = taskarray.Split(",".ToCharArray());

        if (task_arry != null && task_arry.Length > 0)
        {

            foreach (string id in task_arry)
            {
                // An id is processed only if it is non-blank and taskInScope accepts it for the
                // current scope.
                if (!string.IsNullOrEmpty(id.Trim()) && taskInScope("tbl_sms_task", int.Parse(id), taskScope()))
                {
                    Model.parenttask task = new TaskBLL().GetParentModel(int.Parse(id));

                    string filepath = task.fileurl;
                    //读取文件
                    FileStream fileStream = new FileStream(filepath, FileMode.Open);
                    StreamReader sr = new StreamReader(fileStream);
                    string team = sr.ReadToEnd();
                    sr.Close();
                    fileStream.Close();

                    //替换内容
                    team = team.Replace(",", "\r\n");
                    // Commas were turned into line breaks, and splitting on \r and \n with empty
                    // entries removed yields one entry per number, e.g. "a,b\r\nc" gives a, b, c.
                    string[] line = team.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    //覆盖全部号码
                    MobileSet klmobile = new MobileSet();
                    // Numbers found in klmobile, BlackMobile or errormobile get no log row.
                    klmobile.FromString(task.klmobile);

                    MobileSet blackmobile = new MobileSet();
                    blackmobile.FromString(task.BlackMobile);

                    MobileSet blockmobile = new MobileSet();
                    blockmobile.FromString(task.errormobile);

                    // startTime must parse as a date; it seeds AddTime, and weekIndex is
                    // DayOfYear/7 in integer division, e.g. day 100 gives 14.
                    DateTime sendTime = DateTime.Parse(task.startTime);
                    int weekIndex = sendTime.DayOfYear / 7;
                    List<string> errorlist = new List<string>();

                    //写入到子任务信息日志表中
                    Model.user usermodel = new UserBLL().GetModel(task.userid);
                    // Part count per message from the user's smslong with phonelength 1; it
                    // becomes ActualCount of each row.
                    int actmobilelength = mobilecount(task.msgContent.Length, usermodel.smslong, 1);
                    int indexint = 0;

                    // Rows are shaped for tbl_sms_log; string.Format with no arguments returns the
                    // name unchanged, and the ID column is left unset.
                    DataTable tmp_dt = new DataTable(string.Format("tbl_sms_log", new object[0]));
                    try
                    {
                        tmp_dt.Columns.AddRange(new DataColumn[]{
                                 new DataColumn("ID",Type.GetType("System.Int32")),
                                 new DataColumn("MID",Type.GetType("System.String")),
                                 new DataColumn("WeekIndex",Type.GetType("System.Int32")),
                                 new DataColumn("Mobile",Type.GetType("System.String")),
                                 new DataColumn("TaskID",Type.GetType("System.Int32")),
                                 new DataColumn("InterfaceID",Type.GetType("System.Int32")),
                                 new DataColumn("Content",Type.GetType("System.String")),
                                 new DataColumn("Userid",Type.GetType("System.Int32")),
                                 new DataColumn("UpdateTime",Type.GetType("System.DateTime")),
                                 new DataColumn("AddTime",Type.GetType("System.DateTime")),
                                 new DataColumn("Status",Type.GetType("System.Int32")),
                                 new DataColumn("SubmitErrorCode",Type.GetType("System.String")),
                                 new DataColumn("ReportErrorCode",Type.GetType("System.String")),
                                 new DataColumn("mobilearea",Type.GetType("System.String")),
                                 new DataColumn("ActualCount",Type.GetType("System.Int32"))

                        });

                        foreach (string tmpline in line)
                        {
                            indexint = indexint + 1;
                            string mobile = tmpline;
                            string content = task.msgContent;
                            // For P2P tasks each line is "mobile<TAB>content": with exactly two
                            // fields the number, content and part count come from the line;
                            // otherwise the whole line is the number, content is empty, and
                            // actmobilelength keeps its previous value.
                            if (task.isP2p == 1)
                            {
                                string[] array = tmpline.Split("\t".ToCharArray());
                                if (array.Length == 2)
                                {
                                    mobile = array[0];
                                    content = array[1];
                                    actmobilelength = mobilecount(content.Length, usermodel.smslong, 1);
                                }
                                else
                                {
                                    mobile = tmpline;
                                    content = "";
                                }



                            }
                            string id1 = DateTime.Now.ToString().Replace("-", "").Replace(" ", "").Replace(":", "") + indexint;
                            if (!klmobile.Contains(mobile) && !blackmobile.Contains(mobile) && !blockmobile.Contains(mobile))
                            {
                                Model._status status = new Model._status();


                                DataRow dataRow = tmp_dt.NewRow();
                                dataRow["MID"] = id1 + "-" + mobile + "-" + indexint;

                                dataRow["WeekIndex"] = weekIndex;
                                dataRow["Mobile"] = mobile;
                                dataRow["TaskID"] = task.taskID;
                                dataRow["InterfaceID"] = 0;
                                dataRow["Content"] = content;
                                dataRow["Userid"] = task.userid;
                                dataRow["UpdateTime"] = DBNull.Value;

                                if (indexint % 20 == 0)
                                {
                                    sendTime = sendTime.AddSeconds(2);
                                    dataRow["AddTime"] = sendTime;
                                }
                                else
                                {
                                    dataRow["AddTime"] = sendTime;
                                }

                                // Rows are written unsent (Status 0) with empty error codes.
                                dataRow["Status"] = 0;
                                dataRow["SubmitErrorCode"] = "";
                                dataRow["ReportErrorCode"] = "";
                                dataRow["mobilearea"] = "";
                                dataRow["ActualCount"] = actmobilelength;


                                tmp_dt.Rows.Add(dataRow);
                            }



                        }



                        // One bulk insert per task; a failure here or anywhere earlier in the try
                        // is logged and leaves that task out of okids.
                        DbHelperSQL.ExecuteBulkInsert(tmp_dt);
                        okids = okids + (okids.Length > 0 ? "," : "") + task.taskID;
                    }
                    catch (Exception ex1)
                    {
                        LogsHelper.Error("_parentdstask#{0} error={1}", new object[] { ex1.Message, ex1.ToString() });


                    }
 

                }
            }



            //写入数据库状态
            taskarray = okids;
            // Runs only when at least one task succeeded: sub-tasks get status 3 and
            // success=msgcount, the parent counts are set to msgcount with error, blacklist and
            // carrier fields cleared, and issend becomes 4.
            if (taskarray.Length > 0)
            {
            new InterfaceBLL().Update("update tbl_sms_sub_task set status=3,success=msgcount where parenttaskid in(" + taskarray + ")");
            new InterfaceBLL().Update("update tbl_sms_task set success=msgcount,klnum=msgcount,errnum=0,blackNum=0,errormobile='',blackMobile='',ltmobile='',ydmobile='',dxmobile='',ltnum='',ydnum='',dxnum='' where taskid in(" + taskarray + ")");


            new InterfaceBLL().Update("update tbl_sms_task set issend=4 where taskid in(" + taskarray + ")");
            }


        }


        // taskarray now holds only the succeeded ids, so the log lists those; the alert is written
        // either way.
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "完成任务" + taskarray + "";
        log.userid = u.userid;
        new LogBLL().Add(log);

        StringBuilder strb;

        strb = new StringBuilder();
        strb.Append("<script language='javascript'>");
        strb.AppendFormat("alert('{0}');","完成任务！");
        strb.Append("</script>");
        Response.Write(strb.ToString());       
       
        
    }


    /// <summary>
    /// 终止发送
    /// </summary>
    /// <param name="taskid"></param>
    public void stopTask(string taskid)
    {

        // The log entry is written before either stop path runs.
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "终止任务" + taskid + "";
        log.userid = u.userid;
        new LogBLL().Add(log);

        InterfaceBLL bLL = new InterfaceBLL();
        Model.config model = bLL.GetConfigModel();

        // stoptaskTypes 2 chooses createSmslogs, which writes per-number rows marked as stopped;
        // any other value goes to stopsSmsTask.
        if (model.stoptaskTypes == 2)
        {
            createSmslogs(taskid);
        }
        else
        {
            stopsSmsTask(taskid);
        }


        StringBuilder strb;

        strb = new StringBuilder();
        strb.Append("<script language='javascript'>");
        strb.AppendFormat("alert('{0}');", "终止任务！");
        strb.Append("</script>");
        // The alert is written whichever path ran and whatever it achieved.
        Response.Write(strb.ToString());
       
    }


/// <summary>
    /// 任务重新分包
/// </summary>
/// <param name="taskid"></param>
    public void sortTask(string taskid)
    {
        // Only in-scope tasks still in send state 0, 6, 7 or 8 are reset: their sub-tasks are
        // deleted, and the parent's read flag, error text, counts and number lists are cleared
        // with issend set back to 0.
        TaskBLL taskBLL = new TaskBLL();
        string[] task_arry = taskid.Split(",".ToCharArray());
        string resortedIds = "";
        if (task_arry != null && task_arry.Length > 0)
        {


            foreach (string id in task_arry)
            {
                if (!string.IsNullOrEmpty(id.Trim()) && taskInScope("tbl_sms_task", int.Parse(id), taskScope()))
                {
                    Model.parenttask parentModel = taskBLL.GetParentModel(int.Parse(id.Trim()));
                    if (parentModel.issend == 0 || parentModel.issend == 6 || parentModel.issend == 7 || parentModel.issend == 8)
                    {

                        // resortedIds starts with a comma, e.g. ",12,15", and this text goes into
                        // both the log and the alert.
                        resortedIds = resortedIds + "," + id;

                        taskBLL.executeSql("delete from tbl_sms_sub_task where parenttaskid=" + id.Trim());

                        taskBLL.executeSql("update tbl_sms_task set isread=0,readerror='',issend=0,errnum=0,blackNum=0,klnum=0,errormobile='',blackMobile='',klmobile='',ltnum=0,ydnum=0,dxnum=0,ltmobile='',ydmobile='',dxmobile='' where taskid=" + id.Trim());
                    }

              
                }
            }


        }

        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "任务" + resortedIds + "重新分包";
        log.userid = u.userid;
        new LogBLL().Add(log);

        StringBuilder strb;

        strb = new StringBuilder();
        strb.Append("<script language='javascript'>");
        strb.AppendFormat("alert('{0}');", "任务" + resortedIds + "重新分包！");
        strb.Append("</script>");
        Response.Write(strb.ToString());
      
       
    }

    /// <summary>
    /// 重新分包所有任务
    /// </summary>
    public void sortAllTask()
    {
        // The role clause starts with " and"; roles other than the four below pass an empty string
        // to GetParentModelForResort.
        string where = "";
     

        if (u.usertype == UserType.business)
        {
            where = where + " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";

        }
        else if (u.usertype == UserType.finance)
        {
            where = where + " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")";

        }
        else if (u.usertype == UserType.service)
        {
            where = where + " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";

        }
        else if (u.usertype == UserType.manager)
        {
            where = where + " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";

        }

        TaskBLL taskBLL = new TaskBLL();
        List<Model.parenttask> parentList = taskBLL.GetParentModelForResort(where);

        string resortedIds = "";

        if (parentList != null && parentList.Count > 0)
        {


            // Every returned task is reset the same way as in sortTask, with no send-state check
            // here; resortedIds ends with a comma, e.g. "12,15,".
            foreach (Model.parenttask task in parentList)
            {
                resortedIds = resortedIds + task.taskID + ",";
           

                taskBLL.executeSql("delete from tbl_sms_sub_task where parenttaskid=" + task.taskID);

                taskBLL.executeSql("update tbl_sms_task set isread=0,readerror='',issend=0,errnum=0,blackNum=0,klnum=0,errormobile='',blackMobile='',klmobile='',ltnum=0,ydnum=0,dxnum=0,ltmobile='',ydmobile='',dxmobile='' where taskid=" + task.taskID);

            }


        }

        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "任务" + resortedIds + "重新分包";
        log.userid = u.userid;
        new LogBLL().Add(log);

        StringBuilder strb;

        strb = new StringBuilder();
        strb.Append("<script language='javascript'>");
        strb.AppendFormat("alert('{0}');", "任务" + resortedIds + "重新分包！");
        strb.Append("</script>");
        Response.Write(strb.ToString());
      
    }



    /// <summary>
    /// Maps userid to account; a repeated userid overwrites the earlier entry, and null or empty
    /// input gives an empty dictionary.
    /// </summary>
    private Dictionary<int, string> getUserDic(List<Model.user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user model in ulist)
            {

                dic[model.userid] = model.account;
            }


        }

        return dic;
    }


    /// <summary>
    /// Maps userid to custgroupid, with the same overwrite and empty-input behaviour as getUserDic.
    /// </summary>
    private Dictionary<int, int> getUserGroupDic(List<Model.user> ulist)
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user model in ulist)
            {

                dic[model.userid] = model.custgroupid;
            }


        }

        return dic;
    }

    /// <summary>
    /// Maps custgroupid to custgroupname; duplicates overwrite and null or empty input gives an
    /// empty dictionary.
    /// </summary>
    private Dictionary<int, string> getGroupDic(List<Model.Custgroup> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.Custgroup model in ulist)
            {

                dic[model.custgroupid] = model.custgroupname;
            }


        }

        return dic;
    }



    /// <summary>
    /// 定时任务子任务查询
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static Dictionary<int, int> getDicForSubtask(List<Model.task> list)
    {
        // Keys and values are both parenttaskid, so the dictionary works as a set; several
        // sub-tasks of one parent collapse into one entry.
        Dictionary<int, int> dic = new Dictionary<int, int>();
        if (list != null && list.Count > 0)
        {
            foreach (Model.task info in list)
            {

                dic[info.parenttaskid] = info.parenttaskid;
            }


        }

        return dic;
    }



    /// <summary>
    /// 终止发送
    /// </summary>
    /// <param name="taskarray"></param>
    public void createSmslogs(string taskarray)
    {
        // Same read, filter and bulk-insert flow as finishTask, but the rows are marked stopped
        // and the final statuses differ; okids again holds only tasks whose insert succeeded.
        string okids = "";
       

        Common.LogsHelper.Info("_parentdftask# 终止 finishTask={0}", new object[] { taskarray });

        string[] task_arry = taskarray.Split(",".ToCharArray());

        if (task_arry != null && task_arry.Length > 0)
        {

            foreach (string id in task_arry)
            {
                if (!string.IsNullOrEmpty(id.Trim()) && taskInScope("tbl_sms_task", int.Parse(id), taskScope()))
                {
                    Model.parenttask task = new TaskBLL().GetParentModel(int.Parse(id));

                    string filepath = task.fileurl;

                    //读取文件
                    FileStream fileStream = new FileStream(filepath, FileMode.Open);
                    StreamReader sr = new StreamReader(fileStream);
                    string team = sr.ReadToEnd();
                    sr.Close();
                    fileStream.Close();

                    //替换内容
                    team = team.Replace(",", "\r\n");
                    string[] line = team.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                  

                 
                    //覆盖全部号码
                    MobileSet klmobile = new MobileSet();
                    klmobile.FromString(task.klmobile);

                    MobileSet blackmobile = new MobileSet();
                    blackmobile.FromString(task.BlackMobile);

                    MobileSet blockmobile = new MobileSet();
                    blockmobile.FromString(task.errormobile);


                    // weekIndex uses integer division of DayOfYear by 7, e.g. day 100 gives 14.
                    DateTime sendTime = DateTime.Parse(task.startTime);
                    int weekIndex = sendTime.DayOfYear / 7;
                    List<string> errorlist = new List<string>();


                    //写入到子任务信息日志表中
                    Model.user usermodel = new UserBLL().GetModel(task.userid);
                    int actmobilelength = mobilecount(task.msgContent.Length, usermodel.smslong, 1);
                    int indexint = 0;

                    DataTable tmp_dt = new DataTable(string.Format("tbl_sms_log", new object[0]));
                    try
                    {
                        tmp_dt.Columns.AddRange(new DataColumn[]{
                                 new DataColumn("ID",Type.GetType("System.Int32")),
                                 new DataColumn("MID",Type.GetType("System.String")),
                                 new DataColumn("WeekIndex",Type.GetType("System.Int32")),
                                 new DataColumn("Mobile",Type.GetType("System.String")),
                                 new DataColumn("TaskID",Type.GetType("System.Int32")),
                                 new DataColumn("InterfaceID",Type.GetType("System.Int32")),
                                 new DataColumn("Content",Type.GetType("System.String")),
                                 new DataColumn("Userid",Type.GetType("System.Int32")),
                                 new DataColumn("UpdateTime",Type.GetType("System.DateTime")),
                                 new DataColumn("AddTime",Type.GetType("System.DateTime")),
                                 new DataColumn("Status",Type.GetType("System.Int32")),
                                 new DataColumn("SubmitErrorCode",Type.GetType("System.String")),
                                 new DataColumn("ReportErrorCode",Type.GetType("System.String")),
                                 new DataColumn("mobilearea",Type.GetType("System.String")),
                                 new DataColumn("ActualCount",Type.GetType("System.Int32"))

                        });

                        foreach (string tmpline in line)
                        {
                            indexint = indexint + 1;
                            string mobile = tmpline;
                            string content = task.msgContent;
                            // P2P lines split on a tab as in finishTask; a line without exactly
                            // two fields keeps the whole line as the number, with empty content.
                            if (task.isP2p == 1)
                            {
                                string[] array = tmpline.Split("\t".ToCharArray());
                                if (array.Length == 2)
                                {
                                    mobile = array[0];
                                    content = array[1];
                                    actmobilelength = mobilecount(content.Length, usermodel.smslong, 1);
                                }
                                else
                                {
                                    mobile = tmpline;
                                    content = "";
                                }



                            }
                            string id1 = DateTime.Now.ToString().Replace("-", "").Replace(" ", "").Replace(":", "") + indexint;
                            if (!klmobile.Contains(mobile) && !blackmobile.Contains(mobile) && !blockmobile.Contains(mobile))
                            {
                                Model._status status = new Model._status();


                                DataRow dataRow = tmp_dt.NewRow();
                                dataRow["MID"] = id1 + "-" + mobile + "-" + indexint;

                                dataRow["WeekIndex"] = weekIndex;
                                dataRow["Mobile"] = mobile;
                                dataRow["TaskID"] = task.taskID;
                                dataRow["InterfaceID"] = 0;
                                dataRow["Content"] = content;
                                dataRow["Userid"] = task.userid;
                                dataRow["UpdateTime"] = DBNull.Value;

                                // Every 20th line shifts AddTime 2 seconds later, and the rows
                                // after it keep the shifted time.
                                if (indexint % 20 == 0)
                                {
                                    sendTime = sendTime.AddSeconds(2);
                                    dataRow["AddTime"] = sendTime;
                                }
                                else
                                {
                                    dataRow["AddTime"] = sendTime;
                                }

                                    // Status 20, with both error codes set to the stop text,
                                    // records each remaining number as stopped instead of pending.
                                    dataRow["Status"] = 20;
                                    dataRow["SubmitErrorCode"] = "终止任务";
                                    dataRow["ReportErrorCode"] = "终止任务";
                                  

                              
                                dataRow["mobilearea"] = "";
                                dataRow["ActualCount"] = actmobilelength;


                                tmp_dt.Rows.Add(dataRow);
                            }



                        }

                        DbHelperSQL.ExecuteBulkInsert(tmp_dt);
                        okids = okids + (okids.Length > 0 ? "," : "") + task.taskID;
                    }
                    catch (Exception ex1)
                    {
                        LogsHelper.Error("_parentdftask#{0} error={1}", new object[] { ex1.Message, ex1.ToString() });


                    }
   
                }
            }

       

         

            //写入数据库状态
            taskarray = okids;
            if (taskarray.Length > 0)
            {
            // Runs only when at least one task succeeded: sub-tasks get status 4 and
            // success=msgcount, the parent counters and lists are reset as in finishTask, and
            // issend becomes 3 rather than 4.
            new InterfaceBLL().Update("update tbl_sms_sub_task set status=4,success=msgcount where parenttaskid in(" + taskarray + ")");
            new InterfaceBLL().Update("update tbl_sms_task set success=msgcount,klnum=msgcount,errnum=0,blackNum=0,errormobile='',blackMobile='',ltmobile='',ydmobile='',dxmobile='',ltnum='',ydnum='',dxnum='' where taskid in(" + taskarray + ")");


            new InterfaceBLL().Update("update tbl_sms_task set issend=3 where taskid in(" + taskarray + ")");
            }

        }

    }


    public void stopsSmsTask(string taskarray)
    {
        // Each non-blank in-scope id loads its parent task and passes the id, userid and num to
        // StopZZTask; no log rows are written on this path.
        string[] task_arry = taskarray.Split(",".ToCharArray());

        if (task_arry != null && task_arry.Length > 0)
        {

            foreach (string id in task_arry)
            {
                if (!string.IsNullOrEmpty(id.Trim()) && taskInScope("tbl_sms_task", int.Parse(id), taskScope()))
                {
                    Model.parenttask task = new TaskBLL().GetParentModel(int.Parse(id));
                    int ret = 0;
                    int flag = new TaskBLL().StopZZTask(int.Parse(id), task.userid, task.num, out ret);
                }
            }

        }

       
    }




}
