/*
 * Builds, for the user in session, a paged HTML table of SMS status log rows for one parent task,
 * plus the paging bar and a list of the user's sub-accounts. On a first request Page_Load checks
 * the session, stores the user in u and calls getList. getList builds a SQL filter from the
 * request (status group, mobile, task id), the user's type and a week index taken from the parent
 * task's start time. It then fetches one page from tbl_sms_log and renders each row to HTML. Its
 * result goes to ViewState, and its paging HTML goes to pageStr.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BLL;
using Common;
using Model;
using System.Collections.Generic;

public partial class _webstatus : Common.Base
{
    /// <summary>
    /// Rows per page; getList passes it to both the page query and MyPage.PageShow.
    /// </summary>
    int pageSize = 30;
    int pageIndex = 1;
    private string _action = "";
    private string _table = "";
    private string _mobile = "";
    private string _taskid = "";

    private string _endtime = "";
    private string _starttime = "";
    /// <summary>
    /// Paging bar HTML; getList sets it from MyPage.PageShow as its last step.
    /// </summary>
    private string _pageStr = "";

    private string _userid = "";
    /// <summary>
    /// Set from the session in Page_Load; getList and getUser dereference it, so they need
    /// Page_Load to have run first.
    /// </summary>
    public Model.user u;
    /// <summary>
    /// Total matching rows, copied from the count that GetPageList returns by ref.
    /// </summary>
    int recordCount;

    /// <summary>
    /// 访问这页，调用的第一个方法
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        // The table is built only on the first request; postbacks skip it and rely on what was
        // stored in ViewState.
        if (!IsPostBack)
        {
            object o = Session["userinfo"];
            if (o == null)
            {
                // Server.Transfer ends the current request, so nothing below runs for a request
                // without a session user.
                Server.Transfer("session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            // Must be set before getList, which reads u.userid, u.parentuserid and u.usertype.
            u = (Model.user)Session["userinfo"];
            action = Request["action"];
            // Holds the whole rendered row HTML, which also sets pageStr, RecordCount and the
            // request-derived properties.
            ViewState["taskList"] = getList();

        }
    }

    public string action
    {
        get { return _action; }
        set { _action = value; }
    }
    public string table
    {
        get { return _table; }
        set { _table = value; }
    }
    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }
    public string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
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

    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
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
    /// 获取所有下级客户
    /// </summary>
    private string getUser()
    {
        // The requested user id is used only to mark the matching option as selected; it is made
        // empty when missing so Equals below can't hit null.
        string cuserId = Request["userid"];
        if (string.IsNullOrEmpty(cuserId))
        {
            cuserId = "";
        }

        // Limits the list to the current user and the users whose parent is the current user.
        string querysql = " (userid=" + u.userid + " or parentuserid=" + u.userid + ")";
        UserBLL ubll = new UserBLL();
        // The first option has an empty value, so choosing it means no user filter.
        string users = "<option value=''>全部</option>";
        DataSet ds = ubll.GetList(querysql);
        // This text appears only for a null result or one with no tables; an empty table still
        // returns just the leading option.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        else
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (cuserId.Equals(dr["userid"].ToString()))//此语句如果刷新后变为选中状态
                {
                    users = users + "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["userid"].ToString()) + "\" selected='selected'>" + HttpUtility.HtmlEncode(dr["realname"].ToString()) + "</option>";
                }
                else
                {
                    users = users + "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["userid"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["realname"].ToString()) + "</option>";
                }

            }

            return users;
        }

    }

    public string getList()
    {
        #region 条件查询
        taskid = Request["taskid"];
        TaskBLL taskBLL = new TaskBLL();
        // int.Parse throws if taskid is missing or not an integer; the parent task's startTime
        // drives the week index further down.
        Model.parenttask parenttaskModel = taskBLL.GetParentLogModel(int.Parse(taskid));//父任务表

        UserBLL userbll = new UserBLL();
        // Every user is loaded once so each row's name can be looked up in memory.
        List<Model.user> userList = userbll.GetModelList(" 1=1 ");

        string str = ""; //查询结果集
        string sqlwhere = " 1=1 "; //拼接查询条件，如：1=1 and a='a',1=1 and b='b'
        #region 页面传过来的查询条件
        action = Request["action"];
        // "s", "e" and "n" pick a group of status codes; any other or missing action adds no
        // status condition.
        if (action == "s")
        {
            // A user with a parent (parentuserid not 0) sees only status 10; a top-level user also
            // sees status 100.
            if (u.parentuserid != 0)
            {
                sqlwhere += " and (status='10')  ";
            }
            else
            {
                sqlwhere += " and (status='10' or status=100)  ";
            }

        }
        else if (action == "e")
        {
            //失败
            sqlwhere += " and (status='20' or status='2')";
        }
        else if (action == "n")
        {
            //未知
            sqlwhere += " and (status is null or status=0 or status=-1) ";
        }

        mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            // Single quotes are doubled so the number stays inside its SQL string literal.
            sqlwhere += " and mobile='" + mobile.Replace("'", "''") + "'";
        }

        // Always true here, since a null or empty taskid would already have failed in int.Parse.
        if (!string.IsNullOrEmpty(taskid))
        {
            sqlwhere += " and taskid='" + taskid + "'";
        }
        // Staff see the tasks of the customers they look after, as statustaskcount.aspx lists them.
        if (u.usertype == UserType.business)
            sqlwhere += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        else if (u.usertype == UserType.finance)
            sqlwhere += " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")";
        else if (u.usertype == UserType.service)
            sqlwhere += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        else if (u.usertype == UserType.manager)
            sqlwhere += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        #endregion

        int recodCounter = 0;


        #region 分表统计任务数(取时间段中第一次下发那一天是一年中的第几天)
        DateTime dt = DateTime.Parse(parenttaskModel.startTime);//开始时间
        // Integer division by 7; a start on day 13 gives 1, and on day 14 gives 2.
        int weekindex = dt.DayOfYear / 7;
        sqlwhere += " and WeekIndex=" + weekindex + "";
        #endregion

        string fields = " * ";
        string orderBy = "order by mid desc";
        #endregion

        #region 查询前台真正数据
        StatusBLL statusbll = new StatusBLL();
        // Page number from the request, with 1 passed as the fallback.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        table = "tbl_sms_log";
        // recodCounter comes back by ref with the total row count for the filter, not just this
        // page's rows.
        List<Model._status> mylist = statusbll.GetPageList(pageSize, PageIndex, sqlwhere, fields, ref recodCounter, orderBy, table);
        List<Model.Interface> ilist = new Model.varcharBasicModel().GetInterfaceList();
        // Given the same table and filter as the page query; its counts feed the summary in the
        // paging bar.
        Model.statuscount moduleModel = statusbll.GetStatusCountModel(table, sqlwhere);
        #endregion

        #region 返回的数据组成html字符串
        if (mylist != null && mylist.Count > 0)
        {
            foreach (Model._status statusModel in mylist)
            {
                string statusStr = "";

                // Codes 0, 1 and any unlisted code all show as unknown; only 2, 10 and 20 get
                // their own labels.
                if (statusModel.status == 0)
                {
                    statusStr = "未知";

                }

                else if (statusModel.status == 1)
                {
                    statusStr = "未知";

                }
                else if (statusModel.status == 2)
                {
                    statusStr = "提交失败";

                }
                else if (statusModel.status == 10)
                {
                    statusStr = "发送成功";

                }
                else if (statusModel.status == 20)
                {
                    statusStr = "发送失败";

                }
                else
                {
                    statusStr = "未知";
                }


                string userrealname = ""; //姓名
                // Stops at the first matching user; a row whose userid matches no user gets an
                // empty name.
                foreach (Model.user umodel in userList)
                {
                    if (umodel.userid == statusModel.userid)
                    {
                        userrealname = umodel.realname;
                        break;
                    }
                }


                //通道
                string inName = "";
                // There is no break here, so if two interfaces share an id, the last one wins.
                foreach (Model.Interface Imodel in ilist)
                {
                    if (Imodel.interfaceID == statusModel.interfaceid)
                    {
                        inName = Imodel.interfaceName;
                    }
                }

                //运营商
                string carrierName = "";
                // Codes 1 to 3 map to a carrier name and anything else to unknown.
                if (statusModel.carrier == 1)
                {
                    carrierName = "移动";
                }
                else if (statusModel.carrier == 2)
                {
                    carrierName = "联通";
                }
                else if (statusModel.carrier == 3)
                {
                    carrierName = "电信";
                }
                else
                {
                    carrierName = "未知";
                }
                
                string pushUrl = statusModel.wapPushUrl;
                string push = "";
                // Any non-empty push URL counts as clicked.
                if (!string.IsNullOrEmpty(pushUrl))
                {
                    push = "已点击";
                }
                else {
                    push = "未点击";
                }
               
                DateTime sendTime = Convert.ToDateTime(statusModel.addtime);

                string receivetime = statusModel.receivetime.ToString();
                // Receipt times whose text contains "0001" are shown blank and skip the validity
                // check.
                if (receivetime.IndexOf("0001") != -1)//判断如果有0001，说明还未收到回执
                {
                    receivetime = "&nbsp;";
                }
                else
                {
                    // Example: sent 10:00 with a receipt at 09:57 gives 09:59, which is not later
                    // than 10:00, so a success row becomes 非法状态; a receipt at 10:01 gives 10:03
                    // and keeps its label.
                    DateTime receivedt = Convert.ToDateTime(statusModel.receivetime).AddMinutes(2);//接收下发时间+2分钟
                    System.Nullable<int> Imodule = statusModel.status;//将状态强制转换成可空类型

                    //如果接收到的状态为成功，并且接收状态时间+2分钟，比发送时间小，则为非法状态
                    if (Imodule.GetValueOrDefault() == 10 && Imodule.HasValue)
                    {
                        
                        if (receivedt<=sendTime)
                        {
                            statusStr = "非法状态";
                        }
                    }
                }

                string mobilenumber = "";
                // Takes the part of mid before the first dash, so "abc-12" gives "abc"; a mid with
                // no dash leaves the column empty.
                if (statusModel.mid.IndexOf("-") != -1)
                {
                    mobilenumber = statusModel.mid.Substring(0, statusModel.mid.IndexOf("-"));
                }

                

                //这里出来的结果非常全，前台只显示想要的；如果后面有需求，前台没有拿到数据，可在后台添加前台需要的数据，然后前台显示
                str += "<TR>";
                str += "<td style='padding-left:5px;'>" + statusModel.taskid + "</td>";
                str += "<td>" + HttpUtility.HtmlEncode(userrealname) + "</td>";
                str += "<td>" + HttpUtility.HtmlEncode(statusModel.mobile) + "</td>";
                str += "<td>" + HttpUtility.HtmlEncode(mobilenumber) + "</td>";
                str += "<td>" + HttpUtility.HtmlEncode(inName) + "</td>";
                str += "<td>" + statusStr + "</td>";
                str += "<td>" + statusModel.addtime + "</td>";
                str += "<td>" + receivetime + "</td>";
                str += "<td>" + push + "</td>";

                 // JavaScript-string encoding comes first because the id sits in a JS string
                 // literal; HTML-attribute encoding wraps it because the browser decodes the
                 // attribute before running the script.
                 str += "<td><a onclick=\"edit('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Convert.ToString(statusModel.cm_ewId))) + "')\">查看</a>";
                str += "<td><div style='width:350px;word-break:break-all;line-height:20px;word-wrap:break-word;'>" + HttpUtility.HtmlEncode(statusModel.content) + "</div></td>";
                str += "</TR>";
            }
            
        }
        else
        {
            // Used when the page query returns null or no rows.
            str = str + "<TR><td colspan='9' style='padding-left:5px;'>暂无状态</td></TR>";
        }

        #endregion
        #region 分页

        RecordCount = recodCounter;
        // Reads the same "page" parameter again with fallback 1, and passes it to PageShow next to
        // PageIndex.
        int PageCurrent = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);

        if (moduleModel != null)
        {
            // mobile, taskid and action are URL-encoded into the page links so the same filter
            // applies on every page; the totals text is added only when the count model exists.
            pageStr = MyPage.PageShow(pageSize, RecordCount, PageCurrent, PageIndex, "mobile=" + HttpUtility.UrlEncode(mobile) + "&taskid=" + HttpUtility.UrlEncode(taskid) + "&action=" + HttpUtility.UrlEncode(action) + "", "", "", "条短信状态", "未知：" + moduleModel.noknow + " 成功：" + moduleModel.success + " 提交失败：" + moduleModel.sendfail + " 发送失败：" + moduleModel.acceptfail + "");
        }
        else
        {
            // Same paging bar without the status totals, used when no count model was returned.
            pageStr = MyPage.PageShow(pageSize, RecordCount, PageCurrent, PageIndex, "mobile=" + HttpUtility.UrlEncode(mobile) + "&taskid=" + HttpUtility.UrlEncode(taskid) + "&action=" + HttpUtility.UrlEncode(action) + "", "", "", "条短信状态");
        }


        #endregion

        // Returns the row HTML only; the paging bar reaches the page through pageStr.
        return str;
    }
}
