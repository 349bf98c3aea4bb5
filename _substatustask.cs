/*
 * Renders a paged, filtered list of message status records for the staff user in session, read
 * from a table chosen by month. On a first (non-postback) request, Page_Load checks the session
 * user and access right 26, stores that user in u, then keeps getList's HTML rows in ViewState.
 * getList turns query-string parameters into two SQL where strings: one for the paged status rows
 * and one for the aggregate counts. As it runs it also fills pageStr and the public filter
 * properties. getUser and getInterface build filter dropdown options, and like getList they read
 * u, which Page_Load assigns only on a first request.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using Common;
using BLL;
using Model;
using System.Collections.Generic;
using System.Data;
using System.Web.Profile;

/// <summary>
/// Each private field backs a public property, so the values getList reads from the request stay
/// readable after it returns.
/// </summary>
public class _substatustask : Common.Base, IRequiresSessionState
{
    /// <summary>
    /// Rows per page, passed both to GetPageList and to the pager so the two agree.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    /// <summary>
    /// Year-and-month suffix chosen in getList and appended to "tbl_returnstatus" to name the table
    /// that is queried.
    /// </summary>
    private string _table = "";
    private string _month = "";  //月份
    private string _account = "";//账号
    private string _company = "";//客户名
    private string _mobile = "";//手机号码
    private string _endtime = "";//任务结束时间
    private string _starttime = "";//任务开始时间
    private string _status = "";//任务状态
    private string _taskid = "";//任务编号
    private string _userid = ""; //客户编号
    private string _interfaceid = "";//接口编号

    private string _pageStr = "";
    /// <summary>
    /// Session user set in Page_Load; getUser, getList and getInterface read its usertype and
    /// userid.
    /// </summary>
    public Model.user u;
    /// <summary>
    /// Passed by ref to GetPageList, which fills in the total number of matching rows used by the
    /// pager.
    /// </summary>
    private int recordCount;

    protected DefaultProfile Profile
	{
		get { return ((DefaultProfile)(this.Context.Profile)); }
	}
	protected ASP.global_asax ApplicationInstance 
	{
		get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
	}
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // No user in session sends the request to the session page before any rights check or
            // query.
            object loginUser = Session["userinfo"];

            if (loginUser == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
			
			// Without right 26 the response is only a script that alerts and moves to
			// Default.aspx; Response.End stops before any list is built.
			if (!checkright(26))
			{
				StringBuilder sbError =new StringBuilder();
				sbError.Append("<script language='javascript' defer>");
				sbError.AppendFormat("alert('{0}');", "无访问权限");
				sbError.AppendFormat("location.href='{0}'", "Default.aspx");
				sbError.Append("</script>");
				Response.Write(sbError.ToString());
				Response.End();
			}
			
			// Runs before any query-string value is read below.
			Common.DataSecurity.ProcessRequest();
			
			
			// Must come before getList, which reads u.usertype and u.userid at its start.
			u = (Model.user)Session["userinfo"];
            
            // getList also sets pageStr, RecordCount and the filter properties as side effects, so
            // those hold values only after this call.
            ViewState["taskList"] = getList();
         }
    }


    public string table
    {
        set
        {
            this._table = value;
        }
        get
        {
            return this._table;
        }
    }

    public string month
    {
        set
        {
            this._month = value;
        }
        get
        {
            return this._month;
        }
    }

    //账号
    public string account
    {
        set
        {
            this._account = value;
        }
        get
        {
            return this._account;
        }
    }

    /// <summary>
    /// 客户单位
    /// </summary>
    public string company
    {
        set
        {
            this._company = value;
        }
        get
        {
            return this._company;
        }
    }

    /// <summary>
    /// 手机号码
    /// </summary>
    public string mobile
    {
        set
        {
            this._mobile = value;
        }
        get
        {
            return this._mobile;
        }
    }

    /// <summary>
    /// 结束时间
    /// </summary>
    public string endtime
    {
        set
        {
            this._endtime = value;
        }
        get
        {
            return this._endtime;
        }
    }

    /// <summary>
    /// 开始时间
    /// </summary>
    public string starttime
    {
        set
        {
            this._starttime = value;
        }
        get
        {
            return this._starttime;
        }
    }

    /// <summary>
    /// 短信状态
    /// </summary>
    public string status
    {
        set
        {
            this._status = value;
        }
        get
        {
            return this._status;
        }
    }

    /// <summary>
    /// 任务编号
    /// </summary>
    public string taskid
    {
        set
        {
            this._taskid = value;
        }
        get
        {
            return this._taskid;
        }
    }

    //客户编号
    public string userid
    {
        set
        {
            this._userid = value;
        }
        get
        {
            return this._userid;
        }
    }

    public string interfaceid
    {
        set
        {
            this._interfaceid = value;
        }
        get
        {
            return this._interfaceid;
        }
    }


    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    /// <summary>
    /// 分页导航
    /// </summary>
    public string pageStr
    {
        set
        {
            this._pageStr = value;
        }
        get
        {
            return this._pageStr;
        }
    }

    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    /// <summary>
    /// Doubles single quotes so a value can sit inside a '...' SQL literal, e.g. O'Neil becomes
    /// O''Neil; null is returned unchanged.
    /// </summary>
    private static string SqlEscape(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// Builds option tags for the users the current staff member may see, marking the one named by
    /// the userid request value as selected.
    /// </summary>
    private string getUser()
    {
        string uid = Request["userid"];

        if (string.IsNullOrEmpty(uid))
        {
            uid = "";
        }
        
        // Business, finance, service and manager users see only customers whose matching staff
        // column equals their own id; any other user type keeps the bare 1=1 and sees all users.
        string where = " 1=1 ";
        if (u.usertype == UserType.business)
        {
            where += " and userid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
            where += " and userid in (select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.service)
        {
            where += " and userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            where += " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }

        BLL.UserBLL bll = new BLL.UserBLL();
        string str = "<option value=''>全部</option>";
        DataSet ds = bll.GetList(where);
        // The placeholder appears only when no table comes back; an empty table still yields just
        // the "all" option.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        else
        {
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                // Compared as text, so the request value must match the row's userid string
                // exactly to be selected.
                if(uid.Equals(r["userid"].ToString()))
                    str += "<option value=\"" + r["userid"].ToString() + "\" selected='selected'>" + r["realname"].ToString() + "</option>";
                else
                    str += "<option value=\"" + r["userid"].ToString() + "\">" + r["realname"].ToString() + "</option>";
            }
        }
        return str;
    }

    public string getList()
    {
        string strContent = "";


        // Same role scoping as getUser, so both lists are limited to the same set of users.
        string where = " 1=1 ";

        if (u.usertype == UserType.business)
        {
            where += " and userid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
            where += " and userid in (select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.service)
        {
            where += " and userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            where += " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }


        UserBLL userBll = new UserBLL();
        // Every user is loaded once so each row's userid can be matched to a realname in memory
        // below.
        List<user> mList = userBll.GetUserForAccountUsernameList(" 1=1 ");
        if (mList == null) mList = new List<user>();


        // The copy is taken before the mobile and status filters, so the count query below ignores
        // those two but keeps interface, user, account, company, task and time filters.
        string wheretask=where;

         mobile=Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            where += " and mobile='" + SqlEscape(mobile) + "'";
        }

         interfaceid = Request["interfaceid"];
         if(!string.IsNullOrEmpty(interfaceid))
         {
             where += " and interfaceid='" + SqlEscape(interfaceid) + "'";
             wheretask += " and interfaceid='" + SqlEscape(interfaceid) +"'";
         }

         userid = Request["userid"];
         if (!string.IsNullOrEmpty(userid))
         {
             where += " and userid='" + SqlEscape(userid) + "'";
             wheretask += " and userid='" + SqlEscape(userid) + "'";

         }

         account = Request["account"];
         if (!string.IsNullOrEmpty(account))
         {
             // An account resolves to the first matching user's id; with no match the filter
             // becomes userid='0' instead of being dropped, so the filter still applies.
             List<user> ulist = userBll.GetModelList(" account='" + SqlEscape(account) + "' ");
             if (ulist != null && ulist.Count > 0)
             {
                 where += " and userid='" + ulist[0].userid + "'";
                 wheretask += " and userid='" + ulist[0].userid + "'";
             }
             else
             {
                 where += " and userid='0'";
                 wheretask += " and userid='0'";
             }
         }

         // Works like the account filter; when both are given the two userid conditions are ANDed,
         // so two different users give no rows.
         company = Request["company"];
         if (!string.IsNullOrEmpty(company))
         {
             List<user> ulist = userBll.GetModelList(" company='" + SqlEscape(company) + "' ");
             if (ulist != null && ulist.Count > 0)
             {
                 where += " and userid='" + ulist[0].userid + "'";
                 wheretask += " and userid='" + ulist[0].userid + "'";
             }
             else
             {
                 where += " and userid='0'";
                 wheretask += " and userid='0'";
             }
         }

         // Status "0" widens to codes 0 and 1, both shown as unknown below; any other non-empty
         // value is matched exactly.
         status = Request["status"];
         if (!string.IsNullOrEmpty(status) && status !="0")
         {
             where += " and status='" + SqlEscape(status) + "'";
         }
         else if (!string.IsNullOrEmpty(status) && status == "0")
         {
             where += " and status in(0,1)";
         }
        string colName = " * ";
        string order = "order by addtime desc";
        StatusBLL bll = new StatusBLL();
        // The requested page number, falling back to 1 as the default.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);

        taskid = Request["taskid"];

         if(!string.IsNullOrEmpty(taskid))
         {
             where += " and taskid='" + SqlEscape(taskid) + "'";
             wheretask += " and taskid='" + SqlEscape(taskid) + "'";
         }


        // Only one or two digits are kept; anything else is cleared and the current month is used.
        month =Request["month"];
        if (!string.IsNullOrEmpty(month) && !System.Text.RegularExpressions.Regex.IsMatch(month, "^[0-9]{1,2}$"))
        {
            month = "";
        }
        // With no month, the current month is zero-padded, e.g. month 3 gives month "03" and a
        // table suffix of the current year followed by "03".
        if(string.IsNullOrEmpty(month))
        {
            if (DateTime.Now.Month<10)
            {
                table =  DateTime.Now.Year + "0" + DateTime.Now.Month;
                month = "0" + DateTime.Now.Month;
            }
            else
            {
                table = DateTime.Now.Year  + "" + DateTime.Now.Month;
                month =  DateTime.Now.Month+"";
            }
        }
        else
        {
            // A month later than the current one is taken as last year's, e.g. during March a
            // request for "11" uses the previous year followed by "11".
            table = (int.Parse(month) > DateTime.Now.Month ? DateTime.Now.Year - 1 : DateTime.Now.Year) + "" + month;
        }

        string minTime = "";
        string maxTime = "";
        starttime = Request["starttime"];
        if (!string.IsNullOrEmpty(starttime))
        {
            // The bounds are built from the current year, the resolved month and the raw request
            // text, e.g. month "05" with starttime "12 08:00" gives year-05-12 08:00.
            minTime = DateTime.Now.Year +"-"+ month + "-" + starttime;
        }
        endtime=Request["endtime"];
        if (!string.IsNullOrEmpty(endtime))
        {
            maxTime =  DateTime.Now.Year + "-" + month + "-" + endtime;
        }

        string statMin = "";
        string statMax="";
        if (!string.IsNullOrEmpty(minTime))
        {
            where += " and addtime>='" + SqlEscape(minTime) + "'";

            // Only the part before the first space goes into the StatTime bound, so the count
            // query filters by day while the row query keeps the time.
            statMin = minTime.Split(" ".ToCharArray())[0];
            wheretask += " and StatTime>='" + SqlEscape(statMin) + "'";
        }
        if (!string.IsNullOrEmpty(maxTime))
        {
            where += " and addtime<='" + SqlEscape(maxTime) + "'";

            statMax = maxTime.Split(" ".ToCharArray())[0];
            wheretask += " and StatTime<='" + SqlEscape(statMax) + "'";
        }

        // The paged row query runs against the month table with the full where, newest addtime
        // first.
        List<Model._status> mList2=bll.GetPageList(pageSize, PageIndex, where, colName, ref recordCount, order,"tbl_returnstatus"+table);


        List<Interface> iList = new InterfaceBLL().GetModelList("");
        if (iList == null) iList = new List<Interface>();

        // The totals use wheretask on the same month table, so they do not change with the page
        // shown.
        statuscount allModel=new StatusBLL().GetStatusALLCountModel("tbl_returnstatus"+table,wheretask);


        if (mList2 != null && mList2.Count > 0)
        {
            foreach (Model._status m in mList2)
            {
                string statusText = "";
                // Codes 0, 1 and any unlisted value show as unknown; 2 is submit failure, 10
                // success and 20 send failure.
                if (m.status == 0)
                {
                    statusText = "未知";
                }
                else  if (m.status == 1)
                {
                    statusText = "未知";
                }
                else  if (m.status == 2)
                {
                    statusText = "提交失败";
                }
                else  if (m.status == 10)
                {
                    statusText = "发送成功";
                }
                else if (m.status == 20)
                {
                    statusText = "发送失败";
                }
                else
                {
                    statusText = "未知";
                }


                ////处理客户名走user集合
                string userName = "";
                // First matching user wins; no match leaves the customer cell empty.
                foreach (Model.user muser in mList)
                {
                    if (muser.userid == m.userid)
                    {
                        userName = muser.realname;
                        break;
                    }
                }

                ////处理接口名
                string ifaceName="";
                // There is no break here, so if several interfaces share an id the last one's name
                // is shown.
                foreach (Model.Interface iModel in iList)
                {
                    if (iModel.interfaceID == m.interfaceid)
                    {
                        ifaceName = iModel.interfaceName;
                    }
                }

                string receivetime = m.receivetime.ToString();
                // A receive time whose text contains "0001" is taken as DateTime.MinValue, meaning
                // no receipt yet, and shown blank.
                if (receivetime.IndexOf("0001") != -1)
                {
                    receivetime = "";
                }

                string smgs = "";
                // The text before the first hyphen in mid is shown; a mid without a hyphen leaves
                // this cell empty.
                if(m.mid.IndexOf("-") != -1)
                {
                  smgs = m.mid.Substring(0, m.mid.IndexOf("-"));
                }


                string contentHtml = HttpUtility.HtmlEncode(m.content);
                // mid is JavaScript-encoded and then HTML-encoded inside the onclick string, and
                // only HTML-encoded in the div id, so the decoded values match and copyText
                // receives that div.
                strContent += "<TR><td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(m.taskid + "") + "</td><td>" + HttpUtility.HtmlEncode(userName) + "</td><td>" + HttpUtility.HtmlEncode(m.mobile) + "</td><td>"+m.mobilearea+"</td><td>" + HttpUtility.HtmlEncode(smgs) + "</td><td>" + ifaceName + "</td><td>" + statusText + "</td><td>" + m.addtime + "</td><td>" + receivetime + "</td><td>" + m.SubmitErrorCode + "</td><td>" + m.ReportErrorCode + "</td><td title='"+ contentHtml +"' onclick='copyText(document.getElementById(\"taskid" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(m.mid)) + "\"))' ><div style='white-space: nowrap;text-align:left;overflow: hidden;width:250px;margin-right:5px;text-overflow:ellipsis;' id='taskid" + HttpUtility.HtmlEncode(m.mid) + "'>" + contentHtml + "</div></td></TR>";
            }
        }
        else
        {
            // The colspan of 12 matches the twelve cells each data row writes.
            strContent += "<TR><td colspan='12' style='padding-left:5px;'>暂无状态</td></TR>";
        }

        RecordCount = recordCount;
        // Reads the page parameter again through HttpContext.Current, with 1 as the default, for
        // the pager.
        int noPageIndex = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);

        // Every filter is carried into the paging links URL-encoded, so moving between pages keeps
        // the same month and filters; month is the resolved value, not the raw request.
        string pageQuery = "month=" + HttpUtility.UrlEncode(month) + "&interfaceid=" + HttpUtility.UrlEncode(interfaceid) + "&userid=" + HttpUtility.UrlEncode(userid) + "&account=" + HttpUtility.UrlEncode(account) + "&status=" + HttpUtility.UrlEncode(status) + "&taskid=" + HttpUtility.UrlEncode(taskid) + "&company=" + HttpUtility.UrlEncode(company) + "&mobile=" + HttpUtility.UrlEncode(mobile) + "&endtime=" + HttpUtility.UrlEncode(endtime) + "&starttime=" + HttpUtility.UrlEncode(starttime);


        // When totals come back, the pager label also shows the unknown, success, submit-failure
        // and send-failure counts.
        if (allModel != null)
        {
            pageStr = Common.MyPage.PageShow(pageSize, RecordCount, noPageIndex, PageIndex, pageQuery, "", "", "条状态", "未知:"+allModel.noknow+" 成功:"+allModel.success+" 提交失败:"+allModel.sendfail+" 发送失败:"+allModel.acceptfail);
        }
        else
        {
            pageStr = Common.MyPage.PageShow(pageSize, RecordCount, noPageIndex, PageIndex, pageQuery,"","","条短信状态");

        }

        return strContent;
    }

    /// <summary>
    /// Builds a select of interfaces with ismms=0, marking the one in the interfaceid request value
    /// as selected.
    /// </summary>
    public string getInterface()
    {

        InterfaceBLL ibll = new InterfaceBLL();
        string where = " ismms=0 ";

        Model.config cModel = getConfigInfo();
        // Only when the config sets setuseagents to 1 and the user is not the admin id are the
        // interfaces limited to those listed in tbl_right for that user.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && cModel != null && cModel.setuseagents == 1)
        {
            where += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }

        DataSet i = ibll.GetList(where);
        string interLi = "<select name='interfaceid' id='interfaceid'><option value=''>请选择</option>";
        // With no table the method returns an empty string, not an empty select.
        if (i == null || i.Tables.Count == 0)
        {
            return "";
        }

        // Also sets the interfaceid property, the same field getList fills from the same request
        // value.
        interfaceid = Request["interfaceid"];
        if (string.IsNullOrEmpty(interfaceid))
        {
            interfaceid = "";
        }
        foreach (DataRow r in i.Tables[0].Rows)
        {
            if (interfaceid.Equals(r["interfaceid"].ToString()))
                interLi += "<option value=\"" + r["interfaceid"].ToString() + "\" selected='selected'>" + r["interfaceName"].ToString() + "</option>";
            else
                interLi += "<option value=\"" + r["interfaceid"].ToString() + "\">" + r["interfaceName"].ToString() + "</option>";
        }

        return interLi + "</select>";
    }
}
