/*
 * Renders one page of incoming reply messages (rows of tbl_mo_log) as HTML table rows, and lets
 * the user add a reply's sender number to their blacklist. On the first GET, Page_Load checks the
 * session and right 25, runs insertintoblacks when action is "blacks", and otherwise stores
 * getList's rows in ViewState. getList builds a SQL filter from the user's role, request filters
 * and a year/month time window, then fetches one page through CallBLL. As side effects it sets the
 * param, pageStr and RecordCount properties. insertintoblacks adds the number to the user's
 * comma-separated blacklist, flags the reply row as handled, logs the result and redirects back
 * using the encoded filters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Globalization;

using Model;
using Common;
using BLL;

public partial class _calltask : Base, System.Web.SessionState.IRequiresSessionState  
{
    /// <summary>
    /// Replaced by the session user in Page_Load before getList or insertintoblacks read u.userid
    /// and u.usertype.
    /// </summary>
    public Model.user u = new Model.user();
    protected void Page_Load(object sender, EventArgs e)
    {
        // All work happens only on the first request; postbacks skip it and leave
        // ViewState["taskList"] as it was stored.
        if (!IsPostBack)
        {

            object obj = Session["userinfo"];
            if (obj == null)
            {
                // Without a session user the page hands off to session.aspx, so the cast of
                // Session["userinfo"] below only runs when a user is present.
                Server.Transfer("session.aspx");
                Response.End();
            }

            // Users without right 25 get an alert script and a redirect to Default.aspx, and
            // Response.End stops the page before any data is queried.
            if (!checkright(25))
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("<script language='javascript' defer>");
                builder.AppendFormat("alert('{0}');", "无访问权限");
                builder.AppendFormat("location.href='{0}'", "Default.aspx");
                builder.Append("</script>");
                Response.Write(builder.ToString());
                Response.End();
            }


            // Called before any request value is read by this page.
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            // When action is "blacks", insertintoblacks ends the response on both success and
            // failure, so getList only runs for other actions.
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }

            //加入黑名单
            if (action.Equals("blacks"))
            {
                insertintoblacks();
            }


            // getList also fills pageStr, param and RecordCount, so it must run before the page
            // renders.
            ViewState["taskList"] = getList();
            

        }
    }

    /// <summary>
    /// 获取回复短信列表
    /// </summary>
    /// <returns></returns>
    public string getList()
    {
        string str = "";
        // Seeding the clause with "1=1" lets every later filter start with " and ".
        string whereStr = " 1=1 ";

        //设置账号搜索范围
        UserBLL bll = new UserBLL();
        // Business, service and manager users see only customers whose matching column in tbl_user
        // equals their own userid. Finance and any other user type add no restriction.
        if (u.usertype == UserType.business)
        {
            whereStr += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.service)
        {
            whereStr += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
        }
        else if (u.usertype == UserType.manager)
        {
            whereStr += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
       
        // The mobile filter is a substring LIKE match and the account filter is an exact match;
        // single quotes are doubled before the values are put into the SQL text.
        mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            whereStr += " and mobile like '%" + mobile.Replace("'", "''") + "%'";
        }
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            whereStr += " and userid in (select userid from tbl_user where account='" + account.Replace("'", "''") + "')";
        }
        
        string col = "*";
        string order = "order by ID desc";

        CallBLL calbll = new CallBLL();

        //当前页
        PageIndex = DataConverter.StrToInt(Request["page"], 1);

        // The year defaults to the current year, and the month defaults to the current month
        // padded to two digits (3 becomes "03"). A month from the request is used exactly as sent.
        year = Request["year"];
        if (string.IsNullOrEmpty(year))
        {
            year = DateTime.Now.Year.ToString();
        }
        month = Request["month"];
        if (string.IsNullOrEmpty(month))
        {
            if (DateTime.Now.Month < 10)
            {
                month = "0" + DateTime.Now.Month;
            }
            else
            {
                month = "" + DateTime.Now.Month;
            }
        }
        string curr = year + month;

        string startdate = "";
        string enddate = "";
        // starttime and endtime are expected to hold a day plus a time, such as "05 08:30:00",
        // because they are appended after "year-month-".
        starttime = Request["starttime"];
        if (!string.IsNullOrEmpty(starttime))
        {
            startdate = year + "-" + month + "-" + starttime;
        }
        else
        {
            // defaultDay reads year and month, so they must be set first. The default window runs
            // from midnight of that day to the current clock time. The start day is not padded,
            // but the end day is padded by ToString("00").
            starttime = defaultDay() + " 00:00:00";
            startdate = year + "-" + month + "-" + starttime;
        }
        endtime = Request["endtime"];
        if (!string.IsNullOrEmpty(endtime))
        {
            enddate = year + "-" + month + "-" + endtime;
        }
        else
        {
            endtime = defaultDay().ToString("00") + DateTime.Now.ToString(" HH:mm:ss");
            enddate = year + "-" + month + "-" + endtime;
        }

        string startDay = startdate.Split(' ')[0];
        // If starttime, year or month is malformed, DateTime.Parse throws, and nothing here
        // catches it.
        DateTime startDt = DateTime.Parse(startdate);
        // The week number is DayOfYear / 7 using integer division, so days 1–6 give 0 and day 45
        // gives 6. Both week numbers go to MyPage.weekIndexStr, whose result is appended to the
        // filter.
        int startWeek = startDt.DayOfYear / 7;

        // Formatting with the invariant culture keeps the SQL date literal independent of the
        // server's culture.
        whereStr += " and DeliverTime>='" + startDt.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";

        string endDay = enddate.Split(' ')[0];
        DateTime endDt = DateTime.Parse(enddate);
        int endWeek = endDt.DayOfYear / 7;

        whereStr += " and DeliverTime<='" + endDt.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";

        whereStr += MyPage.weekIndexStr(startWeek, endWeek);

        //获取指定页数据表
        List<Model.call> calls = calbll.GetPageList(pageSize, PageIndex, whereStr, col, ref recordCount, order, "tbl_mo_log");
        // RecordCount wraps the same recordCount field that GetPageList filled by ref.
        RecordCount = recordCount;//总数量
        int pageindex = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);

        //分页需要带的参数
        param = "mobile=" + mobile + "&account=" + account + "&endtime="+endtime+"&starttime="+starttime+"&month="+month+"&year="+year+ "&page=" + pageindex;
        // Each "=" becomes "rw10" and each "&" becomes "lornenix", so the whole filter set travels
        // as a single cylaniastr value. For example, "mobile=138&page=2" becomes
        // "mobilerw10138lornenixpagerw102". insertintoblacks reverses both replacements.
        param = "cylaniastr=" + param.Replace("=", "rw10").Replace("&", "lornenix");

        //获取端口和设重
        InterfaceBLL interbll = new InterfaceBLL();
        // Each row makes its own user lookup and, when it has an interface id, its own interface
        // lookup.
        if (calls != null && calls.Count > 0)
        {
            UserBLL userbll = new UserBLL();
            foreach (Model.call cll in calls)
            {
                Model.user user = userbll.GetModel(cll.userid);


                string userAccount = ""; string realname = "";
                if (user != null)
                {
                    userAccount = user.account; realname = user.realname;
                }

                // The interface cell shows "N/A" when InterfaceID is 0, and stays empty when an id
                // is set but no interface is found.
                string interfacename = "N/A";
                if (cll.InterfaceID != 0)//指定端口
                {
                    Model.Interface interfaces = interbll.GetModel(cll.InterfaceID);
                    if (interfaces == null)
                    {
                        interfacename = "";
                    }
                    else
                    {
                        interfacename = interfaces.interfaceName;
                    }
                }
                string MtContent = cll.MtContent;
                // Text longer than 10 characters is cut to its first 10 plus an ellipsis. The full
                // text stays in the cell's title attribute, and both are HTML-encoded.
                if (cll.MtContent.Length > 10)
                {
                   MtContent= cll.MtContent.Substring(0, 10) + "……";
                }
                
                // Columns in order: account, real name, interface, mobile, MtContent, content,
                // DeliverTime, actions.
                str += "<TR>" +
                "<td style='padding-left:5px;'>" + userAccount + "</td>" +
                "<td>"+realname+"</td>" +
                "<td>"+interfacename+"</td>" +
                "<td>" + cll.mobile + "</td>" +
                "<td title='"+HttpUtility.HtmlEncode(cll.MtContent)+"'>" + HttpUtility.HtmlEncode(MtContent)  + "</td>" +
                "<td width='240'><div style='width:230px;word-break:break-all;line-height:20px;word-wrap:break-word;'>" + HttpUtility.HtmlEncode(cll.content) + "</div></td>" +
                "<td>" + cll.DeliverTime + "</td>";
                //操作按钮
                str += "<td><a target='leftFrame' href='send.aspx?tel=" + cll.mobile + "'>回短信</a>";
                // The blacklist link appears only while dealflags is 0. After a successful
                // blacklist, insertintoblacks sets the flag to 1, so that row loses the link.
                if (cll.dealflags == 0)
                {
                    str += "|<a target='leftFrame' href='#' onclick=insertintoblack('" + cll.Id + "','" + cll.mobile + "')>加入黑名单</a>";
                }
                str += "</td></TR>";
            }

        }
        else
        {
            // A single placeholder row spans 10 columns when the page has no data.
            str += "<TR>" +
                    "<td colspan='10' style='padding-left:5px;'>暂无任务</td>" +
                "</TR>";
        }

        // Holds the same filters as param, but without page and without the rw10/lornenix
        // encoding. A null result from PageShow becomes an empty pager string.
        string pageParam = "mobile=" + mobile + "&account=" + account + "&endtime=" + endtime + "&starttime=" + starttime + "&month=" + month + "&year=" + year;
        pageStr = MyPage.PageShow(pageSize, RecordCount, pageindex, PageIndex, pageParam, "", "", "个回复短信") ?? "";
        return str;

    }



    /// <summary>
    /// Returns today's day of the month, clamped to the length of the selected month; for example,
    /// the 31st with month 02 of a non-leap year gives 28. If year or month is not a valid number
    /// in range, the day is returned unclamped.
    /// </summary>
    private int defaultDay()
    {
        int y, m;
        if (int.TryParse(year, out y) && int.TryParse(month, out m) && y >= 1 && y <= 9999 && m >= 1 && m <= 12)
        {
            return Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(y, m));
        }
        return DateTime.Now.Day;
    }

    /// <summary>
    /// 将回复短信的号码加入黑名单
    /// </summary>
    public void insertintoblacks()
    {

        BLL.BlackBLL bl = new BLL.BlackBLL();

        // The blacklist is one record per user, holding all numbers comma-separated. If none
        // exists, an empty row is inserted directly and mirrored in a local model, so bl.update
        // below has a record to write.
        Model.black bk = bl.GetModel(u.userid);
        if (bk == null)//如果没有该黑名单记录
        {
            //新增一个空的记录
            new BLL.InterfaceBLL().Update("insert into tbl_black values('',"+u.userid+")");

            bk = new Model.black();
            bk.mobile = "";
            bk.userid = u.userid;
        }

        string blackmobile = bk.mobile;

        string mobile = Request["mobile"];
      
        // A number that is missing or fails IsMobile leaves the list unchanged and leads to the
        // failure branch, because opn stays 0.
        if (!string.IsNullOrEmpty(mobile)&&DataValidate.IsMobile(mobile))
        {
            if (string.IsNullOrEmpty(blackmobile))
            {
                blackmobile = mobile;
            }
            else
            {
                // Presence is tested with IndexOf on the whole comma-joined string, so any entry
                // that contains the number counts as already listed. bl.update still runs with the
                // unchanged list.
                if (blackmobile.IndexOf(mobile) == -1)
                {
                    blackmobile = blackmobile + "," + mobile;
                }
            }
        }

        bk.mobile = blackmobile;
       

        // A positive result from bl.update is treated as success.
        int opn = (!string.IsNullOrEmpty(mobile) && DataValidate.IsMobile(mobile)) ? bl.update(bk) : 0;

        if (opn > 0)
        {
            //插入成功后，将mo日志设为已处理
            try
            {
                // The id must parse as a long before it enters the SQL. A non-numeric id skips the
                // flag update without turning the blacklist result into a failure.
                string id = Request["id"];
                long idValue;
                if (long.TryParse(id, out idValue))
                {
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("update tbl_mo_log ");
                    strSql.Append("set dealflags=1 ");
                    strSql.Append("where id=" + idValue);
                    DbHelperSQL.ExecuteSql(strSql.ToString());
                }
            }
            catch (Exception ex)
            {
                // Errors from flagging are logged three ways and swallowed, so the success log and
                // redirect still happen.
                LogsHelper.Error("calltask {0} # ", ex.Message);
                LogsHelper.Error("calltask {0} # ", ex.Source);
                LogsHelper.Error("calltask {0} # ", ex.ToString());
            }
            //记录日志
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "直接从回复中加入号码进黑名单成功 mobile=" + mobile;
            log.userid = this.u.userid;
            new BLL.LogBLL().Add(log);

            StringBuilder builder = new StringBuilder();
            builder.Append("<script language='javascript' defer>");
            builder.AppendFormat("alert('{0}');", "号码加入黑名单成功");
            // The return URL is rebuilt by reversing param's rw10/lornenix encoding and is
            // JavaScript-encoded for the single-quoted literal. Response.End stops the request
            // here, so getList never runs.
            builder.AppendFormat("location.href='{0}'", HttpUtility.JavaScriptStringEncode("calltask.aspx?" + (Request["cylaniastr"] ?? "").Replace("rw10", "=").Replace("lornenix", "&")));
            builder.Append("</script>");
            Response.Write(builder.ToString());
            Response.End();
        }
        else
        {
            //记录日志
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            // The failure log records the submitted mobile value even when it is empty or invalid.
            log.content = "直接从回复中加入号码进黑名单失败 mobile=" + mobile;
            log.userid = this.u.userid;
            new BLL.LogBLL().Add(log);


            StringBuilder builder = new StringBuilder();
            builder.Append("<script language='javascript' defer>");
            builder.AppendFormat("alert('{0}');", "号码加入黑名单失败");
            builder.AppendFormat("location.href='{0}'", HttpUtility.JavaScriptStringEncode("calltask.aspx?" + (Request["cylaniastr"] ?? "").Replace("rw10", "=").Replace("lornenix", "&")));
            builder.Append("</script>");
            Response.Write(builder.ToString());
            Response.End();
        }
    }


   

    #region 属性值
    /// <summary>
    /// Set by getList to "cylaniastr=" followed by the encoded filters and page number.
    /// </summary>
    public string param
    {
        get { return _param; }
        set { _param = value; }
    }
    private string _param = "";
    /// <summary>
    /// 当前年份
    /// </summary>
    public string year
    {
        get { return _year; }
        set { _year = value; }
    }
    /// <summary>
    /// _year has no initializer, so it is null until getList sets it; defaultDay's TryParse then
    /// fails and the day is left unclamped.
    /// </summary>
    private string _year;
    /// <summary>
    /// 当前月份
    /// </summary>
    public string month
    {
        get { return _month; }
        set { _month = value; }
    }
    private string _month = "";
    /// <summary>
    /// 结束时间
    /// </summary>
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    private string _endtime = "";
    /// <summary>
    /// 开始时间
    /// </summary>
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    private string _starttime = "";
    /// <summary>
    /// 客户账号
    /// </summary>
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    private string _account = "";
    /// <summary>
    /// 手机号码
    /// </summary>
    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }
    private string _mobile = "";
    /// <summary>
    /// 单页显示数
    /// </summary>
    private int pageSize = 30;
    /// <summary>
    /// 当前页数
    /// </summary>
    private int pageIndex = 1;
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    //记录数
    private int recordCount;
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    private string _pageStr = "";
    /// <summary>
    /// Pager HTML produced by MyPage.PageShow in getList; it is never null.
    /// </summary>
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    #endregion

    /// <summary>
    /// 获取父级或个人账号
    /// </summary>
    /// <returns></returns>
    private string getUser()
    {
        // Builds option tags for the current user and the users whose parentuserid is the current
        // user, marking the one whose id equals the userid request value as selected. A null
        // result or a DataSet with no tables gives only the "no sub-users" option, while an empty
        // table gives only the leading "all" option.
        string userid = Request["userid"];
        if (string.IsNullOrEmpty(userid))
        {
            userid = "";
        }

        string strWhere = " (userid=" + u.userid + " or parentuserid=" + u.userid + ")";
        UserBLL bll = new UserBLL();
        string userStr = "<option value=''>全部</option>";
        DataSet ds = bll.GetList(strWhere);
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (userid.Equals(dr["userid"].ToString()))
            {
                userStr += "<option value=\"" + dr["userid"].ToString() + "\" selected='selected'>" + dr["realname"].ToString() + "</option>";
            }
            else
            {
                userStr += "<option value=\"" + dr["userid"].ToString() + "\">" + dr["realname"].ToString() + "</option>";
            }
        }
        return userStr;
    }
}
