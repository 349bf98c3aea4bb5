/*
 * Exports the send-log records of the logged-in user's child users as a GB2312-encoded CSV
 * download. On the first request Page_Load checks the session user and two permission flags, then
 * calls getList. getList copies query-string filters into the page's string properties, builds a
 * SQL WHERE clause, and builds a title row whose columns depend on the user's visibility flags. It
 * fetches one large page from StatusBLL and passes the rows to CreateExcel, which writes the
 * header and one line per record to the response and then ends it. The title and row columns
 * follow the same flags, so they must change together.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using Model;
using BLL;
using Common;

public partial class excel_substatusexcel : Base
{
    /// <summary>
    /// Set from the session in Page_Load before getList runs; getList and CreateExcel read its
    /// flags without a null check, so they depend on that order.
    /// </summary>
    public user u;
    /// <summary>
    /// Backing field for RecordCount; getList passes its own local count to GetPageList instead.
    /// </summary>
    private int recordCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The export runs only on the first request; a postback does nothing.
        if (!IsPostBack)
        {
            // With no session user the request is transferred to the session page, and
            // Response.End keeps the cast below from ever running on null.
            if (Session["userinfo"] == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            // Only users with isstatus 2 and issub 1 may export; anyone else gets a script alert
            // and a redirect to Default.aspx, and Response.End stops the page before getList.
            if (u.isstatus != 2 || u.issub != 1)
            {
                System.Text.StringBuilder jsStr = new System.Text.StringBuilder();
                jsStr.Append("<script language='javascript' defer>");
                jsStr.AppendFormat("alert('{0}');", "无访问权限");
                jsStr.AppendFormat("location.href='{0}'", "../Default.aspx");
                jsStr.Append("</script>");
                Response.Write(jsStr.ToString());
                Response.End();
            }
            string action = Request["action"];
            getList();
        }
    }

    ///<summary>
    ///获取列表
    ///</summary>
    public void getList()
    {
        // Collects the optional columns that follow the send time, each with a leading comma, in
        // this order: submit return value, receipt time, send return value. CreateExcel appends
        // the matching row fields in the same order under the same conditions.
        string ullist = "";
        if (u.SeeSubmitRe == 1)
        {
            ullist += ",提交返回值";
        }
        if (u.showupTime != null && u.showupTime.Equals("0"))
        {
            ullist += ",回执时间";
        }
        if (u.SeeSendRe == 1)
        {
            ullist += ",发送返回值";
        }

        // Account columns go between the batch and the mobile number: the account when
        // isshouwaccount is 0, and the contact name when SeeRealname is 1.
        string str = "";
        if (u.isshouwaccount == 0)
        {
            str = ",客户账号";
        }
        if (u.SeeRealname == 1)
        {
            str += ",联系人";
        }

        // Example: isshowinterface 1 with no optional flags set gives seven columns,
        // "批次,手机号码,小号,接口,是否成功,发送时间,内容". The 0 case drops the 小号 and 接口 columns.
        string title = "批次" + str + ",手机号码,小号,接口,是否成功,发送时间" + ullist + ",内容";
        if (u.isshowinterface == 0)
        {
            title = "批次" + str + ",手机号码,是否成功,发送时间" + ullist + ",内容";
        }

        // The "1=1" seed lets every filter below be appended as " and ...".
        string strWhere = " 1=1 ";

        UserBLL ub = new UserBLL();
        // Limits rows to users whose parentuserid equals the current user's id.
        strWhere += " and userid in (select userid from tbl_user where parentuserid=" + u.userid + ")";

        // Each text filter is skipped when it is missing or empty. Otherwise its single quotes are
        // doubled by SqlEscape before it is embedded in a SQL literal. charindex greater than 0
        // means the company contains the text.
        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            strWhere += " and userid in (select userid from tbl_user where charindex('" + SqlEscape(company) + "',company)>0)";
        }


        mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            strWhere += " and mobile like '%" + SqlEscape(mobile) + "%'";
        }

        content = Request["content"];
        if (!string.IsNullOrEmpty(content))
        {
            strWhere += " and content like '%" + SqlEscape(content) + "%'";
        }

        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            strWhere += " and userid in (select userid from tbl_user where account='" + SqlEscape(account) + "')";
        }

        // "2" matches statuses 2 and 20, "10" matches 10, and "0" matches 0 and 1, which line up
        // with the failed, sent and submitted texts in CreateExcel. Any other value adds no status
        // filter.
        status = Request["status"];
        if (!string.IsNullOrEmpty(status) && status == "2")
        {
            strWhere += " and status in(2,20)";
        }
        else if (!string.IsNullOrEmpty(status) && status == "10")
        {
            strWhere += " and status=10";
        }
        else if (!string.IsNullOrEmpty(status) && status == "0")
        {
            strWhere += " and status in(0,1)";
        }

        string strField = " * ";
        string strOrder = "order by id desc";

        StatusBLL bll = new StatusBLL();

        string taskid = Request["taskid"];
        if (!string.IsNullOrEmpty(taskid))
        {
            strWhere += " and taskid='" + SqlEscape(taskid) + "'";
        }

        // Year defaults to the current year and month to the two-digit current month, so a month
        // such as March becomes "03" and the date strings below keep a fixed format.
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

        string queryStartTime = "";
        string queryEndTime = "";
        starttime = Request["starttime"];
        if (string.IsNullOrEmpty(starttime))
        {
            // starttime is expected as "dd HH:mm:ss". The default uses today's day, clamped to the
            // month's length, at midnight. For example, on day 31 with month "02" of a non-leap
            // year, Min(31, 28) gives "28 00:00:00". A non-numeric year or month makes int.Parse
            // throw.
            starttime = Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(int.Parse(year), int.Parse(month))).ToString("00") + " 00:00:00";
        }
        queryStartTime = year + "-" + month + "-" + starttime;
        endtime = Request["endtime"];
        if (string.IsNullOrEmpty(endtime))
        {
            // The default end uses the same clamped day with the current time of day, so the
            // default range runs from midnight to now.
            endtime = Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(int.Parse(year), int.Parse(month))).ToString("00") + DateTime.Now.ToString(" HH:mm:ss");
        }
        queryEndTime = year + "-" + month + "-" + endtime;
        strWhere += " and addtime>='" + SqlEscape(queryStartTime) + "'";
        // The week index is the day of the year divided by 7 with integer division; for example,
        // day 45 gives 6. Both indexes go to MyPage.weekIndexStr, which appends its result to the
        // WHERE clause.
        int weekof = DateTime.Parse(queryStartTime).DayOfYear / 7;
        strWhere += " and addtime<='" + SqlEscape(queryEndTime) + "'";
        int weekof2 = DateTime.Parse(queryEndTime).DayOfYear / 7;
        strWhere += MyPage.weekIndexStr(weekof, weekof2);

        table = year + month;

        int count = 0;
        // pageSize is 1,000,000 and PageIndex is 1, so the export reads one page from tbl_sms_log
        // ordered by id descending.
        List<_status> statusList = bll.GetPageList(pageSize, PageIndex, strWhere, strField, ref count, strOrder, "tbl_sms_log");

        // The file name is "status" followed by the current time down to ten-thousandths of a
        // second, with a .csv extension.
        CreateExcel(statusList, title, "status" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
    }

    /// <summary>
    /// Doubles single quotes so a value stays inside a quoted SQL literal; for example, O'Neil
    /// becomes O''Neil. Null is returned unchanged.
    /// </summary>
    private static string SqlEscape(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    ///<summary>
    ///创建excel文件
    ///</summary>
    ///<param name="statusList">记录列表</param>
    ///<param titles="string">,分割的字符串,第一行的列标题</param>
    ///<param FileName="string">生成的文件名</param>
    public void CreateExcel(List<_status> statusList, string titles, string FileName)
    {
        System.Web.HttpResponse resp = Page.Response;
        resp.ContentType = "text/csv";
        // GB2312 is used to encode the Chinese headers and content. Together with the attachment
        // header, this makes the browser download the output as a file.
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

        string tstr = "";
        string rstr = "";


        // Splits the title on commas and joins it again with commas. The header line ends with
        // "\n", while each data row ends with "\r\n".
        string[] tArray = titles.Split(",".ToCharArray());
        for (int i = 0; i < tArray.Length; i++)
        {
            if (i == tArray.Length - 1)
            {
                tstr = tstr + tArray[i] + "\n";
            }
            else
            {
                tstr = tstr + tArray[i] + ",";
            }

        }
        resp.Write(tstr);


        // All users and all interfaces are loaded once per export and then scanned linearly for
        // every record, so the cost grows with records times list size.
        List<Model.user> userList = new UserBLL().GetModelList(" 1=1 ");
        List<Model.Interface> interfaceList = new InterfaceBLL().GetModelList("");
        // Only isshowinterface 1 writes the number and interface columns; any other value uses the
        // shorter row in the else branch.
        if (u.isshowinterface == 1)
        {
            if (statusList != null && statusList.Count > 0)
            {
                foreach (_status b in statusList)
                {
                    string statuss = "";
                    // Statuses 0, 1 and any unlisted value become "提交成功", 2 and 20 become "发送失败",
                    // and 10 becomes "发送成功".
                    if (b.status == 0)
                    {
                        statuss = "提交成功";
                    }
                    else if (b.status == 1)
                    {
                        statuss = "提交成功";
                    }
                    else if (b.status == 2)
                    {
                        statuss = "发送失败";
                    }
                    else if (b.status == 10)
                    {
                        statuss = "发送成功";
                    }
                    else if (b.status == 20)
                    {
                        statuss = "发送失败";
                    }
                    else
                    {
                        statuss = "提交成功";
                    }

                    string realname = "";
                    string account = "";
                    // Takes the first user with a matching userid; when none matches, account and
                    // realname stay empty.
                    for (int uindex = 0; uindex < userList.Count; uindex++)
                    {
                        if (userList[uindex].userid == b.userid)
                        {
                            realname = userList[uindex].realname;
                            account = userList[uindex].account;
                            break;
                        }
                    }

                    string pIDName = "";
                    for (int pindex = 0; pindex < interfaceList.Count; pindex++)
                    {
                        if (interfaceList[pindex].interfaceID == b.interfaceid)
                        {
                            pIDName = interfaceList[pindex].interfaceName;
                            break;
                        }
                    }


                    // A receive-time string that starts with "000" is written as an empty cell.
                    string date = b.receivetime.ToString();
                    if (date.IndexOf("000") == 0)
                    {
                        date = "";
                    }

                    string number = "";
                    // The number is the part of mid before its first dash; for example, "123-456"
                    // gives "123". Without a dash it is empty, and a null mid throws.
                    if (b.mid.IndexOf("-") != -1)
                    {
                        number = b.mid.Substring(0, b.mid.IndexOf("-"));
                    }

                    rstr += b.taskid;
                    if (u.isshouwaccount == 0)
                    {
                        rstr += "," + account;
                    }
                    if (u.SeeRealname == 1)
                    {
                        rstr += "," + realname;
                    }
                    // ASCII commas in the interface name are replaced with full-width commas so
                    // they cannot split the column. The mobile, addtime, account and realname are
                    // written unchanged.
                    rstr += "," + b.mobile + "," + number + "," + pIDName.Replace(",", "，") + "," + statuss + "," + b.addtime;

                    if (u.SeeSubmitRe == 1)
                    {
                        rstr += "," + b.SubmitErrorCode;
                    }
                    if (u.showupTime != null && u.showupTime.Equals("0"))
                    {
                        rstr += "," + date;
                    }
                    if (u.SeeSendRe == 1)
                    {
                        rstr += "," + b.ReportErrorCode;
                    }

                    // The content's commas become full-width and its line breaks are removed, so
                    // each record stays on one CSV line. A null content throws.
                    rstr += "," + b.content.Replace(",", "，").Replace("\r\n", "").Replace("\n", "") + "\r\n";
                    // Each row is written as soon as it is built and the buffer is reset, so the
                    // output streams record by record.
                    resp.Write(rstr);
                    rstr = "";

                }
            }
        }
        else
        {
            if (statusList != null && statusList.Count > 0)
            {
                foreach (_status b in statusList)
                {
                    string statuss = "";
                    if (b.status == 0)
                    {
                        statuss = "提交成功";
                    }
                    else if (b.status == 1)
                    {
                        statuss = "提交成功";
                    }
                    else if (b.status == 2)
                    {
                        statuss = "发送失败";
                    }
                    else if (b.status == 10)
                    {
                        statuss = "发送成功";
                    }
                    else if (b.status == 20)
                    {
                        statuss = "发送失败";
                    }
                    else
                    {
                        statuss = "提交成功";
                    }

                    string realname = "";
                    string account = "";

                    for (int uindex = 0; uindex < userList.Count; uindex++)
                    {
                        if (userList[uindex].userid == b.userid)
                        {
                            realname = userList[uindex].realname;
                            account = userList[uindex].account;
                            break;
                        }
                    }



                    for (int pindex = 0; pindex < interfaceList.Count; pindex++)
                    {
                        if (interfaceList[pindex].interfaceID == b.interfaceid)
                        {
                            string pIDName = interfaceList[pindex].interfaceName;
                            break;
                        }
                    }



                    string date = b.receivetime.ToString();
                    if (date.IndexOf("000") == 0)
                    {
                        date = "";
                    }

                    string number = "";
                    if (b.mid.IndexOf("-") != -1)
                    {
                        number = b.mid.Substring(0, b.mid.IndexOf("-"));
                    }

                    rstr += b.taskid;
                    if (u.isshouwaccount == 0)
                    {
                        rstr += "," + account;
                    }
                    if (u.SeeRealname == 1)
                    {
                        rstr += "," + realname;
                    }
                    // Same row as the branch above but without the number and interface columns,
                    // matching the shorter title.
                    rstr += "," + b.mobile + "," + statuss + "," + b.addtime;
                    if (u.SeeSubmitRe == 1)
                    {
                        rstr += "," + b.SubmitErrorCode;
                    }

                    if (u.showupTime != null && u.showupTime.Equals("0"))
                    {
                        rstr += "," + date;
                    }
                    if (u.SeeSendRe == 1)
                    {
                        rstr += "," + b.ReportErrorCode;
                    }

                    rstr += "," + b.content.Replace(",", "，").Replace("\r\n", "").Replace("\n", "") + "\r\n";

                    resp.Write(rstr);
                    rstr = "";

                }
            }
        }
        // Ends the response after the CSV so no page markup follows the data.
        resp.End();
    }

    public string status
    {
        get { return _status; }
        set { _status = value; }
    }
    private string _status = "";

    /// <summary>
    /// Fixed at 1,000,000 so a single page holds the whole export.
    /// </summary>
    private int pageSize = 1000000;
    private int pageIndex = 1;
    /// <summary>
    /// Set by getList to the year followed by the two-digit month.
    /// </summary>
    public string table
    {
        get { return _table; }
        set { _table = value; }
    }
    private string _table = "";
    public string year
    {
        get { return _year; }
        set { _year = value; }
    }
    private string _year = "";
    public string month
    {
        get { return _month; }
        set { _month = value; }
    }
    private string _month = "";
    public string company
    {
        get { return _company; }
        set { _company = value; }
    }
    private string _company = "";
    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }
    private string _mobile = "";
    public string content
    {
        get { return _content; }
        set { _content = value; }
    }
    private string _content = "";
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    private string _endtime = "";
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    private string _starttime = "";
    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
    }
    private string _userid = "";
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    private string _account = "";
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
    private string _pageStr = "";
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
}
