/*
 * Builds the header and body of an HTML table reporting SMS recharge vouchers, limited by the
 * signed-in user's role and by filters read from the request. On the first request, Page_Load
 * checks the session and the access right and reads the display mode into statisshowType. It then
 * calls getTitle and getList and stores both HTML strings in ViewState. getList assembles a SQL
 * WHERE string from the user type, date range and text filters, escaping quotes through SqlText,
 * and hands it to TaskBLL. The display mode picks both the header columns and the TaskBLL query
 * and row layout, so the two methods must agree on column count.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Collections.Generic;
using BLL;
using Common;
using Model;

public partial class _uservouchersmsday : Base
{
    /// <summary>
    /// Signed-in user taken from the session in Page_Load; getList reads its usertype and userid,
    /// so it must be assigned before getList runs.
    /// </summary>
    public user u;

    /// <summary>
    /// Backing fields for the properties below; getList fills the filter values from the request.
    /// </summary>
    private string _starttime;
    private string _endtime;
    private string _account;
    private string _company;
    private string _serviceaccount;
    private string _financialaccount;
    private string _businessaccount;
    private string _billingtype;
    private string _accountType;
    private string _statisshowType;
    
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // All work happens only on the first request; on postback nothing here runs and the
        // ViewState entries are not rebuilt.
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                // With no user in the session, the request is handed to the session page, and
                // Server.Transfer ends processing of the current request.
                Server.Transfer("session.aspx");
                Response.End();
            }

            // The right code is passed as is to checkright from the base page; on failure a script
            // alert sends the browser to the default page and the response ends before any report
            // is built.
            if (!checkright(38))
            {
                StringBuilder sbs = new StringBuilder();
                sbs.Append("<script language='javascript' defer>");
                sbs.AppendFormat("alert('{0}');", "无访问权限");
                sbs.AppendFormat("location.href='{0}'", "Default.aspx");
                sbs.Append("</script>");
                Response.Write(sbs.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();


            // The session value was checked for null above, so this cast yields the user whose
            // type and id getList filters on.
            u = (user)Session["userinfo"];

            String action = Request["action"];
            if (String.IsNullOrEmpty(action))
            {
                action = "";
            }
            // An empty mode means the per-day summary; any non-empty value, whatever its content,
            // selects the per-customer layout in both getTitle and getList.
            statisshowType = "";
            if (!String.IsNullOrEmpty(Request["statisshowType"]))
            {
                statisshowType = Request["statisshowType"];
            }

            // statisshowType must already be set before these two calls, because both methods
            // branch on it.
            ViewState["getTitle"] = getTitle();
            ViewState["countList"] = getList();
        }
    }
    /// <summary>
    /// Returns only the header cells: five columns in the empty mode and nine otherwise, matching
    /// the cells that each row in getList writes.
    /// </summary>
    public string getTitle()
    {
        if (String.IsNullOrEmpty(statisshowType))
        {
            return "<th style='padding-left:5px;border-left:1px solid #C1DAD7'>统计日期</th><th>充值数量(条)</th><th>单价(元)</th><th>金额(元)</th><th>发送失败返还数量(条)</th>";
        }
        else
        {
            return "<th style='padding-left:5px;border-left:1px solid #C1DAD7'>客户名称</th><th>统计日期</th><th>归属客服</th><th>归属财务</th><th>归属业务</th><th>充值数量(条)</th><th>单价(元)</th><th>金额(元)</th><th>发送失败返还数量(条)</th>";
        }
    }
    public string getList()
    {
        string result = "";
        StringBuilder wheres = new StringBuilder();
        // Starting with 1=1 lets every later condition be appended with a leading "and", whichever
        // filters apply.
        wheres.Append(" 1=1 ");
        // Business, service and manager users see only their own account or accounts that name
        // them in the matching tbl_user column; finance users and any other type get no
        // restriction here.
        if (u.usertype == UserType.business)
        {
            wheres.Append(" and userid in (select userid from tbl_user where userid=").Append(u.userid).Append(" or  businessuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == UserType.finance)
        {
        }
        else if (u.usertype == UserType.service)
        {
            wheres.Append(" and userid in (select userid from tbl_user where userid=").Append(u.userid).Append(" or  serviceuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == UserType.manager)
        {
            wheres.Append(" and userid in (select userid from tbl_user where userid=").Append(u.userid).Append(" or  manageruserid=").Append(u.userid).Append(")");
        }


        starttime = Request["starttime"];
        endtime = Request["endtime"];
        // Missing dates default to today, so a request without dates shows only the current day.
        if (String.IsNullOrEmpty(starttime))
        {
            starttime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        if (String.IsNullOrEmpty(endtime))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        company = Request["company"];
        account = Request["account"];
        serviceaccount = Request["serviceaccount"];
        financialaccount = Request["financialaccount"];
        businessaccount = Request["businessaccount"];
        accountType = Request["accountType"];
        int accountTypeValue;

        // Dates get whole-day bounds from 00:00:00 to 23:59:59, so an equal start and end cover
        // exactly that one day.
        wheres.Append(" and (smscreatetime>='").Append(SqlText(starttime)).Append(" 00:00:00') ");
        wheres.Append(" and (smscreatetime<='").Append(SqlText(endtime)).Append(" 23:59:59') ");
        if (!String.IsNullOrEmpty(company))
        {
            // Text filters match substrings through charindex, so the value abc matches any
            // company containing abc.
            wheres.Append(" and (charindex('").Append(SqlText(company)).Append("',company)>0)");
        }
        if (!String.IsNullOrEmpty(account))
        {
            wheres.Append(" and (charindex('").Append(SqlText(account)).Append("',account)>0)");
        }
        if (!String.IsNullOrEmpty(serviceaccount))
        {
            wheres.Append(" and (charindex('").Append(SqlText(serviceaccount)).Append("',serviceaccount)>0)");
        }
        if (!String.IsNullOrEmpty(financialaccount))
        {
            wheres.Append(" and (charindex('").Append(SqlText(financialaccount)).Append("',financialaccount)>0)");
        }
        if (!String.IsNullOrEmpty(businessaccount))
        {
            wheres.Append(" and (charindex('").Append(SqlText(businessaccount)).Append("',businessaccount)>0)");
        }
        //增加按客户类型查询
        if (!String.IsNullOrEmpty(accountType) && int.TryParse(accountType, out accountTypeValue))
        {
            wheres.Append(" and userid in (select userid from tbl_user where usertype=").Append(accountTypeValue).Append(") ");
        }

        billingtype = Request["serviceuserid"];
        // Second alternative joined by OR: rows for users holding a voucher entered by the current
        // user, and whose smsoptuserid is the current user. The date and text filters are repeated
        // inside this parenthesis.
        wheres.Append("  or (userid in (select userid from tbl_voucher where optuserid=").Append(u.userid).Append(") and smsoptuserid=").Append(u.userid).Append(" ");

        
        wheres.Append(" and smscreatetime>='").Append(SqlText(starttime)).Append(" 00:00:00'");
        wheres.Append(" and smscreatetime<='").Append(SqlText(endtime)).Append(" 23:59:59' ");
        if (!String.IsNullOrEmpty(company))
        {
            wheres.Append(" and (charindex('").Append(SqlText(company)).Append("',company)>0)");
        }
        if (!String.IsNullOrEmpty(account))
        {
            wheres.Append(" and (charindex('").Append(SqlText(account)).Append("',account)>0)");
        }
        if (!String.IsNullOrEmpty(serviceaccount))
        {
            wheres.Append(" and (charindex('").Append(SqlText(serviceaccount)).Append("',serviceaccount)>0)");
        }
        if (!String.IsNullOrEmpty(financialaccount))
        {
            wheres.Append(" and (charindex('").Append(SqlText(financialaccount)).Append("',financialaccount)>0)");
        }
        if (!String.IsNullOrEmpty(businessaccount))
        {
            wheres.Append(" and (charindex('").Append(SqlText(businessaccount)).Append("',businessaccount)>0)");
        }
        if (!String.IsNullOrEmpty(accountType) && int.TryParse(accountType, out accountTypeValue))
        {
            wheres.Append(" and userid in (select userid from tbl_user where usertype=").Append(accountTypeValue).Append(") ");
        }
        // Closes the parenthesis opened by the OR alternative; without it the statement would not
        // parse.
        wheres.Append(")");

        TaskBLL obll = new TaskBLL();


        // Running totals for the footer row. countmoney / countall gives the weighted unit price;
        // for example, 1000 messages for 50 yuan shows 0.050.
        float countall = 0;
        float countmoney = 0;


        // The empty mode uses the whole-day query with five cells per row; otherwise the per-unit
        // query writes nine cells per row.
        if (String.IsNullOrEmpty(statisshowType))
        {
            List<countvoucher> list = obll.GetSmsDayWholeVoucherStatisList(wheres.ToString());
            if (list != null && list.Count > 0)
            {
                foreach (countvoucher item in list)
                {

                    countall = countall + item.smsallvoucher;
                    countmoney = countmoney + item.smsallmoney;

                    result += "<TR>";
                    result += "<td style='padding-left:5px;'>" + item.statistime + "</td>";
                    result += "<td>" + item.smsallvoucher + "</td>";
                    result += "<td>" + item.smsaverage + "</td>";
                    result += "<td>" + item.smsallmoney + "</td>";
                    // This fills the fifth header column (failed-send refunds), which this page
                    // leaves blank.
                    result += "<td></td>";
                    result += "</TR>";

                }

                result += "<TR>";
                result += "<td style='padding-left:5px;'>总计</td>";
                result += "<td>" + countall + "</td>";
                result += "<td>" + (countmoney / countall).ToString("0.000") + "</td>";
                result += "<td>" + countmoney + "</td>";
                result += "<td></td>";
                result += "</TR>";

            }
            else
            {
                result += "<TR>";
                // colspan 10 is wider than either header, so the no-data message spans the full
                // row in both layouts.
                result += "<td colspan='10' style='padding-left:5px;'>暂无数据</td>";
                result += "</TR>";
            }
        }
        else
        {
            List<countvoucher> list = obll.GetSmsDayUnitVoucherStatisList(wheres.ToString());
            if (list != null && list.Count > 0)
            {
                foreach (countvoucher item in list)
                {

                    countall = countall + item.smsallvoucher;
                    countmoney = countmoney + item.smsallmoney;

                    result += "<TR>";
                    // Text fields from the data are HTML-encoded before concatenation; numeric
                    // fields are written directly.
                    result += "<td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(item.account) + "</td>";
                    result += "<td>" + item.statistime + "</td>";
                    result += "<td>" + HttpUtility.HtmlEncode(item.serviceaccount) + "</td>";
                    result += "<td>" + HttpUtility.HtmlEncode(item.financialaccount) + "</td>";
                    result += "<td>" + HttpUtility.HtmlEncode(item.businessaccount) + "</td>";
                    // Format "0" rounds to a whole number, for example 12.6 shows as 13.
                    result += "<td>" + item.smsallvoucher.ToString("0") + "</td>";
                    result += "<td>" + item.smsaverage + "</td>";
                    result += "<td>" + item.smsallmoney.ToString("0") + "</td>";
                    result += "<td></td>";
                    result += "</TR>";

                }

                result += "<TR>";
                result += "<td style='padding-left:5px;'>总计</td>";
                result += "<td></td>";
                result += "<td></td>";
                result += "<td></td>";
                result += "<td></td>";
                result += "<td>" + countall.ToString("0") + "</td>";
                result += "<td>" + (countmoney / countall).ToString("0.000") + "</td>";
                result += "<td>" + countmoney.ToString("0") + "</td>";
                result += "<td></td>";
                result += "</TR>";

            }
            else
            {
                result += "<TR>";
                result += "<td colspan='10' style='padding-left:5px;'>暂无数据</td>";
                result += "</TR>";
            }
        }

        return result;
    }

    /// <summary>
    /// Doubles single quotes so a value stays inside its SQL string literal, for example a'b
    /// becomes a''b. A null value throws, so callers pass only strings that were checked for
    /// emptiness or given a default.
    /// </summary>
    private static string SqlText(string value)
    {
        return value.Replace("'", "''");
    }

    #region 属性

    /// <summary>
    /// Plain read-write wrappers over the private fields; getList reassigns the filter properties
    /// from the request on every call, overwriting earlier values.
    /// </summary>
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

    /// <summary>
    /// Set in Page_Load before getTitle and getList, which both read it to choose the layout.
    /// </summary>
    public string statisshowType
    {
        get { return _statisshowType; }
        set { _statisshowType = value; }
    }

    #endregion
}
