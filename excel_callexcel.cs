/*
 * Exports received reply records as a downloadable CSV file. The records are filtered by a chosen
 * year and month, a day-and-time range, the viewer's user type, and an optional mobile or account.
 * On first load, Page_Load sends sessions without user info to the session page. Otherwise getList
 * builds a SQL where clause from the request and fetches all matches from tbl_mo_log in one page
 * through CallBLL. CreateExcel then streams a header row and one line per record into the response
 * and ends it. The public fields keep the effective request values, including the defaults that
 * getList fills in.
 */
using BLL;
using Common;
using Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.SessionState;

public class excel_callexcel : Common.Base, IRequiresSessionState
{
    private string _table = "";
    public string table { get { return _table; } set { _table = value; } }
    public string year { get; set; }
    private string _month = "";
    public string month { get { return _month; } set { _month = value; } }
    private string _account = "";
    public string account { get { return _account; } set { _account = value; } }
    private string _mobile = "";
    public string mobile { get { return _mobile; } set { _mobile = value; } }
    private string _endtime = "";
    public string endtime { get { return _endtime; } set { _endtime = value; } }
    private string _starttime = "";
    public string starttime { get { return _starttime; } set { _starttime = value; } }
    private string _userid = "";
    public string userid { get { return _userid; } set { _userid = value; } }
    /// <summary>
    /// The page size is so large that the single GetPageList call in getList returns every matching
    /// row on page one.
    /// </summary>
    private int pageSize = 100000000;
    private int pageIndex = 1;
    public int PageIndex { get { return pageIndex; } set { pageIndex = value; } }
    private string _pageStr = "";
    public string pageStr { get { return _pageStr; } set { _pageStr = value; } }
    public int RecordCount { get { return recordCount; } set { recordCount = value; } }
    private int recordCount = 0;
    public Model.user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            if (Session["userinfo"] == null)
            {
                // Requests with no stored user go to the session page; the cast of
                // Session["userinfo"] below depends on this check.
                Server.Transfer("../session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            getList();
        }
    }

