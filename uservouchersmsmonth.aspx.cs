/*
 * Builds a monthly SMS recharge statistics page. On first load it checks the session and the
 * permission, then reads the year and month range from the request and renders HTML fragments into
 * ViewState. The four option-list builders mark the entry that matches the range Page_Load has
 * just set. getList builds a SQL WHERE fragment from the logged-in user in u, the date range and
 * the text filters. It passes that fragment to a BLL.TaskBLL statistics method and turns the
 * returned countvoucher rows into table rows with a grand total. getTitle and getList both branch
 * on statisshowType, so the header and body columns stay in step: empty gives the per-period
 * summary, anything else the per-account breakdown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using Model;
using System.Text;
using System.Collections.Generic;

public partial class _uservouchersmsmonth : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Logged-in user read from the session in Page_Load; getList reads its usertype and userid, so
    /// it must be set before getList runs.
    /// </summary>
    public Model.user u = null;

    
    private string _starttime = "";
    private string _endtime = "";
    private string _account = "";
    private string _company = "";
    private string _serviceaccount = "";
    private string _financialaccount = "";
    private string _businessaccount = "";
    private string _billingtype = "";
    private string _accountType = "";
    private string _statisshowType = "";

    /// <summary>
    /// Year and month bounds of the report; zero until Page_Load fills them from the request or the
    /// current date.
    /// </summary>
    private int _startyear = 0;
    private int _startmonth = 0;
    private int _endyear = 0;
    private int _endmonth = 0;

    protected void Page_Load(object sender, EventArgs e)
	{
       
        // All work happens only on the first request; postbacks rebuild nothing and keep whatever
        // ViewState already holds.
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                // Without a session user the request is handed to session.aspx before anything
                // reads u.
                Server.Transfer("session.aspx");
                Response.End();
            }

            // checkright comes from Base; if it fails, a script that shows the no-access alert and
            // redirects to Default.aspx is written, and the response ends.
            if (!checkright(311))
            {
                
                StringBuilder sb1 = new StringBuilder();
                sb1.Append("<script language='javascript' defer>");
                sb1.AppendFormat("alert('{0}');", "无访问权限");
                sb1.AppendFormat("location.href='{0}'", "Default.aspx");
                sb1.Append("</script>");
                Response.Write(sb1.ToString());
                Response.End();
            }

            Common.DataSecurity.ProcessRequest();

            u = (Model.user)Session["userinfo"];


            //查询条件
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }

            // Empty statisshowType selects the summary view; any non-empty value, whatever its
            // content, selects the per-account view in getTitle and getList.
            statisshowType = "";
            if (!string.IsNullOrEmpty(Request["statisshowType"]))
            {
                statisshowType = Request["statisshowType"];
            }


            // Each bound defaults to the current year or month and is replaced by the request
            // value when present; int.Parse throws on non-numeric input.
            startyear =  int.Parse(DateTime.Now.ToString("yyyy"));
            if (!string.IsNullOrEmpty(Request["startyear"]))
            {
                startyear = int.Parse(Request["startyear"]);
            }

            startmonth = int.Parse(DateTime.Now.ToString("MM"));
            if (!string.IsNullOrEmpty(Request["startmonth"]))
            {
                startmonth = int.Parse(Request["startmonth"]);
            }

            endyear = int.Parse(DateTime.Now.ToString("yyyy"));
            if (!string.IsNullOrEmpty(Request["endyear"]))
            {
                endyear = int.Parse(Request["endyear"]);
            }

            endmonth = int.Parse(DateTime.Now.ToString("MM")) ;
            if (!string.IsNullOrEmpty(Request["endmonth"]))
            {
                endmonth = int.Parse(Request["endmonth"]);
            }

            // The option lists must be built after the four range values are set, since each marks
            // the matching entry as selected.
            this.ViewState["getstartYear"] = getstartYear();

            this.ViewState["getstartMonth"] = getstartMonth();

            this.ViewState["getendYear"] = getendYear();

            this.ViewState["getendMonth"] = getendMonth();

            this.ViewState["getTitle"] = getTitle();

            // getList also reads further filters straight from Request, so its output depends on
            // the same query string.
            this.ViewState["countList"] = getList();

        }


    }


    /// <summary>
    /// Returns the header cells: five in the summary view, and nine in the per-account view, which
    /// adds the account column and three owner columns so they line up with the cells getList
    /// writes in that mode.
    /// </summary>
    public string getTitle()
    {
        if (string.IsNullOrEmpty(statisshowType) )
        {
            return "<th style='padding-left:5px;border-left:1px solid #C1DAD7'>统计日期</th>"
                    + "<th>充值数量(条)</th><th>单价(元)</th><th>金额(元)</th>"
                    + "<th>发送失败返还数量(条)</th>";
        }else
        {
            return "<th style='padding-left:5px;border-left:1px solid #C1DAD7'>客户账号</th>"
                    + "<th>统计日期</th>"
                    + "<th>归属客服</th><th>归属财务</th><th>归属业务</th>"
                    + "<th>充值数量(条)</th><th>单价(元)</th><th>金额(元)</th>"
                    + "<th>发送失败返还数量(条)</th>";
        }
    }

    /// <summary>
    /// Doubles each single quote so the value stays inside a SQL string literal, e.g. ab'c becomes
    /// ab''c; null is returned unchanged.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// Returns an HTML string of table rows that is never empty: at worst it holds the single
    /// no-data row.
    /// </summary>
    public string getList()
    {
        string countList = "";

        StringBuilder sblist = new StringBuilder();
        // 1=1 lets every later condition start with and.
        sblist.Append(" 1=1 ");

        // Business, service and manager users see their own records plus those of users linked to
        // them through the matching column of tbl_user; other user types get no scoping here.
        if (u.usertype == UserType.business)
        {
            sblist.Append(" and userid in (select userid from tbl_user where userid=" + u.userid + " or  businessuserid=" + u.userid + ")");
        }
        else if (u.usertype == UserType.service)
        {
            //客服
            sblist.Append(" and userid in (select userid from tbl_user where userid=" + u.userid + " or  serviceuserid=" + u.userid + ")");
        }
        else if (u.usertype == UserType.manager)
        {
            //管理员
            sblist.Append(" and userid in (select userid from tbl_user where userid=" + u.userid + " or  manageruserid=" + u.userid + ")");
        }

        // The month is not zero-padded, so startmonth 3 gives -3-01 00:00:00; the lower bound is
        // the first day of the start month.
        sblist.Append(" and (smscreatetime>='" + startyear + "-" + startmonth + "-01" + " 00:00:00') ");
        // DaysInMonth makes the upper bound the last second of the end month, e.g. day 29 for a
        // leap-year February and day 30 for April; it throws if endmonth is outside 1 to 12.
        sblist.Append(" and (smscreatetime<='" + endyear + "-" + endmonth + "-" + System.DateTime.DaysInMonth(endyear, endmonth) + " 23:59:59') ");

        // Filters are read here rather than in Page_Load and stored in the page properties.
        company = Request["company"];
        account = Request["account"];
        serviceaccount = Request["serviceaccount"];
        financialaccount = Request["financialaccount"];
        businessaccount = Request["businessaccount"];
        accountType = Request["accountType"];

        int accountTypeValue = 0;
        // The account type filter applies only when the value parses as an int; text such as abc
        // is ignored.
        bool hasAccountType = !string.IsNullOrEmpty(accountType) && int.TryParse(accountType, out accountTypeValue);

        if (!string.IsNullOrEmpty(company))
        {
            // charindex>0 is a substring match, so any company containing the text passes.
            sblist.Append(" and (charindex('" + SqlText(company) + "',company)>0)");
        }

        if (!string.IsNullOrEmpty(account))
        {

            sblist.Append(" and (charindex('" + SqlText(account) + "',account)>0)");
        }

        if (!string.IsNullOrEmpty(serviceaccount))
        {
            sblist.Append(" and (charindex('" + SqlText(serviceaccount) + "',serviceaccount)>0)");
        }

        if (!string.IsNullOrEmpty(financialaccount))
        {

            sblist.Append(" and (charindex('" + SqlText(financialaccount) + "',financialaccount)>0)");
        }

        if (!string.IsNullOrEmpty(businessaccount))
        {

            sblist.Append(" and (charindex('" + SqlText(businessaccount) + "',businessaccount)>0)");
        }

        if (hasAccountType)
        {
            sblist.Append(" and userid in (select userid from tbl_user where usertype=" + accountTypeValue + ") ");
        }

        billingtype = Request["serviceuserid"];


        //开发后门，销售客服管理员发送记录归属平台计费
        sblist.Append("  or (userid in (select userid from tbl_voucher where optuserid=" + u.userid + ") and smsoptuserid=" + u.userid + " ");

        // The or appended just above opens a second group. Because and binds tighter than or in
        // SQL, a row matches if it passes the whole first group or this group. This group takes
        // users found in tbl_voucher with optuserid equal to the current user, plus records whose
        // smsoptuserid is the current user, and repeats the same date range and filters.
        sblist.Append(" and smscreatetime>='" + startyear + "-" + startmonth + "-01" + " 00:00:00' ");
        sblist.Append(" and smscreatetime<='" + endyear + "-" + endmonth + "-" + System.DateTime.DaysInMonth(endyear, endmonth) + " 23:59:59' ");


        if (!string.IsNullOrEmpty(company))
        {
            sblist.Append(" and (charindex('" + SqlText(company) + "',company)>0)");
        }

        if (!string.IsNullOrEmpty(account))
        {

            sblist.Append(" and (charindex('" + SqlText(account) + "',account)>0)");
        }

        if (!string.IsNullOrEmpty(serviceaccount))
        {
            sblist.Append(" and (charindex('" + SqlText(serviceaccount) + "',serviceaccount)>0)");
        }

        if (!string.IsNullOrEmpty(financialaccount))
        {

            sblist.Append(" and (charindex('" + SqlText(financialaccount) + "',financialaccount)>0)");
        }

        if (!string.IsNullOrEmpty(businessaccount))
        {

            sblist.Append(" and (charindex('" + SqlText(businessaccount) + "',businessaccount)>0)");
        }

        if (hasAccountType)
        {
            sblist.Append(" and userid in (select userid from tbl_user where usertype=" + accountTypeValue + ") ");
        }


        // Closes the parenthesis opened by the or group; the filters above must be kept in step
        // with those of the first group.
        sblist.Append(")");


        // Both statistics calls take the fragment as WHERE condition text and return countvoucher
        // lists.
        BLL.TaskBLL tl = new BLL.TaskBLL();

        // Running totals over all returned rows, used for the 总计 row.
        float t_countNum = 0;
        float t_countAmonut = 0;
        if (string.IsNullOrEmpty(statisshowType))
        {
            //统计显示
            List<countvoucher> voucherlist = tl.GetSmsMonthWholeVoucherStatisList(sblist.ToString());
            // A null or empty list yields a single no-data row spanning ten columns.
            if (voucherlist != null && voucherlist.Count > 0)
            {
                foreach (countvoucher cu in voucherlist)
                {
                    t_countNum += cu.smsallvoucher;
                    t_countAmonut += cu.smsallmoney;

                    // Counts and amounts print with no decimals here, so 12.6 shows as 13; the
                    // empty last cell fills the return-count header.
                    countList = countList + "<TR><td style='padding-left:5px;'>" 
                         + cu.statistime + "</td><td>" + cu.smsallvoucher.ToString("0") + "</td><td>" + cu.smsaverage
                         + "</td><td>" + cu.smsallmoney.ToString("0") + "</td><td></td></TR>";
                }

                // The total price is total amount divided by total count, e.g. 1500 over 30000
                // gives 0.050, which weights by count rather than averaging the per-row prices.
                countList = countList + "<TR><td style='padding-left:5px;'>" 
                     + "总计" + "</td><td>" + t_countNum.ToString("0") + "</td><td>" + (t_countAmonut/t_countNum).ToString("0.000")
                     + "</td><td>" + t_countAmonut.ToString("0") + "</td><td></td></TR>";
            }
            else
            {
                countList = countList + "<TR><td colspan='10' style='padding-left:5px;'>暂无数据</td></TR>";
            }

        }
        else
        {
            //单位统计显示
            List<countvoucher> countlist = tl.GetSmsMonthUnitVoucherStatisList(sblist.ToString());
            if (countlist != null && countlist.Count > 0)
            {
                foreach (countvoucher cu in countlist)
                {
                    t_countNum += cu.smsallvoucher;
                    t_countAmonut += cu.smsallmoney;

                    // Account and owner names are HTML-encoded before insertion; numbers use their
                    // default formatting in this view, unlike the summary view.
                    countList = countList + "<TR><td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(cu.account) + "</td><td>"
                        + cu.statistime + "</td><td>" + HttpUtility.HtmlEncode(cu.serviceaccount) + "</td><td>"
                        + HttpUtility.HtmlEncode(cu.financialaccount) + "</td><td>" + HttpUtility.HtmlEncode(cu.businessaccount) + "</td><td>"
                        + cu.smsallvoucher + "</td><td>" + cu.smsaverage
                        + "</td><td>" + cu.smsallmoney + "</td><td></td></TR>";
                }

                // Four empty cells skip the date and owner columns so the totals sit under the
                // count, price and amount headers.
                countList = countList + "<TR><td style='padding-left:5px;'>"
                     + "总计" + "</td><td></td><td></td><td></td><td></td><td>"
                     + t_countNum + "</td><td>" + (t_countAmonut / t_countNum).ToString("0.000")
                     + "</td><td>" + t_countAmonut + "</td><td></td></TR>";
            }
            else
            {
                countList = countList + "<TR><td colspan='10' style='padding-left:5px;'>暂无数据</td></TR>";
            }
        }


        return countList;
    }



    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }

    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }

    public string account
    {
        get { return _account; }
        set { _account = value; }
    }

    public string company
    {
        get { return _company; }
        set { _company = value; }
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

    public int endmonth
    {
        get { return _endmonth; }
        set { _endmonth = value; }
    }


    /// <summary>
    /// 取出充值开始时间
    /// </summary>
    /// <returns>充值开始时间年列表(最近5年)</returns>
    public List<int> getYear()
    {
        List<int> yList = new List<int>();

        string yearstr = DateTime.Now.ToString("yyyy");
        int year_int = int.Parse(yearstr);


        //5年前时间
        int levelyear = int.Parse(year_int.ToString()) - 5;


        // Counts down from the current year to five years earlier inclusive, giving six entries
        // with the newest first.
        for (int i = year_int; i >= levelyear; i--)
        {

            yList.Add(i);
        }

        return yList;
    }

    /// <summary>
    /// 充值过滤的月份
    /// </summary>
    /// <returns>充值月份</returns>
    public List<int> getMonth()
    {
        List<int> month = new List<int>();

        // Months 1 to 12 in ascending order.
        for (int i = 1; i <= 12; i++)
        {

            month.Add(i);
        }

        return month;
        
    }

    /// <summary>
    /// 充值过滤的每个月的天数
    /// </summary>
    public int getDay(int year,int month)
    {
        return System.DateTime.DaysInMonth(year,month);
    }


    public string getstartYear()
    {
        StringBuilder yearStr = new StringBuilder();
        List<int> yearList = getYear();

        foreach (int yra in yearList)
        {
            // A startyear outside the six listed years leaves no option selected, so the browser
            // shows the first one, the current year.
            if (startyear == yra)
            {
                yearStr.Append("<option  selected='selected' value='" + yra + "'>" + yra + "年</option>");
            }
            else
            {
                yearStr.Append("<option value='" + yra + "'>" + yra + "年</option>");
            }

        }

        return yearStr.ToString();
    }

    public string getstartMonth()
    {
        StringBuilder monthStr = new StringBuilder();
        List<int> monthList = getMonth();

        foreach (int mth in monthList)
        {
            // The option value is the bare month number, the same integer form Page_Load parses
            // from startmonth.
            if (startmonth == mth)
            {
                monthStr.Append("<option  selected='selected' value='" + mth + "'>" + mth + "月</option>");
            }
            else
            {
                monthStr.Append("<option value='" + mth + "'>" + mth + "月</option>");
            }

        }

        return monthStr.ToString();
    }

    public string getendYear()
    {
        StringBuilder yearStr = new StringBuilder();
        List<int> yearList = getYear();

        foreach (int yra in yearList)
        {
            // Same rendering as getstartYear, but the selected entry follows endyear.
            if (endyear == yra)
            {
                yearStr.Append("<option  selected='selected' value='" + yra + "'>" + yra + "年</option>");
            }
            else
            {
                yearStr.Append("<option value='" + yra + "'>" + yra + "年</option>");
            }

        }

        return yearStr.ToString();
    }

    public string getendMonth()
    {
        StringBuilder monthStr = new StringBuilder();
        List<int> monthList = getMonth();

        foreach (int mth in monthList)
        {
            // Selects endmonth; values are the plain numbers 1 to 12 that the upper date bound in
            // getList relies on.
            if (endmonth == mth)
            {
                monthStr.Append("<option  selected='selected' value='" + mth + "'>" + mth + "月</option>");
            }
            else
            {
                monthStr.Append("<option value='" + mth + "'>" + mth + "月</option>");
            }

        }

        return monthStr.ToString();
    }
}
