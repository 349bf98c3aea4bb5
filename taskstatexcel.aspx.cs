/*
 * Serves CSV downloads of SMS and MMS sending statistics, as totals, per day or per month, chosen
 * by the action request value. Page_Load checks for a session user, stores it in u and calls one
 * exporter. Each exporter builds a SQL where-fragment from a role scope, a time range and optional
 * request filters. It then asks SmsTaskStatBLL for the matching rows and loads every user once to
 * map user ids to account and realname. The matching Create…Excel method writes a header line, one
 * line per row and a totals line straight to the response, then ends it. Request values are stored
 * in the page's properties on the way.
 */
using System;
using System.Text;
using BLL;
using System.Text;
using System.Collections.Generic;
using System.Web;
using Model;

public partial class excel_taskstatexcel : Common.Base
{
    /// <summary>
    /// Logged-in user, set in Page_Load from Session["userinfo"]. Every exporter reads its usertype
    /// and userid to scope the rows, so the exporters rely on Page_Load having set it first.
    /// </summary>
    public Model.user u;
    /// <summary>
    /// 当前页码
    /// </summary>
    private int pageIndex = 1;
    private int recordCount;

    /// <summary>
    /// Backing fields for the public properties at the end of the class. The exporters write the
    /// request filters into them, so they keep the last filter values for the rest of the request.
    /// Fields without an initializer start as null.
    /// </summary>
    private string _table = "";
    private string _month = "";
    private string _account;
    private string _company = "";
    private string _mobile = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _userid = "";
    private string _pageStr = "";
    private string _serviceaccount;
    private string _financialaccount;
    private string _businessaccount;
    private string _billingtype;
    private string _accountType;
    private string _statisshowType;

    /// <summary>
    /// Month-range bounds. Only downsmsmonth and downmmsmonth fill them, from the request or the
    /// current date, before building the where-fragment.
    /// </summary>
    private int _startyear;
    private int _startmonth;
    private int _endyear;
    private int _endmonth;

    private string _sendtype;
    private string _interfaceid = "";


    /// <summary>
    /// Entry point: it checks the session, reads the action and hands off to exactly one exporter,
    /// which writes the whole response.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Exports run only when the page is first requested; a postback skips all of it.
        if (!IsPostBack)
        {
            //验证登录
            object Obj_uid = Session["userinfo"];
            // Without a session user the request is transferred to the session page, so the cast
            // below runs only when a user object is stored.
            if (Obj_uid == null)                                                     //不存在Session值
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }

            // Runs before the session user is read and before any filter is taken from the
            // request.
            Common.DataSecurity.ProcessRequest();

            // Direct cast: an object of any other type in this session slot throws
            // InvalidCastException here.
            u = (Model.user)Session["userinfo"];

            string action = "";
            // A missing or empty action stays "" and falls through every check below.
            if (!string.IsNullOrEmpty(Request["action"]))
            {
                action = Request["action"];
            }
            //短信总数统计
            if (action == "downsmsall")
            {
                // Each branch calls one exporter and then returns. The exporter ends the response
                // itself.
                downsms();
                return;
            }

            //彩信总数统计
            if (action == "downmmsall")
            {
                downmms();
                return;
            }

            //短信按日统计
            if (action == "downsmsday")
            {
                downsmsday();
                return;
            }

            //彩信按日统计
            if (action == "downmmsday")
            {
                downmmsday();
                return;
            }

            //短信按月统计
            if (action == "downsmsmonth")
            {
                downsmsmonth();
                return;
            }

            //彩信按月统计
            if (action == "downmmsmonth")
            {
                downmmsmonth();
                return;
            }