    //列表
    public void getList()
    {

        //设置表头
        string[] title_arr = new string[] {
            "编号","客户账号","联系人","手机号码","下行内容","回复内容","接收时间"
        };

        string sqlWhere = " 1=1 ";
        int total = 0;

        BLL.UserBLL bll_user = new BLL.UserBLL();
        // Business, service and manager users only see records of users whose owner column equals
        // their own userid. Finance users and any other type get no extra filter.
        if (u.usertype == UserType.business)
        {
            sqlWhere = sqlWhere + " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
        }
        else if (u.usertype == UserType.service)
        {
            sqlWhere = sqlWhere + " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            sqlWhere = sqlWhere + " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }


        mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            sqlWhere += " and mobile='" + mobile.Replace("'", "''") + "'";
        }
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            // The text returned by UserBLL.GetUsers for this account condition is appended
            // directly after the existing where clause.
            sqlWhere += bll_user.GetUsers(" account = '" + account.Replace("'", "''") + "' and isdelete = 0 ");
        }


        string sort = "*";
        string order = "order by ID desc";

        //接收参数
        BLL.CallBLL bll = new BLL.CallBLL();
        PageIndex = DataConverter.StrToInt(Request["page"], 1);

        year = Request["year"];
        if (string.IsNullOrEmpty(year))
        {
            year = DateTime.Now.Year.ToString();
        }
        month = Request["month"];
        if (string.IsNullOrEmpty(month))
        {
            DateTime now = DateTime.Now;
            // Months are padded to two digits, so March becomes "03" and the built date strings
            // stay in "yyyy-MM-dd" form.
            if (now.Month < 10)
            {
                month = "0" + DateTime.Now.Month;
            }
            else
            {
                month = "" + DateTime.Now.Month;
            }
        }
        string ksq = "";
        string jsq = "";

        starttime = Request["starttime"];
        if (!string.IsNullOrEmpty(starttime))
        {
            // A supplied starttime is the day-and-time part. For example, year 2024, month 03 and
            // starttime "05 08:00:00" give "2024-03-05 08:00:00".
            ksq = year + "-" + month + "-" + starttime;
        }
        else
        {
            DateTime now = DateTime.Now;
            // With no start given, the range begins at midnight on today's day number within the
            // chosen year and month, capped at the last day of that month.
            starttime = ClampDay(now.Day, year, month) + " 00:00:00";
            ksq = year + "-" + month + "-" + starttime;
        }

        endtime = Request["endtime"];
        if (!string.IsNullOrEmpty(endtime))
        {
            jsq = year + "-" + month + "-" + endtime;
        }
        else
        {
            DateTime now = DateTime.Now;
            // With no end given, the range ends at today's day number (capped at the last day of
            // the chosen month) and the current time.
            endtime = ClampDay(now.Day, year, month).ToString("00") + now.ToString(" HH:mm:ss");
            jsq = year + "-" + month + "-" + endtime;
        }
        // DateTime.Parse throws a FormatException if year, month or a supplied time do not form a
        // valid date; nothing here catches it.
        DateTime dtKsq = DateTime.Parse(ksq);
        sqlWhere += " and DeliverTime>='" + dtKsq.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
        // Each bound is reduced to its day of year divided by 7; day 64 gives 9.
        // MyPage.weekIndexStr turns the two values into more filter text.
        int kf = dtKsq.DayOfYear / 7;
        DateTime dtJsq = DateTime.Parse(jsq);
        sqlWhere += " and DeliverTime<='" + dtJsq.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
        int js = dtJsq.DayOfYear / 7;
        sqlWhere += MyPage.weekIndexStr(kf, js);

        List<Model.call> statusList = bll.GetPageList(pageSize, PageIndex, sqlWhere, sort, ref total, order, "tbl_mo_log");
        
        CreateExcel(statusList, title_arr, "call" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
    }

    /// <summary>
    /// Caps day at the length of the month when y and m parse as year 1–9999 and month 1–12. For
    /// example, 31 with "2024" and "04" gives 30; unparsable input returns day unchanged.
    /// </summary>
    private static int ClampDay(int day, string y, string m)
    {
        int yy, mm;
        if (int.TryParse(y, out yy) && int.TryParse(m, out mm) && yy >= 1 && yy <= 9999 && mm >= 1 && mm <= 12)
        {
            return Math.Min(day, DateTime.DaysInMonth(yy, mm));
        }
        return day;
    }

    public void CreateExcel(List<Model.call> statusList, string[] title, string FileName)
    {
        HttpResponse response = Page.Response;
        response.ContentType = "text/csv";
        // The CSV text is written in GB2312, so the Chinese column titles and message text are
        // encoded in that character set.
        response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        string title_str = "";
        string content_str = "";

        // The titles are joined with commas, and only the last one ends with a newline.
        for (int i = 0; i < title.Length; i++)
        {
            if (i == title.Length - 1)
            {
                title_str += title[i] + "\n";
            }
            else
            {
                title_str += title[i] + ",";
            }
        }

        response.Write(title_str);
        //表内容
        if (statusList != null)
        {
            BLL.UserBLL ubll = new UserBLL();
            foreach (var item in statusList)
            {
                // Each record does its own user lookup. When no user is found, the account and
                // contact columns are left blank, so the row still has seven fields.
                Model.user user = ubll.GetModel(item.userid);
                if (user != null)
                {
                    // Commas in both message texts become full-width commas and line breaks are
                    // removed, so each record stays on one CSV line with seven fields.
                    content_str += item.Id + "," + user.account + "," + user.realname + "," + item.mobile + "," + item.MtContent.Replace(",", "，").Replace("\r\n", "").Replace("\n", "") + "," + item.content.Replace(",", "，").Replace("\r\n", "").Replace("\n", "") + "," + item.DeliverTime + "\n";
                }
                else
                {
                    content_str += item.Id + ", , ," + item.mobile + "," + item.MtContent.Replace(",", "，").Replace("\r\n", "").Replace("\n", "") + "," + item.content.Replace(",", "，").Replace("\r\n", "").Replace("\n", "") + "," + item.DeliverTime + "\n";
                }
                // Each row is written as soon as it is built and the buffer is cleared, so
                // content_str never holds more than one row.
                response.Write(content_str);
                content_str = "";
            }
        }

        // Ending the response stops page processing, so no page markup is added after the CSV
        // content.
        response.End();
    }

}
