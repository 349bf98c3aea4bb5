/*
 * Exports SMS send-status log records as a downloadable CSV file. On the first request, Page_Load
 * checks the session user and calls getList. getList builds a SQL condition string from the user's
 * role and the query-string filters, and works out a time window from year, month, starttime and
 * endtime. It counts the matching rows in tbl_sms_log and either stops with a script alert when
 * there are more than 1,000,000, or loads the rows and passes them to CreateExcel. CreateExcel
 * writes a header line and one line per record straight to the response, then ends it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Globalization;
using Model;
using BLL;

public partial class excel_statusexcel : Common.Base
{
    private int pageIndex = 1;
    /// <summary>
    /// Set from the session in Page_Load and read by getList for role scoping, so getList must run
    /// only after this is assigned.
    /// </summary>
    public user u;
    private string _table = "";
    private string _month = "";
    private string _company = "";
    private string _status = "";
    private string _mobile = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _userid = "";
    private string _pageStr = "";
    private int recordCount;
    private string _year = "";
    private string _contentse = "";
    #region 参数

    public string table
    {
        get { return _table; }
        set { _table = value; }
    }

    public string month
    {
        get { return _month; }
        set { _month = value; }
    }

    public string status
    {
        get { return _status; }
        set { _status = value; }
    }

    public string company
    {
        get { return _company; }
        set { _company = value; }
    }

    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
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

    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    public string year
    {
        get
        {
            return _year;
        }
        set
        {
            _year = value;
        }
    }


    public string contentse
    {
        get
        {
            return _contentse;
        }
        set
        {
            _contentse = value;
        }
    }
    #endregion
    /// <summary>
    /// Runs only on the first request, not on postbacks. A missing session user is sent to the
    /// session page, and the response ends before any export work.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string Action = Request["action"];
            getList();
        }
    }
    /// <summary>
    /// Each filter adds one " and ..." condition to the same builder, and the finished string is
    /// used for both the row count and the row fetch.
    /// </summary>
    public void getList()
    {
        // The order of these headers must match the column order that CreateExcel appends for each
        // record.
        string[] title = new string[] { "批次", "客户账号", "联系人", "手机号码", "归属地", "小号", "接口", "是否成功", "提交返回值", "发送返回值", "发送时间", "回执时间", "计费条数", "内容" };
        StringBuilder strwhere = new StringBuilder();;
        // The always-true " 1=1 " lets every later condition start with " and " whether or not
        // earlier filters were added.
        strwhere.Append(" 1=1 ");
        UserBLL userBLL = new UserBLL();

        // Business, service and manager users see only customers whose matching owner column
        // equals their own userid. Finance users and any other type get no role restriction.
        if (u.usertype == Common.UserType.business)
        {
            strwhere.Append(" and userid in (select userid from tbl_user where businessuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == Common.UserType.finance)
        {
        }
        else if (u.usertype == Common.UserType.service)
        {
            strwhere.Append(" and userid in (select userid from tbl_user where serviceuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == Common.UserType.manager)
        {
            strwhere.Append(" and userid in (select userid from tbl_user where manageruserid=").Append(u.userid).Append(")");
        }

        status = Request["status"];

        // An empty status adds no filter. "0" widens to statuses 0 and 1, which CreateExcel both
        // labels unknown. Any other value must match exactly.
        if (!string.IsNullOrEmpty(status) && (status != "0"))
        {
            // Single quotes are doubled so the value stays inside the SQL string literal.
            strwhere.Append(" and status='").Append(status.Replace("'", "''")).Append("'");
        }
        else if (!string.IsNullOrEmpty(status) && (status == "0"))
        {
            strwhere.Append(" and status in(0,1)");
        }

        string interfaceid = Request["interfaceid"];
        if (!string.IsNullOrEmpty(interfaceid))
        {
            strwhere.Append(" and interfaceid='").Append(interfaceid.Replace("'", "''")).Append("'");
        }

        mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            strwhere.Append(" and mobile='").Append(mobile.Replace("'", "''")).Append("'");
        }


        userid = Request["userid"];
        if (!string.IsNullOrEmpty(userid))
        {
            strwhere.Append(" and userid='").Append(userid.Replace("'", "''")).Append("'");
        }
        string account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            // The account resolves to the userid of the first non-deleted user found. If none is
            // found, the condition becomes userid='0', so only rows with that userid can match.
            // This is ANDed with any explicit userid filter above.
            List<user> userlist = userBLL.GetModelList(" account='" + account.Trim().Replace("'", "''") + "' and isdelete = 0 ");
            if (userlist != null && userlist.Count > 0)
            {
                strwhere.Append(" and userid='").Append(userlist[0].userid).Append("'");
            }
            else
            {
                strwhere.Append(" and userid='0'");
            }

        }

        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            // Works like the account lookup, but with an exact match on the company name.
            List<user> userlist2 = userBLL.GetModelList(" company='" + company.Replace("'", "''") + "' and isdelete = 0 ");
            if (userlist2 != null && userlist2.Count > 0)
            {
                strwhere.Append(" and userid='").Append(userlist2[0].userid).Append("'");
            }
            else
            {
                strwhere.Append(" and userid='0'");
            }

        }
        string taskid = Request["taskid"];
        if (!string.IsNullOrEmpty(taskid))
        {
            strwhere.Append(" and taskid='").Append(taskid.Replace("'", "''")).Append("'");
        }
        contentse = Request["contentse"];
        if (!string.IsNullOrEmpty(contentse))
        {
            // The value is URL-decoded again before it is put into the LIKE pattern between %
            // signs.
            contentse = Server.UrlDecode(contentse);
            strwhere.Append(" and content like '%").Append(contentse.Replace("'", "''")).Append("%'");
        }
        StatusBLL StatusBLL = new StatusBLL();

        // Missing year and month default to the current ones. The month is zero-padded so that
        // "yyyy-MM-" text and the yyyyMM number below both work.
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
                month = DateTime.Now.Month.ToString();
            }
        }
        string startText = "";
        string endText = "";
        starttime = Request["starttime"];
        if (string.IsNullOrEmpty(starttime))
        {
            // The default start is today's day number, capped at the selected month's length, at
            // midnight. For example, on the 31st with year 2023 and month "02": DaysInMonth is 28,
            // so starttime becomes "28 00:00:00".
            starttime = Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(int.Parse(year), int.Parse(month))) + " 00:00:00";
        }
        // A supplied starttime is expected to hold only the day and time, because year and month
        // are put in front of it.
        startText = year + "-" + month + "-" + starttime;
        endtime = Request["endtime"];
        if (string.IsNullOrEmpty(endtime))
        {
            // The default end uses the same capped day, padded to two digits, plus the current
            // clock time, so the window ends at about now.
            endtime = Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(int.Parse(year), int.Parse(month))).ToString("00") + DateTime.Now.ToString(" HH:mm:ss");
        }
        endText = year + "-" + month + "-" + endtime;
        // DateTime.Parse uses the current culture and throws a FormatException if the assembled
        // text is not a valid date.
        DateTime startTime = DateTime.Parse(startText);
        // Integer division gives a week index. For example, Feb 28 is day 59, and 59/7 = 8. The
        // start and end indexes go to weekIndexStr, whose result is added to the condition.
        int weekstart = startTime.DayOfYear / 7;

        // Invariant-culture formatting keeps the SQL date literal in yyyy-MM-dd HH:mm:ss form
        // whatever the server culture.
        strwhere.Append(" and addtime>='").Append(startTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)).Append("'");
        DateTime endTime = DateTime.Parse(endText);
        int weekend = endTime.DayOfYear / 7;
        strwhere.Append(" and addtime<='").Append(endTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)).Append("'");


        strwhere.Append(Common.MyPage.weekIndexStr(weekstart, weekend));
        // For example, year "2023" with month "02" gives 202302. A month after the current one
        // skips the query, so StatusList stays empty and the file holds only the header.
        int nowdate = int.Parse(DateTime.Now.ToString("yyyyMM"));
        int selectdate = int.Parse(year + month);
        table = "tbl_sms_log";
        List<_status> StatusList = new List<_status>();

        statuscount stacount = new statuscount();
        if (nowdate >= selectdate)
        {
            // The four counters are nullable. If any one is null, the sum is null, the "> 1000000"
            // test is false, and the rows are loaded anyway.
            stacount = StatusBLL.getstatuscount(strwhere.ToString(), table);
            int? totalcount = stacount.noknow + stacount.success + stacount.sendfail + stacount.acceptfail;
            if (totalcount > 1000000)
            {

                // When the count is too large, the user sees an alert and is sent back one page.
                // Response.End stops the request, so no CSV is written.
                StringBuilder sb_script = new StringBuilder();
                sb_script.Append("<script language='javascript' defer>");
                sb_script.AppendFormat("alert('{0}');", "数据量过大，请重新输入查询条件查询下载，数据量不要超过100W");
                sb_script.Append("history.go(-1);");
                sb_script.Append("</script>");

                Response.Write(sb_script.ToString());
                Response.End();
            }
            else
            {
                StatusList = StatusBLL.GetModelList(strwhere.ToString(), table);
            }
        }


        CreateExcel(StatusList, title, "statustask" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");


    }

    /// <summary>
    /// 创建Excel的方法
    /// </summary>
    /// <param name="statusList">状态记录列表</param>
    /// <param name="title">标题栏</param>
    /// <param name="FileName">创建的Excel文件的名称</param>
    public void CreateExcel(List<Model._status> statusList, string[] title, string FileName)
    {
        // Writes straight to the page's response, so this must run before any other output is
        // sent.
        HttpResponse response = this.Page.Response;

        response.ContentType = "text/csv";
        // GB2312 encoding is used so the Chinese headers and text come out readable in the
        // downloaded file.
        response.ContentEncoding = Encoding.GetEncoding("GB2312");
        response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

        StringBuilder strcsv = new StringBuilder("");


        // Headers are joined with commas, and a "\n" follows the last one. Data rows end with
        // "\r\n" instead.
        for (int i_title = 0; i_title < title.Length; i_title++)
        {
            if (i_title == title.Length - 1)
            {
                strcsv.Append(title[i_title]).Append("\n");
            }
            else
            {
                strcsv.Append(title[i_title]).Append(",");
            }
        }
        // The header is written even when there are no rows, which gives a file with only the
        // header line.
        response.Write(strcsv.ToString());
        if (statusList != null && statusList.Count > 0)
        {

            // All users and all interfaces with ismms=0 are loaded once. Each record is then
            // matched to them by a linear search.
            List<user> u = new UserBLL().GetModelList(" 1=1 ");
            List<Interface> itlist = new InterfaceBLL().GetModelList(" ismms=0 ");
            StringBuilder sbcsv = new StringBuilder("");
            foreach (Model._status st in statusList)
            {
                string status = "";
                // Status codes map as follows: 2 is submit failed, 10 is sent, 20 is send failed.
                // Codes 0, 1 and every other value are labelled unknown.
                if (st.status == 0)
                {
                    status = "未知";
                }
                else if (st.status == 1)
                {
                    status = "未知";
                }
                else if (st.status == 2)
                {
                    status = "提交失败";
                }
                else if (st.status == 10)
                {
                    status = "发送成功";
                }
                else if (st.status == 20)
                {
                    status = "发送失败";
                }
                else
                {
                    status = "未知";
                }


                string name = "";
                string account = "";
                // The first user with the same userid gives the name and account. With no match,
                // both columns stay blank.
                foreach (user us in u)
                {
                    if (us.userid == st.userid)
                    {
                        name = us.realname;
                        account = us.account;
                        break;

                    }
                }
                string interfacename = "";
                // There is no break here, so if interface ids repeat, the last match supplies the
                // name.
                foreach (Interface it in itlist)
                {
                    if (it.interfaceID == st.interfaceid)
                    {
                        interfacename = it.interfaceName;
                    }
                }

                // An unset DateTime has year 0001, so any formatted time containing "0001" is
                // shown as blank.
                string receivetime = st.receivetime.ToString();
                if (receivetime.IndexOf("0001") != -1)
                {
                    receivetime = "";
                }

                // MID keeps the text before the first hyphen. With no hyphen in mid, the column is
                // empty.
                string MID = "";
                if (st.mid.IndexOf("-") !=-1)
                {
                    MID = st.mid.Substring(0, st.mid.IndexOf("-"));
                }


                // In the area, error-code and content fields, commas become full-width commas and
                // line breaks are removed. This keeps each of these fields as a single cell on one
                // line. The 14 columns follow the same order as the title array.
                sbcsv.Append(st.taskid).Append(",")
                         .Append(account).Append(",")
                    .Append(name).Append(",")
                    .Append(st.mobile).Append(",")
                    .Append(st.mobilearea.Replace(",", "，").Replace("\r\n", "").Replace("\n", "")).Append(",")
                    .Append(MID).Append(",")
                    .Append(interfacename).Append(",")
                    .Append(status).Append(",")
                    .Append(st.SubmitErrorCode.Replace(",", "，").Replace("\r\n", "").Replace("\n", "")).Append(",")
                    .Append(st.ReportErrorCode.Replace(",", "，").Replace("\r\n", "").Replace("\n", "")).Append(",")
                    .Append(st.addtime).Append(",")
                    .Append(receivetime).Append(",")
                    .Append(st.ActualCount).Append(",")
                    .Append(st.content.Replace(",", "，").Replace("\r\n", "").Replace("\n", ""))
                    .Append("\r\n");

            }
            response.Write(sbcsv.ToString());
        }
        // Ending the response stops the request here, so the page's own markup is not added after
        // the CSV.
        response.End();
    }

    /// <summary>
    /// Builds a map from interfaceID to interfaceName. A repeated id keeps the last name, and a
    /// null or empty list gives an empty map.
    /// </summary>
    private Dictionary<int, string> getinterface(List<Interface> itlist)
    {
        Dictionary<int, string> interfaceDic = new Dictionary<int, string>();
        if (itlist != null && itlist.Count > 0)
        {
            foreach (Interface it in itlist)
            {
                interfaceDic[it.interfaceID] = it.interfaceName;
            }
        }

        return interfaceDic;
    }
}
