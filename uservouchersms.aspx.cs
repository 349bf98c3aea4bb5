/*
 * Builds the HTML rows for a report of per-customer SMS voucher totals. On the first request,
 * Page_Load checks for a session user and right 35, stores that user in u, and calls getList.
 * getList builds a SQL filter from the user's role and the request's search fields, gets
 * aggregated rows from TaskBLL, and maps each customer to a group name through two lookup
 * dictionaries. It returns table rows plus a totals row, which are stored in
 * ViewState["countList"].
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Mail;
using System.Web.Security;
using System.Data.SqlClient;
using System.Collections.Generic;
using BLL;
using Common;
using Model;

public partial class uservouchersms : Common.Base
{
    /// <summary>
    /// Assigned only in Page_Load, and getList dereferences it without a null check, so getList
    /// must run after that assignment.
    /// </summary>
    public Model.user u;

    /// <summary>
    /// Backing fields for the search properties below. getList fills them from the request, so they
    /// hold request values only after it has run.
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

    protected void Page_Load(object sender, EventArgs e)
    {
        // On postback this whole block is skipped, so neither the checks nor the query run again.
        if (!IsPostBack)
        {
            #region 用户验证
            object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("session.aspx"); Response.End();
            }
            //是否有该功能的权限
            if (!checkright(35))
            {
                // Without right 35, the response is a script that alerts and redirects to
                // Default.aspx, and Response.End stops the page before any query runs.
                StringBuilder str = new StringBuilder();
                str.Append("<script language='javascript' defer>");
                str.AppendFormat("alert('{0}');", "无访问权限");
                str.AppendFormat("location.href='{0}'", "Default.aspx");
                str.Append("</script>");
                Response.Write(str.ToString());
                Response.End();
            }

            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];

            string action = Request["action"];

            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }

            #endregion

            ViewState["countList"] = getList();
        }
    }
    /// <summary>
    /// The clause has the shape "1=1 [role scope] and dates and filters or (voucher-operator
    /// branch)". Because SQL binds AND tighter than OR, the first group and the parenthesized
    /// second group are alternatives: a row matches either one.
    /// </summary>
    public string getList()
    {
        string strHtml = "";

        StringBuilder strTmp = new StringBuilder();

        // A tautology, so that every later condition can start with " and ".
        strTmp.Append(" 1=1 ");

        // Business, service and manager users see their own userid plus users linked to them by
        // the matching column. Finance and other types get no role scope.
        if (u.usertype == UserType.business)
        {
            strTmp.Append(" and userid in (select userid from tbl_user where userid=" + u.userid + " or businessuserid=" + u.userid + ")");
        }
        else if (u.usertype == UserType.finance)
        {
        }
        else if (u.usertype == UserType.service)
        {
            strTmp.Append(" and userid in (select userid from tbl_user where userid=" + u.userid + " or  serviceuserid=" + u.userid + ")");
        }
        else if (u.usertype == UserType.manager)
        {
            strTmp.Append(" and userid in (select userid from tbl_user where userid=" + u.userid + " or  manageruserid=" + u.userid + ")");
        }

        starttime = Request["starttime"];
        endtime = Request["endtime"];

        if (string.IsNullOrEmpty(starttime))
        {
            starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
        }
        if (string.IsNullOrEmpty(endtime))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        company = Request["company"];
        account = Request["account"];
        serviceaccount = Request["serviceaccount"];
        financialaccount = Request["financialaccount"];
        businessaccount = Request["businessaccount"];
        accountType = Request["accountType"];
        int accountTypeValue;
        // accountType filters only when it parses as an int. For example, "2" adds usertype=2,
        // while "" or "x" adds nothing.
        bool hasAccountType = int.TryParse(accountType, out accountTypeValue);
        // Values are put inside quoted SQL literals after SqlText doubles any single quotes.
        strTmp.Append(" and (smscreatetime>='" + SqlText(starttime) + "') ");
        strTmp.Append(" and (smscreatetime<='" + SqlText(endtime) + "') ");
        if (!string.IsNullOrEmpty(company))
        {
            // charindex(...)>0 is a substring test. For example, company "abc" matches "xabcx".
            strTmp.Append(" and (charindex('" + SqlText(company) + "',company)>0)");
        }
        if (!string.IsNullOrEmpty(account))
        {
            strTmp.Append(" and (charindex('" + SqlText(account) + "',account)>0)");
        }
        if (!string.IsNullOrEmpty(serviceaccount))
        {
            strTmp.Append(" and (charindex('" + SqlText(serviceaccount) + "',serviceaccount)>0)");
        }
        if (!string.IsNullOrEmpty(financialaccount))
        {
            strTmp.Append(" and (charindex('" + SqlText(financialaccount) + "',financialaccount)>0)");
        }
        if (!string.IsNullOrEmpty(businessaccount))
        {
            strTmp.Append(" and (charindex('" + SqlText(businessaccount) + "',businessaccount)>0)");
        }
        if (hasAccountType)
        {
            strTmp.Append(" and userid in (select userid from tbl_user where usertype=" + accountTypeValue + ") ");
        }
        billingtype = Request["serviceuserid"];

        // The leading "or" opens the second alternative: users with a tbl_voucher row whose
        // optuserid is the current user and smsoptuserid equals it. The date and text filters are
        // repeated because conditions are not shared across the OR.
        strTmp.Append("  or (userid in (select userid from tbl_voucher where optuserid="+ u.userid +") and smsoptuserid="+ u.userid +" ");
        strTmp.Append(" and smscreatetime>='" + SqlText(starttime) + "'");
        strTmp.Append(" and smscreatetime<='" + SqlText(endtime) + "' ");
        if (!string.IsNullOrEmpty(company))
        {
            strTmp.Append(" and (charindex('" + SqlText(company) + "',company)>0)");
        }
        if (!string.IsNullOrEmpty(account))
        {
            strTmp.Append(" and (charindex('" + SqlText(account) + "',account)>0)");
        }
        if (!string.IsNullOrEmpty(serviceaccount))
        {
            strTmp.Append(" and (charindex('" + SqlText(serviceaccount) + "',serviceaccount)>0)");
        }
        if (!string.IsNullOrEmpty(financialaccount))
        {
            strTmp.Append(" and (charindex('" + SqlText(financialaccount) + "',financialaccount)>0)");
        }
        if (!string.IsNullOrEmpty(businessaccount))
        {
            strTmp.Append(" and (charindex('" + SqlText(businessaccount) + "',businessaccount)>0)");
        }
        if (hasAccountType)
        {
            strTmp.Append(" and userid in (select userid from tbl_user where usertype=" + accountTypeValue + ") ");
        }
        strTmp.Append(")");
        // A null or empty result falls through to the single "暂无数据" row.
        List<Model.countvoucher> list = new TaskBLL().GetSmsVoucherCountList(strTmp.ToString());
        if (list != null && list.Count > 0)
        {
            // Loads every group and every user once and indexes them, so each report row resolves
            // its group with dictionary lookups instead of further queries.
            List<Model.Custgroup> utag = new CustgroupBLL().GetModelList(" 1=1 ");
            Dictionary<int, string> utagDic = getUserDic(utag);

            List<Model.user> ulist = new UserBLL().GetUserForAccountUsernameList(" 1=1 ");
            Dictionary<int, int> ulistDic = getUserDics(ulist);
            float smsallvoucher = 0;
            float smsallmoney = 0;
            foreach (Model.countvoucher item in list)
            {
                smsallvoucher += item.smsallvoucher;
                smsallmoney += item.smsallmoney;
                // Group resolution is userid → custgroupid → name. For example, user 12 with
                // custgroupid 3 shows group 3's name. An unknown user gives id 0, which shows 默认群组
                // unless a group with id 0 exists.
                int groupId = 0;
                if (ulistDic.ContainsKey(item.userid))
                {
                    groupId = ulistDic[item.userid];
                }

                string groupName = "默认群组";
                if (utagDic.ContainsKey(groupId))
                {
                    groupName = utagDic[groupId];
                }
                // Text cells are HTML-encoded, and totals are formatted "0", so they are rounded
                // to whole numbers. Each row ends with two links to vouchershowsms.aspx that carry
                // the same userid, account and date range and differ only in vouvherType: 1 for
                // 充值详情, 2 for 扣除详情.
                strHtml += "<TR>"
                            + "<td style='padding-left:5px;'>" + Server.HtmlEncode(item.account) + "</td>"
                            + "<td>" + Server.HtmlEncode(item.serviceaccount) + "</td>"
                            + "<td>" + Server.HtmlEncode(item.financialaccount) + "</td>"
                            + "<td>" + Server.HtmlEncode(item.businessaccount) + "</td>"
                            + "<td>" + item.smsallvoucher.ToString("0") + "</td>"
                            + "<td>" + item.smsaverage + "</td>"
                            + "<td>" + item.smsallmoney.ToString("0") + "</td>"
                            + "<td>" + Server.HtmlEncode(groupName) + "</td>"
                            + "<td>";
                //充值详情
                strHtml += "<a href='vouchershowsms.aspx?showtype=sms&vouvherType=1&userid=" + item.userid + "&account=" + Server.UrlEncode(item.account) + "&starttime=" + Server.UrlEncode(starttime) + "&endtime=" + Server.UrlEncode(endtime) + "'>充值详情</a> | ";
                //扣费明细
                strHtml += "<a href='vouchershowsms.aspx?showtype=sms&vouvherType=2&userid=" + item.userid + "&account=" + Server.UrlEncode(item.account) + "&starttime=" + Server.UrlEncode(starttime) + "&endtime=" + Server.UrlEncode(endtime) + "'>扣除详情</a>";
                strHtml += "</td>"
                            + "</TR>";
            }
            // The total average is total money divided by total vouchers, not the mean of the row
            // averages. For example, rows 100/5 and 300/15 give 20/400 = 0.050. A zero voucher
            // total makes this float division yield NaN or Infinity instead of throwing.
            strHtml += "<TR>"
                        + "<td style='padding-left:5px;'>总计</td>"
                        + "<td></td>"
                        + "<td></td>"
                        + "<td></td>"
                        + "<td>" + smsallvoucher.ToString("0") + "</td>"
                        + "<td>" + (smsallmoney / smsallvoucher).ToString("0.000") + "</td>"
                        + "<td>" + smsallmoney.ToString("0") + "</td>"
                        + "<td></td>"
                        + "<td></td>"
                        + "<td></td>"
                        + "<td></td>"
                        + "</TR>";

        }
        else
        {
            // Spans 10 columns as one message cell.
            strHtml += "<TR><td colspan='10' style='padding-left:5px;'>暂无数据</td></TR>";
        }

        return strHtml;
    }

    /// <summary>
    /// Escapes single quotes for SQL string literals. For example, O'Neil becomes O''Neil. Null is
    /// returned unchanged and concatenates as an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// Maps group id to group name. A null or empty list gives an empty dictionary, and with
    /// duplicate ids the last entry wins because of indexer assignment.
    /// </summary>
    private Dictionary<int, string> getUserDic(List<Model.Custgroup> ulist)
    {
        Dictionary<int, string> utagDic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.Custgroup item in ulist)
            {
                utagDic[item.custgroupid] = item.custgroupname;
            }
        }

        return utagDic;
    }

    /// <summary>
    /// Maps userid to custgroupid, with the same null and duplicate handling as getUserDic.
    /// </summary>
    private Dictionary<int, int> getUserDics(List<Model.user> ulist)
    {
        Dictionary<int, int> utagDic = new Dictionary<int, int>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user item in ulist)
            {
                utagDic[item.userid] = item.custgroupid;
            }
        }

        return utagDic;
    }

    #region 搜索信息
    /// <summary>
    /// 起始时间
    /// </summary>
    public string starttime
    {
        // After getList, holds the defaulted start time rather than the raw request value, and the
        // detail links reuse it.
        get { return _starttime; }
        set { _starttime = value; }
    }
    /// <summary>
    /// 结束时间
    /// </summary>
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    /// <summary>
    /// 客户账户
    /// </summary>
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }  /// <summary>
       /// 客户名称
       /// </summary>
    public string company
    {
        get { return _company; }
        set { _company = value; }
    }  /// <summary>
       /// 归属客服
       /// </summary>
    public string serviceaccount
    {
        get { return _serviceaccount; }
        set { _serviceaccount = value; }
    }
    /// <summary>
    /// 归属财务
    /// </summary>
    public string financialaccount
    {
        get { return _financialaccount; }
        set { _financialaccount = value; }
    }
    /// <summary>
    /// 归属业务
    /// </summary>
    public string businessaccount
    {
        get { return _businessaccount; }
        set { _businessaccount = value; }
    }

    /// <summary>
    /// 计费方式
    /// </summary>
    public string billingtype
    {
        // getList sets this from the "serviceuserid" request field, not from a field named
        // billingtype.
        get { return _billingtype; }
        set { _billingtype = value; }
    }
    /// <summary>
    /// 客户类型
    /// </summary>
    public string accountType
    {
        get { return _accountType; }
        set { _accountType = value; }
    }

    #endregion

}
