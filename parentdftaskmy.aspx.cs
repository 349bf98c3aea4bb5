/*
 * Renders a paged HTML table of parent tasks whose issend is 0, 6, 7 or 8, and on first load
 * handles two request actions: send marks chosen tasks as manually approved, and stop ends one
 * task owned by the current user. Page_Load must run first, because it loads the session user into
 * u, which sendTask, getList and getuserids all read. The approval and visibility scope comes from
 * getuserids, which walks the sub-user tree through getchilduser and yields a comma-separated id
 * list for SQL IN clauses. getList also fills PageIndex, Account, RecordCount and pageStr for the
 * pager, and its HTML is kept in ViewState.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;

using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using BLL;
using Model;

public partial class _parentdftaskmy : Common.Base
{
    /// <summary>
    /// Fixed number of rows per page, passed both to the paged query and to the pager.
    /// </summary>
    private int pageSize = 10;
    private int pageIndex = 1;
    private string _endtime = "";
    private string _starttime = "";
    private string _pageStr = "";
    private string _Account = "";

    /// <summary>
    /// Session user, set in Page_Load and null until then, so every method that reads it depends on
    /// Page_Load having run first.
    /// </summary>
    public user u;
    /// <summary>
    /// Filled by the out argument of GetPageParentTaskList, then copied through RecordCount for the
    /// pager.
    /// </summary>
    private int recordCount;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // Actions and the list are handled only on the first request; a postback rebuilds nothing
        // here.
        if (!IsPostBack)
        {
            // Without a session user the request is handed to session.aspx and ended before u
            // would be read as null.
            if (Session["userinfo"] == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // send does not end the response, so after approving, the page goes on to rebuild the
            // list below with the new statuses.
            if (action.Equals("send"))
            {
                sendTask(Request["ids"]);
            }
            if (action == "stop")
            {
                string taskid = Request["taskid"];
                TaskBLL task = new TaskBLL();
                // taskid must be integer text; int.Parse throws on anything else.
                parenttask model = task.GetParentModel(int.Parse(taskid));
                if (model != null)
                {
                    // Only the task's owner may stop it; any other user gets an error alert, and
                    // the attempt is logged under their own id.
                    if(model.userid==u.userid)
                    {
                        int iReturnCount = 0;
                        task.StopZZTask(int.Parse(taskid), u.userid, model.num, out iReturnCount);
                        Log logmodel = new Log();
                        logmodel.ip = Common.Utils.GetIp();
                        logmodel.content = "客户终止任务" + taskid;
                        logmodel.userid = u.userid;
                        LogBLL log = new LogBLL();
                        log.Add(logmodel);
                        // Response.End after the alert stops the page here, so a stop request
                        // never reaches the list building below.
                        Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('操作成功！');location.href='parentdftaskmy.aspx'</script>");
                        Response.End();
                    }
                    else {
                        Log logmodel = new Log();
                        logmodel.ip = Common.Utils.GetIp();
                        logmodel.content = "非法终止他人任务" + taskid;
                        logmodel.userid = u.userid;
                        LogBLL log = new LogBLL();
                         log.Add(logmodel);
                        Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('操作错误！');history.back()</script>");
                        Response.End();
                    }
                }
                else {
                    Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('操作错误！');history.back()</script>");
                    Response.End();
                }
            }
            // The rendered rows are stored as one HTML string under taskList.
            ViewState["taskList"] = getList();
        }
    }




    /// <summary>
    /// Sets isaudit to 2 for each id in a comma-separated list, logging the whole list once up
    /// front, however many ids later pass the checks. Blank entries, as in "5,,7,", are skipped; an
    /// id that fails to parse or load is logged, and the loop moves on to the next one.
    /// </summary>
    public void sendTask(string taskid)
    {
        Log logmodel = new Log();
        logmodel.ip = Common.Utils.GetIp();
        logmodel.content = "任务" + taskid + "审核通过";
        logmodel.userid = u.userid;
        LogBLL logbll = new LogBLL();
        logbll.Add(logmodel);
        InterfaceBLL task = new InterfaceBLL();
        string[] taskids = taskid.Split(",".ToCharArray());
        if (taskids != null)
        {
            if (taskids.Length > 0)
            {
                // cm.dfAuditType decides whether approving one task also approves other pending
                // tasks with the same content.
                config cm = task.GetConfigModel();
                // With types 5 the user's own id is not seeded, so a user with a parent can
                // approve only tasks owned by users below them; a top-level user (parentuserid 0)
                // skips this check.
                string scope = getuserids(5);
                List<string> allowed = new List<string>(scope.Split(','));
                foreach (string id in taskids)
                {
                    if (!string.IsNullOrEmpty(id.Trim()))
                    {
                        try
                        {
                            parenttask owner = new TaskBLL().GetParentModel(int.Parse(id.Trim()));
                            if (owner == null || (u.parentuserid != 0 && !allowed.Contains(owner.userid.ToString())))
                            {
                                continue;
                            }
                            task.Update("update tbl_sms_task set isaudit=2 where taskid=" + int.Parse(id.Trim()));
                         
                            // With dfAuditType 1, every other task still at isaudit 0 with exactly
                            // the same msgContent is approved too, kept within the same sub-user
                            // scope for users with a parent. Single quotes are doubled so the
                            // content stays one SQL string literal.
                            if (cm.dfAuditType == 1)
                            {
                                parenttask pt = new TaskBLL().GetParentModel(int.Parse(id.Trim()));

                                //根据提交内容修改其他给同一内容的审核状态
                                task.Update("update tbl_sms_task set isaudit=2 where isaudit=0 and msgContent='" + (pt.msgContent ?? "").Replace("'", "''") + "'" + (u.parentuserid != 0 ? " and userid in (" + scope + ")" : ""));
                            }
                        }
                        catch (Exception e)
                        {
                            // Each failure is written four times: the message, the source, and the
                            // full exception text twice.
                            LogsHelper.Error("parentdftaskmy {0} # ", new object[] { e.Message });
                            LogsHelper.Error("parentdftaskmy {0} # ", new object[] { e.Source });
                            LogsHelper.Error("parentdftaskmy {0} # ", new object[] { e.ToString() });
                            LogsHelper.Error(e.ToString());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 用户账号
    /// </summary>
    private string userAccoList()
    {
        // The userid request value picks the preselected option; when it is missing, no option is
        // marked selected.
        string userid = Request["userid"];
        if (string.IsNullOrEmpty(userid))
        {
            userid = "";
        }
        string where = " userid in (" + getuserids(5) + ") ";
        UserBLL UserBLL = new UserBLL();
        string str = "<option value=''>全部</option>";
        DataSet ds = UserBLL.GetList(where);
        // With no table at all, the single 暂无下级用户 option replaces the list; an empty table instead
        // yields only the 全部 option.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (userid.Equals(dr["userid"].ToString()))
            {
                str = str + "<option value=\"" + dr["userid"].ToString() + "\" selected='selected'>" + dr["account"].ToString() + "</option>";
            }
            else
            {
                str = str + "<option value=\"" + dr["userid"].ToString() + "\">" + dr["account"].ToString() + "</option>";
            }
        }
        return str;
    }

    /// <summary>
    /// Works like userAccoList, but reads the selection from useridname and shows each user's
    /// realname instead of the account.
    /// </summary>
    private string userNameList()
    {
        string userid = Request["useridname"];
        if (string.IsNullOrEmpty(userid))
        {
            userid = "";
        }
        string where = " userid in (" + getuserids(5) + ") ";
        UserBLL UserBLL = new UserBLL();
        string str = "<option value=''>全部</option>";
        DataSet ds = UserBLL.GetList(where);
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (userid.Equals(dr["userid"].ToString()))
            {
                str = str + "<option value=\"" + dr["userid"].ToString() + "\" selected='selected'>" + dr["realname"].ToString() + "</option>";
            }
            else
            {
                str = str + "<option value=\"" + dr["userid"].ToString() + "\">" + dr["realname"].ToString() + "</option>";
            }
        }
        return str;
    }

    public string getList() {
        string strsql="";
        string strWhere = "( issend=0 or issend=6 or issend=7 or issend=8)";
        // Users with a parent see only tasks of their sub-users; a top-level user sees every task
        // that matches the issend filter.
        if (u.parentuserid != 0)
        {
            strWhere = strWhere + " and userid in (" + getuserids(5) + ")";
        }
        Account = Request["account"];
        if (!string.IsNullOrEmpty(Account))
        {
            // Filters by account name through a subquery on tbl_user, with quotes doubled inside
            // the literal.
            strWhere = strWhere + " and userid in (select userid from tbl_user where account='" + Account.Replace("'", "''") + "')";
        }
        string useridname = Request["useridname"];
        if (!string.IsNullOrEmpty(useridname))
        {
            // Non-numeric useridname text becomes 0 before it is placed in the SQL.
            strWhere = strWhere + " and userid=" + Common.DataConverter.StrToInt(useridname, 0);
        }
        string selectColumn = "*";
        string orderBy = "order by taskid desc";
        TaskBLL task=new TaskBLL();
        // page defaults to 1 when it is missing or not numeric.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
      
       
        List<parenttask> tasklist=task.GetPageParentTaskList(pageSize, PageIndex, strWhere, selectColumn, out recordCount, orderBy);
       
        if (tasklist != null && tasklist.Count > 0)
        {
            foreach (parenttask parentTask in tasklist)
            {
              
                string isaudit="";
                if (parentTask.isaudit == 0)
                {
                    isaudit = "<font color='blue'>待审核</font>";
                }
                else if (parentTask.isaudit == 1)
                {
                    isaudit = "<font color='green'>自动通过</font>";
                }
                else if (parentTask.isaudit == 2)
                {
                    isaudit = "<font color='green'>手动通过</font>";
                }
                else if (parentTask.isaudit == 3)
                {
                    isaudit = "<font color='red'>审核不通过</font>";
                }
                else if (parentTask.isaudit == 4)
                {
                    isaudit = "<font color='red'>待鉴定</font>";
                }
                string starttime=parentTask.startTime;
              
                string longSmsMark = "";
                // num above msgCount, for example num 6 for msgCount 3, adds the long-message mark
                // to the count cell.
                if (parentTask.num > parentTask.msgCount) {
                    longSmsMark = "(长短信)";
                }
                // An empty start time, or any start time containing 1900-1-1, is shown as 立即发送;
                // the IndexOf test already covers both exact matches.
                if (string.IsNullOrEmpty(starttime) || starttime.Equals("1900-1-1") || starttime.Equals("1900-1-1 00:00:00") || starttime.IndexOf("1900-1-1") != -1)
                {
                    starttime = "立即发送";
                }
                // The checkbox value joins taskID and issend with a bar, as in 105|0.
                strsql = strsql + "<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + parentTask.taskID + "|" + parentTask.issend + "' />" + parentTask.taskID + "</td>";
                  
                //判断权限是否是自动审核权限
                if (checknewright(40101))
                {
                    strsql += "<td>" + isaudit + "</td>";
                }
                // Each optional column depends on a flag of the current user, so the row width
                // varies from user to user.
                if (u.isshouwaccount == 0)
                {
                    strsql = strsql + "<td>" + parentTask.Account + "</td>";
                }
                if (u.SeeRealname == 1)
                {
                     strsql = strsql + "<td>" + parentTask.realname + "</td>";
                
                }
               int sendcount=0;
                // The sent-count cell shows 0 for issend 3 and num otherwise.
                if(parentTask.issend==3)
                {
                    sendcount=0;
                }
                else
                {
                    sendcount=parentTask.num;
                }
                strsql=strsql+"<td>"+parentTask.msgCount+"</td><td>"+sendcount+longSmsMark+"</td><td><font color='#ff9900'>" + parentTask.createTime + "</font></td>";
                // When startTime equals createTime as text, the cell is orange; otherwise it is
                // red.
                if(parentTask.createTime.ToString()==parentTask.startTime)
                {
                    strsql=strsql+"<td><font color='#ff9900'>"+starttime+"</font></td>";
                }
                else
                {
                    strsql=strsql+"<td><font color='#ff000'>"+starttime+"</font></td>";
                }

                // A stop link appears only when the start time differs from the create time and
                // the task belongs to the current user, so sub-users' tasks show a blank cell; the
                // link returns to this page with action=stop.
                if (parentTask.createTime.ToString() == parentTask.startTime)
                {
                    strsql += "<td>&nbsp;</td>";
                }
                else if (parentTask.userid == u.userid) {
                    strsql = strsql + "<td><a onclick='return confirm(\"是否立即终止，终止后将返还未发送的条数？\")' href='parentdftaskmy.aspx?action=stop&taskid=" + parentTask.taskID + "'>终止</a></td>";
                }
                else 
                {
                    strsql += "<td>&nbsp;</td>";
                }   
                strsql +="</TR>";
                
                strsql += "<tr>";
                // A second row holds the HTML-encoded content in a div whose id is taskid plus the
                // taskID, which copyText reads on click.
                strsql = strsql+"<td colspan='12' style='text-align:right' onclick='copyText(document.getElementById(\"taskid" + parentTask.taskID + "\"))' ><div onclick='copyText(document.all.taskid" + parentTask.taskID + ")' id='taskid" + parentTask.taskID + "'>" + HttpUtility.HtmlEncode(parentTask.msgContent) + "</div></td>";
                strsql += "</tr>";
            }
        }
        else
        {
            // An empty page gets a single 暂无任务 row spanning the table.
            strsql = strsql + "<TR><td colspan='12' style='padding-left:5px;'>暂无任务</td></TR>";
        }

        RecordCount = recordCount;
        // The current page is parsed again from the request, with 1 as the default.
        int curpage = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // The pager link carries only the account filter; a null result from PageShow becomes an
        // empty string.
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, curpage, PageIndex, "account=" + Account, "", "", "个任务信息") ?? "";

        return strsql;
    }


   

   

   

   

    /// <summary>
    /// Set by getList from the page request value.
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
    /// Reads and writes the same recordCount field that the paged query fills.
    /// </summary>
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

    /// <summary>
    /// Pager HTML built at the end of getList; empty until then.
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

    /// <summary>
    /// Set from the account request value in getList and reused in the pager query string.
    /// </summary>
    public string Account
    {
        get
        {
            return _Account;
        }
        set
        {
            _Account = value;
        }
    }




    // 根据用户ID获取所有子用户，types为4时包括自己
    public string getuserids(int types)
    {
        Dictionary<int, int> uids = new Dictionary<int, int>();
        // types 4 seeds the user's own id; any other value leaves it out.
        if (types == 4) {
            uids[u.userid] = u.userid;
        }
        uids = getchilduser(uids, u.userid);
        // The leading 0 keeps the IN list valid even with no sub-users, giving just "0". For user
        // 7 with sub-users 8 and 9 and with 12 under 8, types 5 gives 0 plus 8, 12 and 9.
        string idList = "0";
        foreach (KeyValuePair<int, int> kvp in uids)
        {
            idList = idList + "," + kvp.Key;
        }
        return idList;
    }


    /// <summary>
    /// Adds every usertype-5 user below userid to udic depth first, running one query per user
    /// visited. The dictionary drops repeats and is filled in place, so the returned object is the
    /// one passed in.
    /// </summary>
    public Dictionary<int, int> getchilduser(Dictionary<int, int> udic, int userid)
    {
        UserBLL ds = new UserBLL();
        string where = " usertype=5 and parentuserid=" + userid;
        List<user> tub = ds.GetModelList(where);
        if (tub != null)
        {
            if (tub.Count > 0)
            {
                foreach (user dr in tub)
                {
                    udic[dr.userid] = dr.userid;
                    getchilduser(udic, dr.userid);
                }
            }
        }
        return udic;
    }
}
