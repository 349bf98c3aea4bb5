/*
 * Builds a monthly MMS send-statistics report page. On first load it checks the session and
 * permission 96, then reads the start and end year and month from the request. It stores
 * pre-rendered HTML fragments in ViewState for the markup to output: year, month and interface
 * dropdowns plus the report table rows. getList turns the date range, the caller's user type and
 * optional company, account, account-type and interface filters into a where-clause fragment. It
 * fetches per-user monthly rows through SmsTaskStatBLL and renders one row per record plus a
 * totals row. The year and month properties and u must be set before getList and the dropdown
 * builders run, which Page_Load ensures by its order of steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data;
using System.Text;
using Model;
using Common;

public class _parenttaskmmsmonth : Common.Base
{
   
    /// <summary>
    /// Logged-in user taken from Session; it stays null until Page_Load assigns it, and getList
    /// dereferences it, so getList can only run after that assignment.
    /// </summary>
    public user u = null;

    #region 变量
  
    private string _starttime;
    private string _endtime;
    private string _account;
    private string _company;
    private string _accountType;
    private string _sendtype;
    private string _interfaceid = "";

    private int _startyear;
    private int _startmonth;
    private int _endyear;
    private int _endmonth;


    #endregion

    /// <summary>
    /// All work happens only on the first request, not on postbacks; on a postback the fragments
    /// rendered earlier are still available from ViewState.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["userinfo"] == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
              // Without permission 96 an inline script shows an alert and redirects to
              // Default.aspx, and Response.End stops the report from being built or rendered.
              if (!checkright(96))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();

            // Assigned here, after the session check, because getList reads u's usertype and
            // userid.
            u = (user)Session["userinfo"];

            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // Each bound defaults to the current year or month and is overridden by the request
            // value. int.Parse throws on non-numeric input, unlike the TryParse used for filters
            // in getList. With no parameters, start and end both resolve to the current month,
            // giving a one-month report.
            startyear = int.Parse(DateTime.Now.ToString("yyyy"));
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
            endmonth = int.Parse(DateTime.Now.ToString("MM"));
            if (!string.IsNullOrEmpty(Request["endmonth"]))
            {
                endmonth = int.Parse(Request["endmonth"]);
            }
            // The dropdown builders compare against the year and month values just set, so these
            // calls must come after the parsing above.
            this.ViewState["getstartYear"] = getstartYear();
            this.ViewState["getstartMonth"] = getstartMonth();
            this.ViewState["getendYear"] = getendYear();
            this.ViewState["getendMonth"] = getendMonth();
            this.ViewState["getinterface"] = getinterface();
            this.ViewState["countList"] = getList();
           
            
        }
    }

    public string getList()
    {
        string str = "";
        StringBuilder builder = new StringBuilder();
        // Seeding with "1=1" lets every later condition be appended with a leading " and " whether
        // or not an earlier one was added.
        builder.Append(" 1=1 ");
        // Business, service and manager users see only users whose matching owner column equals
        // their own userid; other user types get no ownership restriction from this block.
        if (u.usertype == UserType.business)
        {
            builder.Append(" and userid in (select userid from tbl_user where businessuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == UserType.service)
        {
            builder.Append(" and userid in (select userid from tbl_user where serviceuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == UserType.manager)
        {
            builder.Append(" and userid in (select userid from tbl_user where manageruserid=").Append(u.userid).Append(")");
        }
        // The start bound is the first day of the start month at 00:00:00, and the end bound is
        // the last day of the end month at 23:59:59. For end month 2 in a leap year, DaysInMonth
        // gives 29, so the bound ends "-2-29 23:59:59". Months are not zero-padded. DaysInMonth
        // throws if endmonth is outside 1 to 12.
        builder.Append(" and (StatTime>='").Append(startyear).Append("-").Append(startmonth).Append("-01").Append(" 00:00:00') ");
        builder.Append(" and (StatTime<='").Append(endyear).Append("-").Append(endmonth).Append("-").Append(DateTime.DaysInMonth(endyear, endmonth)).Append(" 23:59:59') ");


        UserBLL ubll = new UserBLL();

        // Single quotes are doubled before embedding. The text returned by UserBLL.GetUsers is
        // appended directly to the clause.
        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            builder.Append(ubll.GetUsers(" company='" + company.Replace("'", "''") + "' and isdelete = 0 "));

        }
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            builder.Append(ubll.GetUsers(" account='" + account.Replace("'", "''") + "' and isdelete = 0 "));
        }

        // Non-numeric accountType or interfaceid values fail TryParse and are silently ignored
        // rather than causing an error.
        accountType = Request["accountType"];
        int accountTypeValue;
        if (!string.IsNullOrEmpty(accountType) && int.TryParse(accountType, out accountTypeValue))
        {
            builder.Append(" and userid in (select userid from tbl_user where usertype=").Append(accountTypeValue).Append(") ");
        }
        interfaceid = Request["interfaceid"];
        int interfaceValue;
        if (!string.IsNullOrEmpty(interfaceid) && int.TryParse(interfaceid, out interfaceValue))
        {
            builder.Append(" and interfaceid=").Append(interfaceValue);
        }
        SmsTaskStatBLL taskStat = new SmsTaskStatBLL();
        List<SmsTaskStat> List = taskStat.GetSendMmsStatisMonthUserModelList(builder.ToString());

        // All users are loaded once to map userid to account and real name for display. A row
        // whose UserID is missing from either map shows an empty cell.
        List<Model.user> userlist = new UserBLL().GetModelList(" 1=1 ");
        Dictionary<int, string> userDic = getUserDicidaccount(userlist);
        Dictionary<int, string> usernameDic = getUsernameDic(userlist);
        if (List != null && List.Count > 0)
        {
            int totleSend = 0;
            int totleSuccess = 0;

            int totleFail = 0;
            int totleCharNum = 0;
            int totlenum = 0;
            int totleActSend = 0;
            int totleReportSend = 0;
            int totleReportFail = 0;
            string dlr_err = "";
            string username = "";
            int sumnum = 0;
            // Totals are accumulated from the same fields shown per row, so the totals row sums
            // exactly the displayed columns.
            foreach (SmsTaskStat sta in List)
            {
                username = "";
                if (userDic.ContainsKey(sta.UserID))
                {
                    username = userDic[sta.UserID];
                }
                dlr_err = "";
                if (usernameDic.ContainsKey(sta.UserID))
                {
                    dlr_err = usernameDic[sta.UserID];
                }
                sumnum = sta.Count0 + sta.Count1 + sta.Count10 + sta.Count2 + sta.Count20 + sta.deductnum;
                totleSend += sta.Count0;
                totleSuccess += sta.Count1;
                totleReportSend += sta.Count2;
                totleReportFail += sta.Count10;
                totleFail += sta.Count20;
                totleActSend += sta.SubmitTotal;
                totleCharNum += sta.deductnum;
                totlenum += sta.CountTotal;
                str += "<TR><td style='padding-left:5px;'>" + sta.taststattime + "</td>";
                str += "<td>" + HttpUtility.HtmlEncode(username) + "</td>";
                str += "<td>" + HttpUtility.HtmlEncode(dlr_err) + "</td>";
                // Column order is submitted total, count total, then Count0 and Count1 combined
                // into one cell, followed by Count10, Count2 and Count20; the totals row below
                // follows the same order.
                str += "<td>" + sta.SubmitTotal + "</td>";
                str += "<td>" + sta.CountTotal + "</td>";
                str += "<td>" + (sta.Count0 + sta.Count1) + "</td>";
                str += "<td>" + sta.Count10 + "</td>";
                str += "<td>" + sta.Count2 + "</td>";
                str += "<td>" + sta.Count20 + "</td>";
                // The deduction column is emitted only with permission 231, checked again for each
                // row. Without that permission both data rows and totals omit the cell, so the
                // header markup must apply the same rule.
                if (checkright(231))
                {
                    str += "<td>" + sta.deductnum + "</td>";
                }
                str += "</TR>";
            }
            sumnum = totleSend + totleSuccess + totleReportFail + totleReportSend + totleFail + totleCharNum;

            // A two-column "总计" cell plus one empty cell occupies the same three leading cells as
            // time, account and real name in data rows, keeping the totals aligned.
            str += "<TR><td style='padding-left:5px;' colspan='2'>总计</td><td></td>" +
                "<td>" + totleActSend + "</td>" +
                "<td>" + totlenum + "</td>" +
                "<td>" + (totleSend + totleSuccess) + "</td>" +
                "<td>" + (totleReportFail) + "</td>" +
                "<td>" + (totleReportSend) + "</td>" +
                "<td>" + (totleFail) + "</td>";
            if (checkright(231))
            {
                str += "<td>" + totleCharNum + "</td>";
            }
            str += "</TR>";

        }
        else
        {
            // An empty or null result renders a single "暂无数据" row spanning 10 columns.
            str += "<TR><td colspan='10' style='padding-left:5px;'>暂无数据</td></TR>";
        }
        return str;
    }


    /// <summary>
    /// Maps userid to realname. Duplicate userids keep the last entry, and a null or empty list
    /// yields an empty dictionary.
    /// </summary>
    public Dictionary<int, string> getUsernameDic(List<user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user u in ulist)
            {
                dic[u.userid] = u.realname;
            }
        }
        return dic;
    }
    /// <summary>
    /// Same mapping as getUsernameDic but to the account, which getList shows in the second column.
    /// </summary>
    public Dictionary<int, string> getUserDicidaccount(List<user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user u in ulist)
            {
                dic[u.userid] = u.account;
            }
        }
        return dic;
    }
    /// <summary>
    /// Returns the current year and the five before it in descending order, six entries in all. A
    /// requested start or end year outside that range leaves no option marked selected.
    /// </summary>
    public List<int> getYear()
    {
        List<int> list = new List<int>();
        string year = DateTime.Now.ToString("yyyy");
        int endyear = int.Parse(year);
        int startyear = endyear - 5;
        for (int i = endyear; i >= startyear; i--)
        {
            list.Add(i);
        }
        return list;
    }

    public List<int> getMonth()
    {
        List<int> list = new List<int>();
        for (int i = 1; i <= 12; i++)
        {
            list.Add(i);
        }
        return list;
    }
    public int getDay(int year, int month)
    {
        return DateTime.DaysInMonth(year, month);
    }
    /// <summary>
    /// Marks the option equal to startyear as selected; getendYear, getstartMonth and getendMonth
    /// follow the same pattern for their own value and list.
    /// </summary>
    public  string getstartYear()
    {
        StringBuilder sb = new StringBuilder();
        List<int> list = getYear();
        foreach (int i in list)
        {
            if (startyear == i)
            {
                sb.Append("<option  selected='selected' value='").Append(i).Append("'>").Append(i).Append("年</option>");
               
            }
            else
            {
                sb.Append("<option value='").Append(i).Append("'>").Append(i).Append("年</option>");
            }
        }
        return sb.ToString();
    }
    public  string getstartMonth()
    {
          StringBuilder sb = new StringBuilder();
        List<int> list = getMonth();
        foreach (int i in list)
        {
            if (startmonth == i)
            {
                sb.Append("<option  selected='selected' value='").Append(i).Append("'>").Append(i).Append("月</option>");
            }
            else
            {
                sb.Append("<option value='").Append(i).Append("'>").Append(i).Append("月</option>");
            }
        }
        return sb.ToString();
    }
    public  string getendYear()
    {
          StringBuilder sb = new StringBuilder();
        List<int> list = getYear();
        foreach (int i in list)
        {
            if (endyear == i)
            {
                sb.Append("<option  selected='selected' value='").Append(i).Append("'>").Append(i).Append("年</option>");
            }
            else
            {
                sb.Append("<option value='").Append(i).Append("'>").Append(i).Append("年</option>");
            }
        }
        return sb.ToString();
    }
    public  string getendMonth()
    {
          StringBuilder sb = new StringBuilder();
        List<int> list = getMonth();
        foreach (int i in list)
        {
            if (endmonth == i)
            {
                sb.Append("<option  selected='selected' value='").Append(i).Append("'>").Append(i).Append("月</option>");
            }
            else
            {
                sb.Append("<option value='").Append(i).Append("'>").Append(i).Append("月</option>");
            }
        }
        return sb.ToString();
    }
    /// <summary>
    /// Builds the interface dropdown from interfaces with ismms=1, starting with an empty-valued
    /// "全部" option. It also assigns interfaceid, which getList later reassigns from the same
    /// request value.
    /// </summary>
    public  string getinterface()
    {
        InterfaceBLL iface = new InterfaceBLL();
        DataSet ds = iface.GetList(" ismms=1 ");

        string interfaceitem = "<option value=''>全部</option>";
        interfaceid = Request["interfaceid"];
        if (string.IsNullOrEmpty(interfaceid))
        {
            interfaceid = "";
        }
        if (ds != null && ds.Tables.Count > 0)
        {
            foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
            {
                // Matching is by exact string, so a request value of "05" would not select the
                // interface whose id prints as "5".
                if (interfaceid.Equals(dr["interfaceid"].ToString()))
                {
                    interfaceitem += "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["interfaceid"].ToString()) + "\" selected='selected'>" + HttpUtility.HtmlEncode(dr["interfaceName"].ToString()) + "</option>";

                }
                else
                {
                    interfaceitem += "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["interfaceid"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["interfaceName"].ToString()) + "</option>";
                }

            }

        }
        return interfaceitem;
    }

    public string starttime { get { return _starttime; } set { _starttime = value; } }
    public string endtime { get { return _endtime; } set { _endtime = value; } }
    public string account { get { return _account; } set { _account = value; } }
    public string company { get { return _company; } set { _company = value; } }
    public string accountType { get { return _accountType; } set { _accountType = value; } }
    public string sendtype { get { return _sendtype; } set { _sendtype = value; } }
    /// <summary>
    /// Defaults to an empty string, unlike the other string properties, which start null.
    /// </summary>
    public string interfaceid { get { return _interfaceid; } set { _interfaceid = value; } }

    public int startyear { get { return _startyear; } set { _startyear = value; } }
    public int startmonth { get { return _startmonth; } set { _startmonth = value; } }
    public int endyear { get { return _endyear; } set { _endyear = value; } }
    public int endmonth { get { return _endmonth; } set { _endmonth = value; } }
}