            // Any action not matched above, including no action at all, produces the SMS totals
            // export.
            downsms();
        }
    }
    //客户下载提交统计报表
    public void downsms()
    {
        // Builds the where-fragment for the SMS totals export, fetches the aggregated rows and
        // streams them as CSV through CreateSmsExcel. The same filter steps recur in every
        // exporter below; they differ only in the time bounds, the BLL call and the writer.
        StringBuilder stringBuilder = new StringBuilder();
        // " 1=1 " is always true, so every later condition can start with " and " whatever subset
        // of filters is present. With no filters the fragment matches every row.
        stringBuilder.Append(" 1=1 ");

        // Role scope: a 商务 user sees only customers whose businessuserid is their own id, a 代理商
        // only those with that serviceuserid, and a 经理 only those with that manageruserid. Only
        // the first matching branch applies. Any other usertype adds no restriction and sees every
        // user's rows.
        if (u.usertype == (int)Common.usertypeStatus.商务)
        {
            // u.userid is an integer from the session user, not request text, so it is appended
            // without quotes.
            stringBuilder.Append(" and userid in (select userid from tbl_user where businessuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == (int)Common.usertypeStatus.代理商)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where serviceuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == (int)Common.usertypeStatus.经理)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where manageruserid=").Append(u.userid).Append(")");
        }

        // Stored through the properties, so the values the export used stay readable for the rest
        // of the request.
        starttime = Request["starttime"];
        endtime = Request["endtime"];

        // A missing start defaults to midnight today, so a request without dates covers today
        // only.
        if (string.IsNullOrEmpty(starttime))
        {
            starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
        }
        // Each single quote is doubled so the value stays inside the quoted SQL literal; a'b
        // becomes a''b. The bound is inclusive.
        stringBuilder.Append(" and (StatTime>='").Append(starttime.Replace("'", "''")).Append("') ");
        // A missing end defaults to the current moment, to the second, so the default range runs
        // from midnight today until now.
        if (string.IsNullOrEmpty(endtime))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
        stringBuilder.Append(" and (StatTime<='").Append(endtime.Replace("'", "''")).Append("') ");

        BLL.UserBLL bll = new BLL.UserBLL();

        // Company narrows the rows through the string UserBLL.GetUsers returns for users with that
        // company and isdelete = 0. That string is appended directly after the previous clause,
        // with no connective added here.
        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            stringBuilder.Append(bll.GetUsers(" company='" + company.Replace("'", "''") + "' and isdelete = 0 "));
        }

        // Account works like company, matching users by their exact account with isdelete = 0.
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            stringBuilder.Append(bll.GetUsers(" account='" + account.Replace("'", "''") + "' and isdelete = 0 "));
        }

        // Only a value that parses as an int is applied; anything else, including a missing
        // parameter, drops this filter silently. The parsed int is appended rather than the raw
        // text, so non-numeric input never reaches the SQL.
        accountType = Request["accountType"];
        int accountTypeValue;
        if (int.TryParse(accountType, out accountTypeValue))
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where usertype=").Append(accountTypeValue).Append(") ");
        }

        // Same parse-or-skip rule for the interface id. It filters the statistics rows' own
        // interfaceid column directly, without going through tbl_user.
        interfaceid = Request["interfaceid"];
        int interfaceidValue;
        if (int.TryParse(interfaceid, out interfaceidValue))
        {
            stringBuilder.Append(" and interfaceid=").Append(interfaceidValue);
        }

        BLL.SmsTaskStatBLL statusbll = new BLL.SmsTaskStatBLL();
        // Aggregated SMS rows for the finished fragment. The MMS, daily and monthly exporters pass
        // a fragment of the same shape to sibling methods.
        List<Model.SmsTaskStat> statusList = statusbll.GetSendStatisAllUserModelList(stringBuilder.ToString());
        // All users are loaded, not just those in the result, so any user id in statusList can be
        // looked up. The two maps differ only in the value stored.
        List<Model.user> ulist = new BLL.UserBLL().GetModelList(" 1=1 ");
        Dictionary<int, string> udic = getUserdic(ulist);
        Dictionary<int, string> unamedic = getUsernameDic(ulist);

        // Nine headers: two name columns, then seven counts, matching the nine cells each row in
        // CreateSmsExcel writes.
        string[] title = new string[] { "客户账号", "联系人", "提交数(条)", "计费数(条)", "未知数(条)", "成功数(条)", "提交失败(条)", "发送失败(条)", "其他数量(条)" };

        // The file name is a prefix plus a timestamp down to ten-thousandths of a second; hh is
        // the 12-hour hour.
        CreateSmsExcel(statusList, title, "voucher_sms_excel" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", udic, unamedic);
    }

    /// <summary>
    /// Writes the totals CSV straight to the page response: response headers, the header line, one
    /// line per statistics row, a totals line, then the end of the response. udic maps user id to
    /// account and unamedic maps it to realname. A null or empty list gives a file with the header
    /// line only and no totals line.
    /// </summary>
    public void CreateSmsExcel(List<Model.SmsTaskStat> statusList, string[] title, string FileName, Dictionary<int, string> udic, Dictionary<int, string> unamedic)
    {
        HttpResponse resp = this.Page.Response;

        resp.ContentType = "text/csv";
        // Text is encoded as GB2312, so characters outside that character set are replaced by the
        // encoder's fallback.
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        // The attachment disposition makes the browser save the body under FileName instead of
        // showing it.
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);


        string titlestr = "";
        string row = "";

        // Joins the headers with commas and ends the line with "\n" after the last one; a
        // three-item title gives "a,b,c\n". An empty title array writes an empty string.
        for (int i = 0; i < title.Length; i++)
        {
            if (i == title.Length - 1)
                titlestr = titlestr + title[i] + "\n";
            else
            {
                titlestr = titlestr + title[i] + ",";
            }

        }
        resp.Write(titlestr);

        // Totals are gathered only when there are rows, so an empty result has no 总计 line.
        if (statusList != null && statusList.Count > 0)
        {
            // Running sums for the totals line, one for each count a row writes. Under the default
            // unchecked context, int addition wraps silently on overflow.
            int totalsuccess = 0;
            int totalfail = 0;
            int totalsubmitfail = 0;
            int totalunknow = 0;
            int totalother = 0;
            int countTotal = 0;
            int deductnum = 0;
            int submittotal = 0;

            string useraccount = "";
            string username = "";


            // Rows are written in the order the BLL returned them; nothing here sorts or groups
            // them.
            foreach (Model.SmsTaskStat sts in statusList)
            {
                totalsuccess += sts.Count0;
                totalfail += sts.Count1;
                totalsubmitfail += sts.Count2;
                totalunknow += sts.Count10;
                totalother += sts.Count20;
                submittotal += sts.SubmitTotal;
                deductnum +=  sts.deductnum;
                countTotal += sts.CountTotal;

                // The names are reset for each row, so a user id missing from the maps gives empty
                // cells rather than the previous row's names.
                username = "";
                if (udic.ContainsKey(sts.UserID))
                {
                    username = udic[sts.UserID];
                }

                useraccount = "";
                if (unamedic.ContainsKey(sts.UserID))
                {
                    useraccount = unamedic[sts.UserID];
                }

                // Cells in order: account (held in username), realname (held in useraccount),
                // SubmitTotal, CountTotal, Count0+Count1, Count10, Count2, Count20 and deductnum,
                // one under each header. With Count0 5 and Count1 2, the fifth cell is 7. Values
                // are not quoted; each goes in as its plain text.
                row = row + username + "," + useraccount + "," + sts.SubmitTotal + "," + sts.CountTotal + "," + (sts.Count0 + sts.Count1) + "," + sts.Count10 + "," + sts.Count2 + "," + sts.Count20 + "," + sts.deductnum + "\n";
                resp.Write(row);

                // Clears the line so the next row does not repeat this one.
                row = "";
            }
            // Two empty cells after 总计 fill the account and realname columns so each total sits
            // under its header. The fifth cell adds totalsuccess and totalfail, just as each row
            // adds Count0 and Count1.
            row = row + "总计,," + submittotal + "," + countTotal + "," + (totalsuccess + totalfail) + "," + totalunknow + ","
               + totalsubmitfail + "," + totalother + "," + deductnum + "\n";
            resp.Write(row);
        }
        // Response.End stops the request here, so no page markup is added to the CSV and control
        // does not return normally to Page_Load.
        resp.End();
    }


    //客户下载提交统计报表
    public void downmms()
    {
        // Same filter steps as downsms, but the rows come from GetSendMmsStatisAllUserModelList
        // and CreateMmsExcel writes them under a taskstat_mms prefix. The header array is built
        // here before the filters.
        string[] title = new string[] { "客户账号", "联系人", "提交数(条)", "计费数(条)", "未知数(条)", "成功数(条)", "提交失败(条)", "发送失败(条)", "其他数量(条)" };


        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(" 1=1 ");

        // Same three-way role scope as downsms, keyed on the session user's id.
        if (u.usertype == (int)Common.usertypeStatus.商务)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where businessuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == (int)Common.usertypeStatus.代理商)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where serviceuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == (int)Common.usertypeStatus.经理)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where manageruserid=").Append(u.userid).Append(")");
        }

        starttime = Request["starttime"];
        endtime = Request["endtime"];

        // Same defaults as downsms: from midnight today until now when either bound is missing.
        if (string.IsNullOrEmpty(starttime))
        {
            starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
        }
        stringBuilder.Append(" and (StatTime>='").Append(starttime.Replace("'", "''")).Append("') ");
        if (string.IsNullOrEmpty(endtime))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
        stringBuilder.Append(" and (StatTime<='").Append(endtime.Replace("'", "''")).Append("') ");

        BLL.UserBLL bll = new BLL.UserBLL();

        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            // Company and account are escaped and passed to GetUsers exactly as in downsms.
            stringBuilder.Append(bll.GetUsers(" company='" + company.Replace("'", "''") + "' and isdelete = 0 "));
        }

        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            stringBuilder.Append(bll.GetUsers(" account='" + account.Replace("'", "''") + "' and isdelete = 0 "));
        }

        accountType = Request["accountType"];
        int accountTypeValue;
        // A non-numeric account type is ignored rather than rejected.
        if (int.TryParse(accountType, out accountTypeValue))
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where usertype=").Append(accountTypeValue).Append(") ");
        }

        interfaceid = Request["interfaceid"];
        int interfaceidValue;
        if (int.TryParse(interfaceid, out interfaceidValue))
        {
            stringBuilder.Append(" and interfaceid=").Append(interfaceidValue);
        }

        BLL.SmsTaskStatBLL statusbll = new BLL.SmsTaskStatBLL();
        // MMS counterpart of the SMS totals query, given the same fragment.
        List<Model.SmsTaskStat> statusList = statusbll.GetSendMmsStatisAllUserModelList(stringBuilder.ToString());
        List<Model.user> ulist = new BLL.UserBLL().GetModelList(" 1=1 ");
        Dictionary<int, string> udic = getUserdic(ulist);
        Dictionary<int, string> unamedic = getUsernameDic(ulist);

        // Argument order differs from CreateSmsExcel: here the two maps come before title and file
        // name.
        CreateMmsExcel(statusList, udic, unamedic, title, "taskstat_mms_excel" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
    }

    /// <summary>
    /// Writes the MMS totals CSV with the same layout, totals and empty-list behaviour as
    /// CreateSmsExcel; only the parameter order differs.
    /// </summary>
    public void CreateMmsExcel(List<Model.SmsTaskStat> statusList, Dictionary<int, string> udic, Dictionary<int, string> unamedic, string[] title, string FileName)
    {
        HttpResponse resp = this.Page.Response;

        resp.ContentType = "text/csv";
        // GB2312 again, so the MMS file is encoded the same way as the SMS one.
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);


        string titlestr = "";
        string row = "";

        for (int i = 0; i < title.Length; i++)
        {
            if (i == title.Length - 1)
                titlestr = titlestr + title[i] + "\n";
            else
            {
                titlestr = titlestr + title[i] + ",";
            }

        }
        resp.Write(titlestr);

        // No totals line when the list is null or empty; the file then holds only the header line.
        if (statusList != null && statusList.Count > 0)
        {
            int totalsuccess = 0;
            int totalfail = 0;
            int totalsubmitfail = 0;
            int totalunknow = 0;
            int totalother = 0;
            int countTotal = 0;
            int deductnum = 0;
            int submittotal = 0;

            string useraccount = "";
            string username = "";


            foreach (Model.SmsTaskStat sts in statusList)
            {
                totalsuccess += sts.Count0;
                totalfail += sts.Count1;
                totalsubmitfail += sts.Count2;
                totalunknow += sts.Count10;
                totalother += sts.Count20;
                submittotal += sts.SubmitTotal;
                deductnum += sts.deductnum;
                countTotal += sts.CountTotal;

                username = "";
                if (udic.ContainsKey(sts.UserID))
                {
                    username = udic[sts.UserID];
                }

                useraccount = "";
                if (unamedic.ContainsKey(sts.UserID))
                {
                    useraccount = unamedic[sts.UserID];
                }

                // Same nine cells as the SMS totals row: account, realname, then the seven counts
                // in header order.
                row = row + username + "," + useraccount + "," + sts.SubmitTotal + "," + sts.CountTotal + "," + (sts.Count0 + sts.Count1) + "," + sts.Count10 + "," + sts.Count2 + "," + sts.Count20 + "," + sts.deductnum + "\n";
                resp.Write(row);

                row = "";
            }
            // Totals line with two empty name cells, built from the same sums.
            row = row + "总计,," + submittotal + "," + countTotal + "," + (totalsuccess + totalfail) + "," + totalunknow + ","
               + totalsubmitfail + "," + totalother + "," + deductnum + "\n";
            resp.Write(row);
        }
        // Ends the request after the last line.
        resp.End();
    }

    //彩信按日统计
    public void downmmsday()
    {
        // Exports MMS statistics per day. The start and end are taken as dates and widened to
        // whole days, the rows come from GetSendMmsStatisDayUserModelList, and CreateMmsDayExcel
        // adds a leading date column.
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(" 1=1 ");

        if (u.usertype == (int)Common.usertypeStatus.商务)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where businessuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == (int)Common.usertypeStatus.代理商)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where serviceuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == (int)Common.usertypeStatus.经理)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where manageruserid=").Append(u.userid).Append(")");
        }

        starttime = Request["starttime"];
        endtime = Request["endtime"];

        if (string.IsNullOrEmpty(starttime))
        {
            // These defaults are dates without a time, because the time is appended below. Both
            // default to today, giving a one-day range.
            starttime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        // " 00:00:00" and " 23:59:59" make both given days count in full; a start and end on the
        // same day cover that whole day. A value that already carries a time gets a second time
        // appended after it.
        stringBuilder.Append(" and (StatTime>='").Append(starttime.Replace("'", "''") + " 00:00:00").Append("') ");
        if (string.IsNullOrEmpty(endtime))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        stringBuilder.Append(" and (StatTime<='").Append(endtime.Replace("'", "''") + " 23:59:59").Append("') ");

        BLL.UserBLL bll = new BLL.UserBLL();

        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            stringBuilder.Append(bll.GetUsers(" company='" + company.Replace("'", "''") + "' and isdelete = 0 "));
        }

        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            stringBuilder.Append(bll.GetUsers(" account='" + account.Replace("'", "''") + "' and isdelete = 0 "));
        }

        accountType = Request["accountType"];
        int accountTypeValue;
        if (int.TryParse(accountType, out accountTypeValue))
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where usertype=").Append(accountTypeValue).Append(") ");
        }

        interfaceid = Request["interfaceid"];
        int interfaceidValue;
        if (int.TryParse(interfaceid, out interfaceidValue))
        {
            stringBuilder.Append(" and interfaceid=").Append(interfaceidValue);
        }


        // Ten headers: the statistics date first, then the same nine columns as the totals
        // exports.
        string[] title = new string[] { "统计日期", "客户账号", "联系人", "提交数(条)", "计费数(条)", "未知数(条)", "成功数(条)", "提交失败(条)", "发送失败(条)", "其他数量(条)" };

        BLL.SmsTaskStatBLL statusbll = new BLL.SmsTaskStatBLL();

        // Daily MMS rows for the fragment; each row carries its own taststattime for the first
        // cell.
        List<Model.SmsTaskStat> statusList = statusbll.GetSendMmsStatisDayUserModelList(stringBuilder.ToString());
        List<Model.user> ulist = new BLL.UserBLL().GetModelList(" 1=1 ");
        Dictionary<int, string> udic = getUserdic(ulist);
        Dictionary<int, string> unamedic = getUsernameDic(ulist);

        // taskstat_mmsday prefix plus the same timestamp pattern as the other exports.
        CreateMmsDayExcel(statusList, title, "taskstat_mmsday_excel" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", udic, unamedic);
    }

    /// <summary>
    /// Writes the daily MMS CSV like the totals writers, but each row starts with taststattime, and
    /// the totals line has three empty cells instead of two. A null or empty list still gives only
    /// the header line.
    /// </summary>
    public void CreateMmsDayExcel(List<Model.SmsTaskStat> statusList, string[] title, string FileName, Dictionary<int, string> udic, Dictionary<int, string> unamedic)
    {
        HttpResponse resp = this.Page.Response;

        resp.ContentType = "text/csv";
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

        string titlestr = "";
        string row = "";

        for (int i = 0; i < title.Length; i++)
        {
            if (i == title.Length - 1)
                titlestr = titlestr + title[i] + "\n";
            else
            {
                titlestr = titlestr + title[i] + ",";
            }

        }
        resp.Write(titlestr);

        // Rows and totals are written only when there is at least one row.
        if (statusList != null && statusList.Count > 0)
        {
            int totalsuccess = 0;
            int totalfail = 0;
            int totalsubmitfail = 0;
            int totalunknow = 0;
            int totalother = 0;
            int countTotal = 0;
            int deductnum = 0;
            int submittotal = 0;

            string useraccount = "";
            string username = "";


            foreach (Model.SmsTaskStat sts in statusList)
            {
                totalsuccess += sts.Count0;
                totalfail += sts.Count1;
                totalsubmitfail += sts.Count2;
                totalunknow += sts.Count10;
                totalother += sts.Count20;
                submittotal += sts.SubmitTotal;
                deductnum += sts.deductnum;
                countTotal += sts.CountTotal;

                username = "";
                if (udic.ContainsKey(sts.UserID))
                {
                    username = udic[sts.UserID];
                }

                useraccount = "";
                if (unamedic.ContainsKey(sts.UserID))
                {
                    useraccount = unamedic[sts.UserID];
                }

                // The first cell is taststattime in its default string form, followed by the same
                // nine cells as the totals exports.
                row = row + sts.taststattime + "," + username + "," + useraccount + "," + sts.SubmitTotal + "," + sts.CountTotal + "," + (sts.Count0 + sts.Count1) + "," + sts.Count10 + "," + sts.Count2 + "," + sts.Count20 + "," + sts.deductnum + "\n";
                resp.Write(row);

                row = "";
            }
            // Three empty cells cover the date, account and realname columns so the totals line up
            // with the ten headers.
            row = row + "总计,,," + submittotal + "," + countTotal + "," + (totalsuccess + totalfail) + "," + totalunknow + ","
               + totalsubmitfail + "," + totalother + "," + deductnum + "\n";
            resp.Write(row);
        }
        // Ends the request so nothing follows the CSV.
        resp.End();
    }

    //彩信按月统计
    public void downmmsmonth()
    {
        // Exports MMS statistics per month. The year and month bounds come from the request or the
        // current date, and the range runs from the first day of the start month to the last
        // second of the end month. CreateMmsMonthExcel writes the result.
        DateTime t_now = DateTime.Now;
        // Each bound defaults to the current year or month, so an empty request covers the current
        // month only.
        this.startyear = int.Parse(t_now.ToString("yyyy"));
        if (!string.IsNullOrEmpty(Request["startyear"]))
        {
            // int.Parse throws FormatException on non-numeric text, unlike the TryParse filters
            // further down. A bad year or month fails the request instead of being dropped.
            this.startyear = int.Parse(Request["startyear"]);
        }

        this.startmonth = int.Parse(DateTime.Now.ToString("MM"));
        if (!string.IsNullOrEmpty(Request["startmonth"]))
        {
            this.startmonth = int.Parse(Request["startmonth"]);
        }

        this.endyear = int.Parse(DateTime.Now.ToString("yyyy"));
        if (!string.IsNullOrEmpty(Request["endyear"]))
        {
            this.endyear = int.Parse(Request["endyear"]);
        }

        this.endmonth = int.Parse(DateTime.Now.ToString("MM"));
        if (!string.IsNullOrEmpty(Request["endmonth"]))
        {
            this.endmonth = int.Parse(Request["endmonth"]);
        }


        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(" 1=1 ");

        if (u.usertype == (int)Common.usertypeStatus.商务)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where businessuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == (int)Common.usertypeStatus.代理商)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where serviceuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == (int)Common.usertypeStatus.经理)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where manageruserid=").Append(u.userid).Append(")");
        }

        // The month is appended without zero padding, so month 3 is written as "-3-01", not
        // "-03-01".
        stringBuilder.Append(" and (StatTime>='").Append(startyear).Append("-").Append(startmonth).Append("-01").Append(" 00:00:00') ");
        // DaysInMonth gives the last day of the end month, 28 to 31; month 2 of a leap year gives
        // 29. It throws ArgumentOutOfRangeException when endmonth is outside 1 to 12 or endyear
        // outside 1 to 9999. startmonth does not pass through DaysInMonth and is written as given.
        stringBuilder.Append(" and (StatTime<='").Append(endyear).Append("-").Append(endmonth).Append("-").Append(DateTime.DaysInMonth(endyear, endmonth)).Append(" 23:59:59') ");



        BLL.UserBLL bll = new BLL.UserBLL();

        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            // From here on the filters match the daily and totals exporters.
            stringBuilder.Append(bll.GetUsers(" company='" + company.Replace("'", "''") + "' and isdelete = 0 "));
        }

        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            stringBuilder.Append(bll.GetUsers(" account='" + account.Replace("'", "''") + "' and isdelete = 0 "));
        }

        accountType = Request["accountType"];
        int accountTypeValue;
        if (int.TryParse(accountType, out accountTypeValue))
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where usertype=").Append(accountTypeValue).Append(") ");
        }

        interfaceid = Request["interfaceid"];
        int interfaceidValue;
        if (int.TryParse(interfaceid, out interfaceidValue))
        {
            stringBuilder.Append(" and interfaceid=").Append(interfaceidValue);
        }

        BLL.SmsTaskStatBLL statusbll = new BLL.SmsTaskStatBLL();

        // Monthly MMS rows for the fragment.
        List<Model.SmsTaskStat> statusList = statusbll.GetSendMmsStatisMonthUserModelList(stringBuilder.ToString());
        List<Model.user> ulist = new BLL.UserBLL().GetModelList(" 1=1 ");
        Dictionary<int, string> udic = getUserdic(ulist);
        Dictionary<int, string> unamedic = getUsernameDic(ulist);


        string[] title = new string[] { "统计日期", "客户账号", "联系人", "提交数(条)", "计费数(条)", "未知数(条)", "成功数(条)", "提交失败(条)", "发送失败(条)", "其他数量(条)" };

        // taskstat_mmsmonth prefix; the writer gets the same ten headers as the daily export.
        CreateMmsMonthExcel(statusList, title, "taskstat_mmsmonth_excel" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", udic, unamedic);
    }

    /// <summary>
    /// Writes the monthly MMS CSV with the same ten-column layout, three-empty-cell totals line and
    /// empty-list behaviour as CreateMmsDayExcel.
    /// </summary>
    public void CreateMmsMonthExcel(List<Model.SmsTaskStat> statusList, string[] title, string FileName, Dictionary<int, string> udic, Dictionary<int, string> unamedic)
    {
        HttpResponse resp = this.Page.Response;

        resp.ContentType = "text/csv";
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);


        string titlestr = "";
        string row = "";

        for (int i = 0; i < title.Length; i++)
        {
            if (i == title.Length - 1)
                titlestr = titlestr + title[i] + "\n";
            else
            {
                titlestr = titlestr + title[i] + ",";
            }

        }
        resp.Write(titlestr);

        // Header only when the list is null or empty.
        if (statusList != null && statusList.Count > 0)
        {
            int totalsuccess = 0;
            int totalfail = 0;
            int totalsubmitfail = 0;
            int totalunknow = 0;
            int totalother = 0;
            int countTotal = 0;
            int deductnum = 0;
            int submittotal = 0;

            string useraccount = "";
            string username = "";


            foreach (Model.SmsTaskStat sts in statusList)
            {
                totalsuccess += sts.Count0;
                totalfail += sts.Count1;
                totalsubmitfail += sts.Count2;
                totalunknow += sts.Count10;
                totalother += sts.Count20;
                submittotal += sts.SubmitTotal;
                deductnum += sts.deductnum;
                countTotal += sts.CountTotal;

                username = "";
                if (udic.ContainsKey(sts.UserID))
                {
                    username = udic[sts.UserID];
                }

                useraccount = "";
                if (unamedic.ContainsKey(sts.UserID))
                {
                    useraccount = unamedic[sts.UserID];
                }

                // The date cell comes first again, then account, realname and the seven counts.
                row = row + sts.taststattime + "," + username + "," + useraccount + "," + sts.SubmitTotal + "," + sts.CountTotal + "," + (sts.Count0 + sts.Count1) + "," + sts.Count10 + "," + sts.Count2 + "," + sts.Count20 + "," + sts.deductnum + "\n";
                resp.Write(row);

                row = "";
            }
            // Three leading empty cells keep the totals under their headers.
            row = row + "总计,,," + submittotal + "," + countTotal + "," + (totalsuccess + totalfail) + "," + totalunknow + ","
               + totalsubmitfail + "," + totalother + "," + deductnum + "\n";
            resp.Write(row);
        }
        // Ends the request after the totals line.
        resp.End();
    }

    //短信按日结算
    public void downsmsday()
    {
        // SMS counterpart of downmmsday: the same whole-day range and filters, with rows from
        // GetSendStatisDayUserModelList and output through CreateSmsDayExcel.
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(" 1=1 ");

        if (u.usertype == (int)Common.usertypeStatus.商务)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where businessuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == (int)Common.usertypeStatus.代理商)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where serviceuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == (int)Common.usertypeStatus.经理)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where manageruserid=").Append(u.userid).Append(")");
        }

        starttime = Request["starttime"];
        endtime = Request["endtime"];

        if (string.IsNullOrEmpty(starttime))
        {
            // Date-only default, since the times are added when the bounds are appended.
            starttime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        // Here the time suffix is appended after the escaped value rather than inside it; the
        // resulting text is the same as in downmmsday.
        stringBuilder.Append(" and (StatTime>='").Append(starttime.Replace("'", "''")).Append(" 00:00:00").Append("') ");
        if (string.IsNullOrEmpty(endtime))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        // The end of the day is appended so the whole end date is included.
        stringBuilder.Append(" and (StatTime<='").Append(endtime.Replace("'", "''")).Append(" 23:59:59").Append("') ");

        BLL.UserBLL bll = new BLL.UserBLL();

        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            stringBuilder.Append(bll.GetUsers(" company='" + company.Replace("'", "''") + "' and isdelete = 0 "));
        }

        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            stringBuilder.Append(bll.GetUsers(" account='" + account.Replace("'", "''") + "' and isdelete = 0 "));
        }

        accountType = Request["accountType"];
        int accountTypeValue;
        if (int.TryParse(accountType, out accountTypeValue))
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where usertype=").Append(accountTypeValue).Append(") ");
        }

        interfaceid = Request["interfaceid"];
        int interfaceidValue;
        if (int.TryParse(interfaceid, out interfaceidValue))
        {
            stringBuilder.Append(" and interfaceid=").Append(interfaceidValue);
        }

        string[] title = new string[] { "统计日期", "客户账号", "联系人", "提交数(条)", "计费数(条)", "未知数(条)", "成功数(条)", "提交失败(条)", "发送失败(条)", "其他数量(条)" };

        BLL.SmsTaskStatBLL statusbll = new BLL.SmsTaskStatBLL();

        // Daily SMS rows for the fragment.
        List<Model.SmsTaskStat> statusList = statusbll.GetSendStatisDayUserModelList(stringBuilder.ToString());
        List<Model.user> ulist = new BLL.UserBLL().GetModelList(" 1=1 ");
        Dictionary<int, string> udic = getUserdic(ulist);
        Dictionary<int, string> unamedic = getUsernameDic(ulist);

        // taskstat_smsday prefix.
        CreateSmsDayExcel(statusList, title, "taskstat_smsday_excel" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", udic, unamedic);
    }

    /// <summary>
    /// Writes the daily SMS CSV: taststattime first, then the nine totals-export cells, then a
    /// totals line with three empty cells. A null or empty list gives only the header line.
    /// </summary>
    public void CreateSmsDayExcel(List<Model.SmsTaskStat> statusList, string[] title, string FileName, Dictionary<int, string> udic, Dictionary<int, string> unamedic)
    {
        HttpResponse resp = this.Page.Response;

        resp.ContentType = "text/csv";
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

        string titlestr = "";
        string row = "";

        for (int i = 0; i < title.Length; i++)
        {
            if (i == title.Length - 1)
                titlestr = titlestr + title[i] + "\n";
            else
            {
                titlestr = titlestr + title[i] + ",";
            }

        }
        resp.Write(titlestr);

        if (statusList != null && statusList.Count > 0)
        {
            int totalsuccess = 0;
            int totalfail = 0;
            int totalsubmitfail = 0;
            int totalunknow = 0;
            int totalother = 0;
            int countTotal = 0;
            int deductnum = 0;
            int submittotal = 0;

            string useraccount = "";
            string username = "";


            foreach (Model.SmsTaskStat sts in statusList)
            {
                totalsuccess += sts.Count0;
                totalfail += sts.Count1;
                totalsubmitfail += sts.Count2;
                totalunknow += sts.Count10;
                totalother += sts.Count20;
                submittotal += sts.SubmitTotal;
                deductnum += sts.deductnum;
                countTotal += sts.CountTotal;

                username = "";
                if (udic.ContainsKey(sts.UserID))
                {
                    username = udic[sts.UserID];
                }

                useraccount = "";
                if (unamedic.ContainsKey(sts.UserID))
                {
                    useraccount = unamedic[sts.UserID];
                }

                // Same cell order as the daily MMS rows.
                row = row + sts.taststattime + "," + username + "," + useraccount + "," + sts.SubmitTotal + "," + sts.CountTotal + "," + (sts.Count0 + sts.Count1) + "," + sts.Count10 + "," + sts.Count2 + "," + sts.Count20 + "," + sts.deductnum + "\n";
                resp.Write(row);

                row = "";
            }
            // The sums cover every row written above.
            row = row + "总计,,," + submittotal + "," + countTotal + "," + (totalsuccess + totalfail) + "," + totalunknow + ","
               + totalsubmitfail + "," + totalother + "," + deductnum + "\n";
            resp.Write(row);
        }
        // Ends the request here.
        resp.End();
    }

    //短信按月结算
    public void downsmsmonth()
    {
        // SMS counterpart of downmmsmonth: the same month range built from year and month
        // parameters, with rows from GetSendStatisMonthUserModelList.
        DateTime t_now = DateTime.Now;
        // The year and month defaults come from the current date. Values in the request override
        // them and must parse as integers.
        this.startyear = int.Parse(t_now.ToString("yyyy"));
        if (!string.IsNullOrEmpty(Request["startyear"]))
        {
            this.startyear = int.Parse(Request["startyear"]);
        }

        this.startmonth = int.Parse(DateTime.Now.ToString("MM"));
        if (!string.IsNullOrEmpty(Request["startmonth"]))
        {
            this.startmonth = int.Parse(Request["startmonth"]);
        }

        this.endyear = int.Parse(DateTime.Now.ToString("yyyy"));
        if (!string.IsNullOrEmpty(Request["endyear"]))
        {
            this.endyear = int.Parse(Request["endyear"]);
        }

        this.endmonth = int.Parse(DateTime.Now.ToString("MM"));
        if (!string.IsNullOrEmpty(Request["endmonth"]))
        {
            this.endmonth = int.Parse(Request["endmonth"]);
        }


        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(" 1=1 ");

        if (u.usertype == (int)Common.usertypeStatus.商务)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where businessuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == (int)Common.usertypeStatus.代理商)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where serviceuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == (int)Common.usertypeStatus.经理)
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where manageruserid=").Append(u.userid).Append(")");
        }

        // Starts on the first day of startmonth at midnight, with no zero padding on the month.
        stringBuilder.Append(" and (StatTime>='").Append(startyear).Append("-").Append(startmonth).Append("-01").Append(" 00:00:00') ");
        // Ends at the last second of the end month's last day, as DaysInMonth reports it.
        stringBuilder.Append(" and (StatTime<='").Append(endyear).Append("-").Append(endmonth).Append("-").Append(DateTime.DaysInMonth(endyear, endmonth)).Append(" 23:59:59') ");



        BLL.UserBLL bll = new BLL.UserBLL();

        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            stringBuilder.Append(bll.GetUsers(" company='" + company.Replace("'", "''") + "' and isdelete = 0 "));
        }

        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            stringBuilder.Append(bll.GetUsers(" account='" + account.Replace("'", "''") + "' and isdelete = 0 "));
        }

        accountType = Request["accountType"];
        int accountTypeValue;
        if (int.TryParse(accountType, out accountTypeValue))
        {
            stringBuilder.Append(" and userid in (select userid from tbl_user where usertype=").Append(accountTypeValue).Append(") ");
        }

        interfaceid = Request["interfaceid"];
        int interfaceidValue;
        if (int.TryParse(interfaceid, out interfaceidValue))
        {
            stringBuilder.Append(" and interfaceid=").Append(interfaceidValue);
        }

        BLL.SmsTaskStatBLL statusbll = new BLL.SmsTaskStatBLL();

        // Monthly SMS rows for the fragment.
        List<Model.SmsTaskStat> statusList = statusbll.GetSendStatisMonthUserModelList(stringBuilder.ToString());
        List<Model.user> ulist = new BLL.UserBLL().GetModelList(" 1=1 ");
        Dictionary<int, string> udic = getUserdic(ulist);
        Dictionary<int, string> unamedic = getUsernameDic(ulist);


        string[] title = new string[] { "统计日期", "客户账号", "联系人", "提交数(条)", "计费数(条)", "未知数(条)", "成功数(条)", "提交失败(条)", "发送失败(条)", "其他数量(条)" };

        // voucher_smsmonth prefix, unlike the taskstat prefixes of the MMS and daily exports.
        CreateSmsMonthExcel(statusList, title, "voucher_smsmonth_excel" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv",udic,unamedic);
    }

    /// <summary>
    /// Writes the monthly SMS CSV with the same ten-column layout, three-empty-cell totals line and
    /// empty-list behaviour as the other dated writers.
    /// </summary>
    public void CreateSmsMonthExcel(List<Model.SmsTaskStat> statusList, string[] title, string FileName, Dictionary<int, string> udic, Dictionary<int, string> unamedic)
    {
        HttpResponse resp = this.Page.Response;

        resp.ContentType = "text/csv";
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);


        string titlestr = "";
        string row = "";

        for (int i = 0; i < title.Length; i++)
        {
            if (i == title.Length - 1)
                titlestr = titlestr + title[i] + "\n";
            else
            {
                titlestr = titlestr + title[i] + ",";
            }

        }
        resp.Write(titlestr);

        if (statusList != null && statusList.Count > 0)
        {
            int totalsuccess = 0;
            int totalfail = 0;
            int totalsubmitfail = 0;
            int totalunknow = 0;
            int totalother = 0;
            int countTotal = 0;
            int deductnum = 0;
            int submittotal = 0;

            string useraccount = "";
            string username = "";


            foreach (Model.SmsTaskStat sts in statusList)
            {
                totalsuccess += sts.Count0;
                totalfail += sts.Count1;
                totalsubmitfail += sts.Count2;
                totalunknow += sts.Count10;
                totalother += sts.Count20;
                submittotal += sts.SubmitTotal;
                deductnum += sts.deductnum;
                countTotal += sts.CountTotal;

                username = "";
                if (udic.ContainsKey(sts.UserID))
                {
                    username = udic[sts.UserID];
                }

                useraccount = "";
                if (unamedic.ContainsKey(sts.UserID))
                {
                    useraccount = unamedic[sts.UserID];
                }

                // Date cell, account, realname and then the seven counts in header order.
                row = row + sts.taststattime + "," + username + "," + useraccount + "," + sts.SubmitTotal + "," + sts.CountTotal + "," + (sts.Count0 + sts.Count1) + "," + sts.Count10 + "," + sts.Count2 + "," + sts.Count20 + "," + sts.deductnum + "\n";
                resp.Write(row);

                row = "";
            }
            // Totals line for the monthly SMS file.
            row = row + "总计,,," + submittotal + "," + countTotal + "," + (totalsuccess + totalfail) + "," + totalunknow + ","
               + totalsubmitfail + "," + totalother + "," + deductnum + "\n";
            resp.Write(row);
        }
        // Ends the request so the page adds nothing after the CSV.
        resp.End();
    }


    /// <summary>
    /// Maps each user id to its account, which fills the first name cell of every row. The indexer
    /// overwrites rather than throws, so a repeated id keeps the last user's account. A null or
    /// empty list gives an empty map, so every lookup misses and the name cells stay empty.
    /// </summary>
    public Dictionary<int, string> getUserdic(List<Model.user> ulist)
    {
        Dictionary<int, string> udic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            // This loop variable u hides the page's field u only inside the loop; the logged-in
            // user is not changed.
            foreach (Model.user u in ulist)
            {
                udic[u.userid] = u.account;
            }
        }
        return udic;
    }

    /// <summary>
    /// Same as getUserdic, but stores realname, which fills the second name cell.
    /// </summary>
    private Dictionary<int, string> getUsernameDic(List<Model.user> ulist)
    {
        Dictionary<int, string> udic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user u in ulist)
            {
                // A repeated user id keeps the last realname seen.
                udic[u.userid] = u.realname;
            }
        }
        return udic;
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

    /// <summary>
    /// Every exporter sets this from Request["account"] before filtering on it.
    /// </summary>
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }

    /// <summary>
    /// Every exporter sets this from Request["company"] before filtering on it.
    /// </summary>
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

    /// <summary>
    /// Holds either the raw request value or the default the exporter chose, in that exporter's
    /// format: date and time for totals, date only for daily exports.
    /// </summary>
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }

    /// <summary>
    /// Same as endtime, for the lower bound.
    /// </summary>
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

    /// <summary>
    /// 当前页码
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }

    /// <summary>
    /// 页面下部分页部分显示。
    /// 
    /// </summary>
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

    public string serviceaccount
    {
        get { return _serviceaccount; }
        set { _serviceaccount = value; }
    }

    public string financialaccount
    {
        get { return _financialaccount; }
        set { _financialaccount = value; }
    }

    public string businessaccount
    {
        get { return _businessaccount; }
        set { _businessaccount = value; }
    }

    public string billingtype
    {
        get { return _billingtype; }
        set { _billingtype = value; }
    }

    /// <summary>
    /// Holds the raw request text; only the exporters' int.TryParse decides whether it filters
    /// anything.
    /// </summary>
    public string accountType
    {
        get { return _accountType; }
        set { _accountType = value; }
    }

    public string statisshowType
    {
        get { return _statisshowType; }
        set { _statisshowType = value; }
    }

    /// <summary>
    /// Set by the month exporters and read back when they build the range.
    /// </summary>
    public int startyear
    {
        get { return _startyear; }
        set { _startyear = value; }
    }
    public int startmonth
    {
        get { return _startmonth; }
        set { _startmonth = value; }
    }
    public int endyear
    {
        get { return _endyear; }
        set { _endyear = value; }
    }
    /// <summary>
    /// End month for the range; DaysInMonth requires 1 to 12.
    /// </summary>
    public int endmonth
    {
        get { return _endmonth; }
        set { _endmonth = value; }
    }

    /// <summary>
    /// 发送类型
    /// </summary>
    public string sendtype
    {
        get { return _sendtype; }
        set { _sendtype = value; }
    }

    /// <summary>
    /// Raw text of the interface filter, parsed the same way as accountType.
    /// </summary>
    public string interfaceid
    {
        get { return _interfaceid; }
        set { _interfaceid = value; }
    }


}
