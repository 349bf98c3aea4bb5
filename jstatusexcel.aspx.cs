/*
 * Exports the logged-in user's message send log as a downloadable CSV file. On the first request,
 * Page_Load checks the session user and its isstatus flag, then calls getList. getList builds the
 * column header from the user's visibility flags, turns request parameters into a SQL condition
 * over one year and month, and fetches the rows through StatusBLL. CreateExcel streams the header
 * and one line per row, using the same flags in the same order so values line up with their
 * columns, and then ends the response. The field u is set in Page_Load, and both later methods
 * read it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using Model;
using BLL;
using System.Text;

public partial class excel_jstatusexcel : Common.Base
{
    private string _year = "";
    private string _status = "";
    /// <summary>
    /// Page 1 of this size holds every matching row, so the export is never split into pages.
    /// </summary>
    int pageSize = 100000000;
    int pageIndex = 1;
    private string _table = "";
    private string _month = "";
    private string _company = "";
    private string _mobile = "";
    private string _content = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _userid = "";
    private string _pageStr = "";

    private int recordCount;

    /// <summary>
    /// Session user. It is null until Page_Load assigns it, and both getList and CreateExcel
    /// dereference it, so they can only run after that assignment.
    /// </summary>
    public Model.user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The export runs only on the initial request; a postback produces no file.
        if(!Page.IsPostBack) 
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)                        //判断用户是否已经登录
            {
                // Server.Transfer ends the current request by throwing ThreadAbortException, so
                // the code below does not run for a visitor without a session.
                Server.Transfer("../session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();  //防止SQL注入
            u = (Model.user)Session["userinfo"];

            // Any isstatus other than 1 gets a script alert and a redirect instead of the file,
            // and Response.End stops the page before getList runs.
            if (u.isstatus != 1)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "../Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }

            string action = Request["action"];
            getList();
        }
    }

    public void getList()
    {
        // Optional trailing columns are appended in the same order that CreateExcel appends their
        // row values: submit return value, receipt time, send return value.
        string temp = "";//除备用字段外的表头
        if (u.SeeSubmitRe == 1)
        {
            temp += ",提交返回值";
        }
        if (!string.IsNullOrEmpty(u.showupTime) && u.showupTime.Equals("0"))
        {
            temp += ",回执时间";
        }
        if (u.SeeSendRe == 1)
        {
            temp += ",发送返回值";
        }

        // Optional columns placed right after the batch column: account when isshouwaccount is 0,
        // and contact name when SeeRealname is 1.
        string head = "";//表头
        if (u.isshouwaccount == 0)
        {
            head += ",客户账号";
        }
        if (u.SeeRealname == 1)
        {
            head += ",联系人";
        }

        string header = "批次" + head + ",手机号码,小号,接口,是否成功,发送时间" + temp+",内容";

        // With isshowinterface 0, the small-number and interface columns are dropped; CreateExcel
        // writes those two values only when isshowinterface is 1.
        if (u.isshowinterface == 0)
        {
            header = "批次" + head + ",手机号码,是否成功,发送时间" + temp + ",内容";
        }
      
        string cond1 = " 1=1 ";
        // Every export is limited to the session user's own rows.
        cond1 += " and (userid="+u.userid+")";
        
        mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            // Single quotes are doubled so the value stays inside the SQL literal, and the pattern
            // matches the text anywhere in the column.
            cond1 += " and mobile like '%" + mobile.Replace("'", "''") + "%'";
        }
        content = Request["content"];
        if (!string.IsNullOrEmpty(content))
        {
            cond1 += " and content like '%" + content.Replace("'", "''") + "%'";
        }

        status = Request["status"];
        // Status 10 widens the filter to four codes, and 2 selects only 2; any other or missing
        // value adds no status filter.
        if (!string.IsNullOrEmpty(status) && status == "10")
        {
            cond1 += " and status in(0,1,10,20)";
        }
        else if (!string.IsNullOrEmpty(status) && status == "2")
        {
            cond1 += " and status=2";
        }

        
        string fields = " * ";
        string orderby = "order by id desc";
        BLL.StatusBLL statusBLL = new BLL.StatusBLL();
        string taskid = Request["taskid"];
        if (!string.IsNullOrEmpty(taskid))
        {
            cond1 += " and taskid='" + taskid.Replace("'", "''") + "'";
        }
        year = Request["year"]; if (string.IsNullOrEmpty(year)) { year = DateTime.Now.Year.ToString(); }
        month = Request["month"];
        // A missing month defaults to the zero-padded current month, so 9 becomes "09" and year
        // plus month forms six digits for the yyyyMM comparison below.
        if (string.IsNullOrEmpty(month)) { if (DateTime.Now.Month < 10) { month = "0" + DateTime.Now.Month; } else { month = DateTime.Now.Month.ToString(); } }//2012-9-4     
        string startDateTime = "";
        string endDateTime = "";
        // The default start is today's day number, capped at the queried month's length, at
        // midnight. On the 31st, a 30-day month gives "30 00:00:00". int.Parse throws if year or
        // month is not numeric.
        starttime = Request["starttime"]; if (string.IsNullOrEmpty(starttime)) { starttime = Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(int.Parse(year), int.Parse(month))) + " 00:00:00"; }//2012-9-4
        startDateTime = year + "-" + month + "-" + starttime;
        // The default end is the same capped day at the current clock time, so with no dates given
        // the range covers today up to now.
        endtime = Request["endtime"];  if (string.IsNullOrEmpty(endtime)) { endtime = Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(int.Parse(year), int.Parse(month))).ToString("00") + DateTime.Now.ToString(" HH:mm:ss"); } //2012-9-4
        endDateTime = year + "-" + month + "-" + endtime;
        // With a taskid, the addtime bounds are skipped and the batch matches on any date. The
        // week condition below still applies, and both date strings are still parsed.
        if (string.IsNullOrEmpty(taskid))
            cond1 += " and addtime>='" + startDateTime + "'";
        DateTime startDate = DateTime.Parse(startDateTime);
        // Integer division gives week numbers: days 1 to 6 of the year are week 0, and day 10 is
        // week 1. Both bounds go to Common.MyPage.weekIndexStr, whose text is appended to cond1.
        int startWeek = startDate.DayOfYear / 7;
        if (string.IsNullOrEmpty(taskid))
            cond1 += " and addtime<='" + endDateTime + "'";
        DateTime endDate = DateTime.Parse(endDateTime);
        int endWeek = endDate.DayOfYear / 7;
        cond1 += Common.MyPage.weekIndexStr(startWeek, endWeek);
        // Both values are compared as yyyyMM integers. A month later than the current one is never
        // queried and yields a file with only the header.
        int dateTime = int.Parse(DateTime.Now.ToString("yyyyMM"));
        int queryDateTime = int.Parse(year + month);
        // table receives year plus month, while the query itself reads tbl_sms_log.
        table = year + month;
        int count = 0;
        List<Model._status> statusList = new List<Model._status>();
        if (dateTime >= queryDateTime) { statusList = statusBLL.GetPageList(pageSize, PageIndex, cond1, fields, ref count, orderby, "tbl_sms_log"); }
       
        // The file name's timestamp uses hh, a 12-hour clock, plus four fractional-second digits.
        CreateExcel(statusList, header, "status" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
     }

    #region Excel操作

    /// <summary>
    /// 生成Excel
    /// </summary>
    /// <param name="statusList">需要生成Excel的列表</param>
    /// <param name="FileName">Excel文件名</param>
    public void CreateExcel(List<Model._status> statusList, string titles, string FileName)
    {
        // The body is encoded as GB2312 and sent as an attachment, so the browser saves it under
        // FileName instead of displaying it.
        System.Web.HttpResponse rs = Page.Response;
        rs.ContentType = "text/csv";
        rs.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        rs.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        string l = "";
        string s = "";
        // The loop rejoins the split titles with commas and ends them with "\n", giving titles
        // plus a newline. Data rows end with "\r\n".
        string[] hs = titles.Split(",".ToCharArray());
        for (int i = 0; i < hs.Length; i++)
        {
            if (i == hs.Length - 1)
            { l += hs[i] + "\n"; }
            else
            { l += hs[i] + ","; }
        }
        rs.Write(l);
        // All users and interfaces are loaded once, and each row does a linear search through both
        // lists. A row with no match leaves name, account or interface empty.
        List<Model.user> userList = new BLL.UserBLL().GetModelList(" 1=1 ");
        List<Model.Interface> interfaceList = new BLL.InterfaceBLL().GetModelList("");

        if (u.isshowinterface == 1)
        {
            if (statusList != null && statusList.Count > 0)
            {
                foreach (Model._status t in statusList)
                {
                    string issucc = "";
                    // Only status 2 is labelled as failed; every other code, including 0, 1, 10
                    // and 20, is labelled as succeeded.
                    if (t.status == 2) { issucc = "发送失败"; } else { issucc = "发送成功"; }
                    string name = ""; string account = "";//客户名称，账号
                    foreach (Model.user uu in userList)
                    {
                        if (uu.userid == t.userid)
                        {
                            name = uu.realname;
                            account = uu.account;
                            break;
                        }
                    }
                    string interfacename = "";//接口
                    foreach (Model.Interface interf in interfaceList)
                    {
                        if (interf.interfaceID == t.interfaceid)
                        {
                            interfacename = interf.interfaceName;
                            break;
                        }
                    }
                    string st = t.receivetime.ToString();
                    // A receivetime whose text begins with "000" is written as an empty cell.
                    if (st.IndexOf("000") == 0) { st = ""; }
                    string mi = "";
                    // mid is cut at its first hyphen, so "123-45" gives "123". Without a hyphen,
                    // the cell is empty.
                    if (t.mid.IndexOf("-") != -1) { mi = t.mid.Substring(0, t.mid.IndexOf("-")); }
                    s += t.taskid;
                    if (u.isshouwaccount == 0)
                        s += "," + account;
                    if (u.SeeRealname == 1)
                        s += "," + name;
                    // Commas in the interface name become full-width commas so they do not split
                    // the cell. The value order mirrors the header built in getList.
                    s += "," + t.mobile + "," + mi + "," + interfacename.Replace(",", "，") + "," + issucc + "," + t.addtime;
                    if (u.SeeSubmitRe == 1)
                        s += "," + t.SubmitErrorCode;
                    if (!string.IsNullOrEmpty(u.showupTime) && u.showupTime.Equals("0"))
                        s += "," + st;
                    if (u.SeeSendRe == 1)
                        s += "," + t.ReportErrorCode;
                    // Commas in content become full-width commas and line breaks are removed, so
                    // each record stays on one CSV line.
                    s += "," + t.content.Replace(",", "，").Replace("\r\n", "").Replace("\n", "") + "\r\n";
                    // Each row is written immediately and s is cleared, so the text never
                    // accumulates across rows.
                    rs.Write(s);
                    s = "";
                }
            }
        }
        else
        {
            // Same row layout as above, but without the small-number and interface values,
            // matching the shorter header.
            if (statusList != null && statusList.Count > 0)
            {
                foreach (Model._status t in statusList)
                {
                    string issucc = "";
                    if (t.status == 2) { issucc = "发送失败"; } else { issucc = "发送成功"; }
                    string name = ""; string account = "";//客户名称，账号
                    foreach (Model.user uu in userList)
                    {
                        if (uu.userid == t.userid)
                        {
                            name = uu.realname;
                            account = uu.account;
                            break;
                        }
                    }
                    string interfacename = "";//接口
                    foreach (Model.Interface interf in interfaceList)
                    {
                        if (interf.interfaceID == t.interfaceid)
                        {
                            interfacename = interf.interfaceName;
                            break;
                        }
                    }
                    string st = t.receivetime.ToString();
                    if (st.IndexOf("000") == 0) { st = ""; }
                    string mi = "";
                    if (t.mid.IndexOf("-") != -1) { mi = t.mid.Substring(0, t.mid.IndexOf("-")); }
                    s += t.taskid;
                    if (u.isshouwaccount == 0)
                        s += "," + account;
                    if (u.SeeRealname == 1)
                        s += "," + name;
                    s += "," + t.mobile + "," + issucc + "," + t.addtime;
                    if (u.SeeSubmitRe == 1)
                        s += "," + t.SubmitErrorCode;
                    if (!string.IsNullOrEmpty(u.showupTime) && u.showupTime.Equals("0"))
                        s += "," + st;
                    if (u.SeeSendRe == 1)
                        s += "," + t.ReportErrorCode;
                    s += "," + t.content.Replace(",", "，").Replace("\r\n", "").Replace("\n", "") + "\r\n";
                    rs.Write(s);
                    s = "";
                }
            }
        }
        // Response.End stops page execution after the last row, so no page markup is appended to
        // the CSV.
        rs.End();
    }
    #endregion

    /// <summary>
    /// Four-digit year text that getList joins with month to form both the date strings and the
    /// yyyyMM number.
    /// </summary>
    public string year
    {
        get { return _year; }
        set { _year = value; }
    }

    public string status
    {
        get { return _status; }
        set { _status = value; }
    }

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
    public string content
    {
        get { return _content; }
        set { _content = value; }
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

    //客户
    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
    }

    /// <summary>
    /// Passed as the page number together with pageSize; it stays 1 in this page, so the single
    /// page holds all rows.
    /// </summary>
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
}
