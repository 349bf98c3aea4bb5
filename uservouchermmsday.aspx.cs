/*
 * Builds a daily MMS recharge statistics page. On first load it checks the session user and access
 * right, reads the display mode from the request, and stores an HTML table header and its rows in
 * ViewState. getList builds a SQL where-clause from the user's role and the request filters,
 * passes it to TaskBLL for either a whole-day list or a per-account list, and writes each row plus
 * a totals row. getTitle and getList branch on the same statisshowType value, so the header's
 * column count matches the rows. The public properties hold the request filters, which getList
 * fills and reads during one call.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Common;
using Model;

public partial class _uservouchermmsday : Common.Base
{
    /// <summary>
    /// Current session user, set in Page_Load before getList runs. getList reads its usertype and
    /// userid, so calling getList before this is set fails on null.
    /// </summary>
    public user u;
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
        // Everything below runs only on the first request. Postbacks rebuild nothing, so the
        // ViewState values from the first load are kept.
        if (!IsPostBack)
        {
            object user = Session["userinfo"];
            if (user == null)
            {
                // With no logged-in user, control moves to session.aspx, and Response.End stops
                // the rest of this page.
                Server.Transfer("session.aspx");
                Response.End();
            }
            // checkright comes from the Common.Base parent. When it returns false, the page writes
            // a script that shows an alert and redirects to Default.aspx, then ends the response.
            if (!checkright(39))
            {
                StringBuilder sb_error = new StringBuilder();
                sb_error.Append("<script language='javascript' defer>");
                sb_error.AppendFormat("alert('{0}');", "无访问权限");
                sb_error.AppendFormat("location.href='{0}'", "Default.aspx");
                sb_error.Append("</script>");
                Response.Write(sb_error.ToString());
                Response.End();
            }

            //处理接收的数据
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)this.Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // Any non-empty statisshowType selects the per-account view in both getTitle and
            // getList. A missing or empty value means the whole-day summary.
            statisshowType = "";
            if (!string.IsNullOrEmpty(Request["statisshowType"]))
            {
                statisshowType = Request["statisshowType"]; 
            }

            // getTitle must run after statisshowType is set, and getList after u is set, because
            // each depends on that state.
            ViewState["getTitle"] = getTitle();
            ViewState["countList"] = getList();//获取数据统计数据

        }
    }

    /// <summary>
    /// Returns five header cells for the summary view or nine for the per-account view, matching
    /// the cells getList writes for each row.
    /// </summary>
    public string getTitle()
    {
        if (string.IsNullOrEmpty(statisshowType))
        {
            return "" +
                "<th style='padding-left:5px;border-left:1px solid #C1DAD7'>统计日期</th>" +
                "<th>充值数量(条)</th>" +
                "<th>单价(元)</th>" +
                "<th>金额(元)</th>" +
                "<th>发送失败返还数量(条)</th>" +
                "";
        }
        else
        {
            return "" +
                "<th style='padding-left:5px;border-left:1px solid #C1DAD7'>客户账号</th>" +
                "<th>统计日期</th>" +
                "<th>归属客服</th>" +
                "<th>归属财务</th>" +
                "<th>归属业务</th>" +
                "<th>充值数量(条)</th>" +
                "<th>单价(元)</th>" +
                "<th>金额(元)</th>" +
                "<th>发送失败返还数量(条)</th>" +
                "";
        }
        
    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal, so a'b becomes
    /// a''b. Null is returned as is, and concatenating null into a string yields an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        if (value == null)
        {
            return value;
        }
        return value.Replace("'", "''");
    }

    public string getList()
    {
        string html = "";
        StringBuilder builder = new StringBuilder();
        // The 1=1 lets every later condition start with "and", whichever filters are present.
        builder.Append(" 1=1 ");
        // Role scoping: business, service and manager users see their own rows plus the rows of
        // users linked to them through the matching tbl_user column. Finance users get no userid
        // limit, and any other user type also falls through with none.
        if (u.usertype == UserType.business)
        {
            builder.Append("  and userid in (select userid from tbl_user where userid=" + u.userid + " or  businessuserid=" + u.userid + ")");
        }
        else if (u.usertype == UserType.finance)
        {//销售经理可以看到全部客户的数据统计结果
        }
        else if (u.usertype == UserType.service)
        {
            builder.Append(" and userid in (select userid from tbl_user where userid=" + u.userid + " or  serviceuserid=" + u.userid + ")");
        }
        else if (u.usertype == UserType.manager)//财务账号
        {
            builder.Append(" and userid in (select userid from tbl_user where userid=" + u.userid + " or  manageruserid=" + u.userid + ")");
        }
        // Missing dates default to today's date in yyyy-MM-dd, so an unfiltered request shows only
        // the current day. The clauses below append 00:00:00 and 23:59:59, so both end dates count
        // as whole, inclusive days.
        starttime = Request["starttime"];
        endtime = Request["endtime"];
        if (string.IsNullOrEmpty(starttime))
        {
            starttime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        if (string.IsNullOrEmpty(endtime))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        company = Request["company"];
        account = Request["account"];
        serviceaccount = Request["serviceaccount"];
        financialaccount = Request["financialaccount"];
        businessaccount = Request["businessaccount"];
        accountType = Request["accountType"];
        billingtype = Request["serviceuserid"];

        //充值数据查询按日期
        builder.Append(" and (mmscreatetime>='" + SqlText(starttime) + " 00:00:00') ");
        builder.Append(" and (mmscreatetime<='" + SqlText(endtime) + " 23:59:59') ");

        if (!string.IsNullOrEmpty(company))
        {
            // charindex(...)>0 is a substring test, so a partial value also matches longer values
            // that contain it.
            builder.Append(" and (charindex('" + SqlText(company) + "',company)>0)");
        }
        if (!string.IsNullOrEmpty(account))
        {
            builder.Append(" and (charindex('" + SqlText(account) + "',account)>0)");
        }
        if (!string.IsNullOrEmpty(serviceaccount))
        {
            builder.Append(" and (charindex('" + SqlText(serviceaccount) + "',serviceaccount)>0)");
        }
        if (!string.IsNullOrEmpty(financialaccount))
        {
            builder.Append(" and (charindex('" + SqlText(financialaccount) + "',financialaccount)>0)");
        }
        if (!string.IsNullOrEmpty(businessaccount))
        {
            builder.Append(" and (charindex('" + SqlText(businessaccount) + "',businessaccount)>0)");
        }
        if (!string.IsNullOrEmpty(accountType))
        {
            builder.Append(" and userid in (select userid from tbl_user where usertype='" + SqlText(accountType) + "') ");
        }

        //获取充值记录中已操作的
        builder.Append("  or (userid in (select userid from tbl_voucher where optuserid=" + u.userid + ") and mmsoptuserid=" + u.userid + "");//管理账号充值的数据
        // SQL binds "and" tighter than "or", so the clause reads as (role scope and filters) or
        // (this group). The group covers rows whose mmsoptuserid is the current user and whose
        // userid has a tbl_voucher row with the current user as optuserid. It repeats the date and
        // text filters so these rows are still limited by them.
        builder.Append(" and mmscreatetime>='" + SqlText(starttime) + " 00:00:00' ");
        builder.Append(" and mmscreatetime<='" + SqlText(endtime) + " 23:59:59' ");
        if (!string.IsNullOrEmpty(company))
        {
            builder.Append(" and (charindex('" + SqlText(company) + "',company)>0)");
        }
        if (!string.IsNullOrEmpty(account))
        {
            builder.Append(" and (charindex('" + SqlText(account) + "',account)>0)");
        }
        if (!string.IsNullOrEmpty(serviceaccount))
        {
            builder.Append(" and (charindex('" + SqlText(serviceaccount) + "',serviceaccount)>0)");
        }
        if (!string.IsNullOrEmpty(financialaccount))
        {
            builder.Append(" and (charindex('" + SqlText(financialaccount) + "',financialaccount)>0)");
        }
        if (!string.IsNullOrEmpty(businessaccount))
        {
            builder.Append(" and (charindex('" + SqlText(businessaccount) + "',businessaccount)>0)");
        }
        if (!string.IsNullOrEmpty(accountType))
        {
            builder.Append(" and userid in (select userid from tbl_user where usertype='" + SqlText(accountType) + "') ");
        }
        // Closes the parenthesis that opens the "or" group.
        builder.Append(")");
        TaskBLL bll = new TaskBLL();//彩信数据查询
        // Running sums of voucher counts and money, used only by the totals row.
        float allnumber = 0; float allmoney = 0;
        if (string.IsNullOrEmpty(statisshowType))
        {
            List<Model.countvoucher> list = bll.GetMmsDayWholeVoucherStatisList(builder.ToString());
            if (list != null && list.Count > 0)//查询彩信统计数据，客户使用，按日统计
            {
                foreach (var item in list)
                {
                    allnumber += item.mmsallvoucher;
                    allmoney += item.mmsallmoney;
                    html = html + "<TR><td style='padding-left:5px;'>" + item.statistime +
                        "</td><td>" + item.mmsallvoucher + "</td>" +
                        "<td>" + item.mmsaverage + "</td><td>" + item.mmsallmoney + "</td><td></td></TR>";
                }
                // The totals price is a weighted average, total money divided by total count. For
                // example, days of 100 vouchers for 20 and 300 vouchers for 60 give 400 and 80,
                // shown as 0.200.
                html = html + "<TR><td style='padding-left:5px;'>总计</td><td>" + allnumber +
                    "</td><td>" + (allmoney / allnumber).ToString("0.000") +
                    "</td><td>" + allmoney + "</td><td></td></TR>";
            }
            else
            {
                // colspan 10 is wider than either header, so the same empty-result row fits both
                // views.
                html = html + "<TR><td colspan='10' style='padding-left:5px;'>暂无数据</td></TR>";
            }
        }
        else
        {
            // The per-account view calls a different TaskBLL method with the same where-clause.
            // Account name fields are HTML-encoded before output, and counts and money are shown
            // with no decimals, unlike in the summary view.
            List<Model.countvoucher> list = bll.GetMmsDayUnitVoucherStatisList(builder.ToString());
            if (list != null && list.Count > 0)//查询彩统计数据，分账号显示
            {
                foreach (var item in list)
                {
                    allnumber += item.mmsallvoucher;
                    allmoney += item.mmsallmoney;
                    html = html + "<TR><td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(item.account) +
                        "</td><td>" + item.statistime +
                        "</td><td>" + HttpUtility.HtmlEncode(item.serviceaccount) +
                        "</td><td>" + HttpUtility.HtmlEncode(item.financialaccount) +
                        "</td><td>" + HttpUtility.HtmlEncode(item.businessaccount) +
                        "</td><td>" + item.mmsallvoucher.ToString("0") +
                        "</td><td>" + item.mmsaverage +
                        "</td><td>" + item.mmsallmoney.ToString("0") +
                        "</td><td></td></TR>";
                }
                // Four empty cells after the label cover the date and the three owner columns, so
                // the total count lines up under the count column.
                html = html + "<TR><td style='padding-left:5px;'>总计</td><td></td><td></td><td></td><td></td><td>" + allnumber.ToString("0") +
                    "</td><td>" + (allmoney / allnumber).ToString("0.000") +
                    "</td><td>" + allmoney.ToString("0") +
                    "</td><td></td></TR>";
            }
            else
            {
                html = html + "<TR><td colspan='10' style='padding-left:5px;'>暂无数据</td></TR>";
            }
        }
        
        return html;
    }

    /// <summary>
    /// Plain backing-field properties. getList overwrites the filter properties from the request on
    /// every call.
    /// </summary>
    public string starttime
    {
        get
        {
            return _starttime;
        }
        set
        {
            _starttime = value;
        }
    }

    public string endtime
    {
        get
        {
            return _endtime;
        }
        set
        {
            _endtime = value;
        }
    }

    public string account
    {
        get
        {
            return _account;
        }
        set
        {
            _account = value;
        }
    }
    
    public string company
    {
        get
        {
            return _company;
        }
        set
        {
            _company = value;
        }
    }

    public string serviceaccount
    {
        get
        {
            return _serviceaccount;
        }
        set
        {
            _serviceaccount = value;
        }
    }

    public string financialaccount
    {
        get
        {
            return _financialaccount;
        }
        set
        {
            _financialaccount = value;
        }
    }

    public string businessaccount
    {
        get
        {
            return _businessaccount;
        }
        set
        {
            _businessaccount = value;
        }
    }

    public string billingtype
    {
        get
        {
            return _billingtype;
        }
        set
        {
            _billingtype = value;
        }
    }

    public string accountType
    {
        get
        {
            return _accountType;
        }
        set
        {
            _accountType = value;
        }
    }

    /// <summary>
    /// Set only in Page_Load and read by getTitle and getList to choose the view.
    /// </summary>
    public string statisshowType
    {
        get
        {
            return _statisshowType;
        }
        set
        {
            _statisshowType = value;
        }
    }
}
