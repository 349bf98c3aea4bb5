/*
 * Builds a day-by-day table of SMS and MMS recharge statistics as HTML header and row strings. On
 * the first request, Page_Load checks the session user and an access right, reads the display
 * mode, then calls getTitle and getList and stores both strings in ViewState. getList turns
 * request values into two SQL where-clauses, one on SMS columns and one on MMS columns, scoped by
 * the signed-in user's type. It hands both clauses to TaskBLL and turns the returned rows into
 * table rows plus a totals row. statisshowType picks both the header and the row layout, so it
 * must be set before either call.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;
using System.Data.SqlClient;
using BLL;
using Model;
using Velrotix.Framework.Enum;
using Common;
using System.Collections.Generic;
public partial class _uservoucherday : Base,System.Web.SessionState.IRequiresSessionState
{ 
    /// <summary>
    /// u starts as an empty user and is replaced with the session user in Page_Load. getList reads
    /// its usertype and userid, so calling getList before that assignment would build filters for
    /// the empty user.
    /// </summary>
    public user u = new Model.user();
	/// <summary>
	/// Backing fields for the public properties at the end of the class. Each starts empty, and
	/// getList overwrites most of them from the request.
	/// </summary>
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
    protected void Page_Load(object sender, EventArgs e)
    {
        // Work is done only on the first request. On postbacks nothing is rebuilt, and the strings
        // saved in ViewState travel with the page.
        if (!IsPostBack)
        {
                object o = Session["userinfo"];
                if (o == null)
                {

                    // With no user in session, the request moves to session.aspx and no statistics
                    // are built.
                    Server.Transfer("session.aspx");
                    Response.End();


                }

                else
            {

                      // checkright comes from Base. When it returns false for 37, the page writes
                      // an alert script that redirects to Default.aspx and ends the response, so
                      // nothing below runs.
                      if (!checkright(37))
                      {

                          StringBuilder script = new StringBuilder();
                          script.Append("<script language='javascript' defer>");
                          script.AppendFormat("alert('{0}');", "无访问权限");
                          script.AppendFormat("location.href='{0}'", "Default.aspx");
                          script.Append("</script>");
                          Response.Write(script.ToString());
                          Response.End();
                          return;

                      }


                      DataSecurity.ProcessRequest();
                // The cast relies on the session value being a Model.user. It is assigned here,
                // after the right check, because getList depends on it.
                u = (Model.user)Session["userinfo"];
                string action = Request["action"];


                if (string.IsNullOrEmpty(action))
                {
                    action = "";
                }

                // Any non-empty statisshowType, whatever its value, switches to the per-account
                // layout. An empty or missing value keeps the per-day layout.
                statisshowType = "";

                if (!string.IsNullOrEmpty(Request["statisshowType"]))
                {
                    statisshowType = Request["statisshowType"];
                }

                 // getTitle and getList both read statisshowType, so it has to be assigned above
                 // these calls.
                 ViewState["getTitle"] = getTitle();
                 ViewState["countList"] = getList();
             
            
            }

           
        }
    }


    /// <summary>
    /// Returns only the header cells. The per-day form has four columns and the per-account form
    /// has eight, matching the cells each row from getList writes.
    /// </summary>
    public string getTitle()
    {

        String titleHtml = "";

        if (string.IsNullOrEmpty(statisshowType))
        {

            titleHtml = "<th style='padding-left:5px;border-left:1px solid #C1DAD7'>统计日期</th><th>短信充值情况</th><th>彩信充值情况</th><th>发送失败返还数量</th>";

        }
        else
        {
            titleHtml = "<th style='padding-left:5px;border-left:1px solid #C1DAD7'>客户账号</th><th>统计日期</th><th>归属客服</th><th>归属财务</th><th>归属业务</th><th>短信充值情况</th><th>彩信充值情况</th><th>发送失败返还数量</th>";

        }

        return titleHtml;

    }


    /// <summary>
    /// Builds two where-clauses in step. Despite its name, sbsms filters MMS columns
    /// (mmscreatetime, mmsoptuserid), while sb filters SMS columns. Each clause starts with 1=1 so
    /// every later condition can begin with and. The result is the concatenated row HTML, or a
    /// single no-data row when the list is null or empty.
    /// </summary>
    public string getList()
    {

        string result = "";
        StringBuilder sb = new StringBuilder();
        StringBuilder sbsms = new StringBuilder();
        sb.Append(" 1=1 ");
        sbsms.Append(" 1=1 ");

        // User type decides the scope. operate sees its own id plus users with it as
        // businessuserid; customerservice uses serviceuserid and manageadmin uses manageruserid.
        // admin and any other type get no user restriction.
        if (u.usertype == (int)sysUserType.operate)
        {
            sb.Append("  and userid in (select userid from tbl_user where userid=").Append(u.userid).Append(" or  businessuserid=").Append(u.userid).Append(")");
            sbsms.Append("  and userid in (select userid from tbl_user where userid=").Append(u.userid).Append(" or  businessuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == (int)sysUserType.admin)
        {

        }
        else if (u.usertype == (int)sysUserType.customerservice)
        {
            sb.Append(" and userid in (select userid from tbl_user where userid=").Append(u.userid).Append(" or  serviceuserid=").Append(u.userid).Append(")");
            sbsms.Append(" and userid in (select userid from tbl_user where userid=").Append(u.userid).Append(" or  serviceuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype == (int)sysUserType.manageadmin)
        {

            sb.Append(" and userid in (select userid from tbl_user where userid=").Append(u.userid).Append(" or  manageruserid=").Append(u.userid).Append(")");
            sbsms.Append(" and userid in (select userid from tbl_user where userid=").Append(u.userid).Append(" or  manageruserid=").Append(u.userid).Append(")");
        }

        // The values are written to the page properties, so after this call they hold what this
        // request sent.
        starttime = Request["starttime"];
        endtime = Request["endtime"];

        // Missing dates default to today, so with no input the range runs from today 00:00:00 to
        // today 23:59:59.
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
        // Dates go into the SQL as text in whatever form the request gave, with only quotes
        // doubled by SqlText. A value in yyyy-MM-dd form becomes 'yyyy-MM-dd 00:00:00'.
        string txtsms = "(smscreatetime>='" + SqlText(starttime) + " 00:00:00') ";   
        string txtmms ="(mmscreatetime>='" + SqlText(starttime) + " 00:00:00') ";

        sb.Append(" and ").Append(txtsms);
        sbsms.Append(" and ").Append(txtmms);

        string txtsmse = "(smscreatetime<='" + SqlText(endtime) + " 23:59:59') ";
        string txtmmse = "(mmscreatetime<='" + SqlText(endtime) + " 23:59:59') ";
        sb.Append(" and ").Append(txtsmse);
        sbsms.Append(" and ").Append(txtmmse);

        billingtype = Request["serviceuserid"];

        int accountTypeValue = 0;
        // accountType is used only when it parses as an int. For example, "2" adds usertype=2,
        // while "abc" or an empty value adds nothing.
        bool hasAccountType = !string.IsNullOrEmpty(accountType) && int.TryParse(accountType, out accountTypeValue);
        if (!hasAccountType)
        {
            accountTypeValue = 0;
        }

        if (!string.IsNullOrEmpty(company))
        {
            // charindex(...)>0 is a substring test, so a company filter of abc matches any company
            // name containing abc.
            sb.Append(" and (charindex('").Append(SqlText(company)).Append("',company)>0)");
            sbsms.Append(" and (charindex('").Append(SqlText(company)).Append("',company)>0)");
        }

        if (!string.IsNullOrEmpty(account))
        {
            sb.Append(" and (charindex('").Append(SqlText(account)).Append("',account)>0)");
            sbsms.Append(" and (charindex('").Append(SqlText(account)).Append("',account)>0)");
        }

        if (!string.IsNullOrEmpty(serviceaccount))
        {
            sb.Append(" and (charindex('").Append(SqlText(serviceaccount)).Append("',serviceaccount)>0)");
            sbsms.Append(" and (charindex('").Append(SqlText(serviceaccount)).Append("',serviceaccount)>0)");

        }
        if (!string.IsNullOrEmpty(financialaccount))
        {
            sb.Append(" and (charindex('").Append(SqlText(financialaccount)).Append("',financialaccount)>0)");
            sbsms.Append(" and (charindex('").Append(SqlText(financialaccount)).Append("',financialaccount)>0)");

        }

        if (!string.IsNullOrEmpty(businessaccount))
        {
            sb.Append(" and (charindex('").Append(SqlText(businessaccount)).Append("',businessaccount)>0)");
            sbsms.Append(" and (charindex('").Append(SqlText(businessaccount)).Append("',businessaccount)>0)");
        }

        if (hasAccountType)
        {
            sb.Append(" and userid in (select userid from tbl_user where usertype=").Append(accountTypeValue).Append(") ");
            sbsms.Append(" and userid in (select userid from tbl_user where usertype=").Append(accountTypeValue).Append(") ");
        }




        //拼接--操作人员充值的记录列表
        sb.Append("  or (userid in (select userid from tbl_voucher where optuserid=").Append(u.userid).Append(") and smsoptuserid=").Append(u.userid).Append(" ");
        // The inner alternative repeats the date and text filters, so a change to one filter list
        // has to be made in both places for both SMS and MMS. Here, as in the first alternative,
        // the dates get 00:00:00 and 23:59:59.
        sb.Append(" and smscreatetime>='").Append(SqlText(starttime)).Append(" 00:00:00'");
        sb.Append(" and smscreatetime<='").Append(SqlText(endtime)).Append(" 23:59:59' ");
        // The second alternative is joined with or, and there are no brackets around the first
        // group. SQL therefore evaluates and before or: a row passes if it meets every earlier
        // condition, or if it meets this bracketed group. The group covers users recharged by this
        // operator in tbl_voucher whose mmsoptuserid is the operator.
        sbsms.Append("  or (userid in (select userid from tbl_voucher where optuserid=").Append(u.userid).Append(") and mmsoptuserid=").Append(u.userid).Append("");
        sbsms.Append(" and mmscreatetime>='").Append(SqlText(starttime)).Append(" 00:00:00' ");
        sbsms.Append(" and mmscreatetime<='").Append(SqlText(endtime)).Append(" 23:59:59' ");
        if (!string.IsNullOrEmpty(company))
        {
            sb.Append(" and (charindex('").Append(SqlText(company)).Append("',company)>0)");
            sbsms.Append(" and (charindex('").Append(SqlText(company)).Append("',company)>0)");
        }

        if (!string.IsNullOrEmpty(account))
        {
            sb.Append(" and (charindex('").Append(SqlText(account)).Append("',account)>0)");
            sbsms.Append(" and (charindex('").Append(SqlText(account)).Append("',account)>0)");
        }




        if (!string.IsNullOrEmpty(serviceaccount))
        {
            sb.Append(" and (charindex('").Append(SqlText(serviceaccount)).Append("',serviceaccount)>0)");
            sbsms.Append(" and (charindex('").Append(SqlText(serviceaccount)).Append("',serviceaccount)>0)");

        }
        if (!string.IsNullOrEmpty(financialaccount))
        {
            sb.Append(" and (charindex('").Append(SqlText(financialaccount)).Append("',financialaccount)>0)");
            sbsms.Append(" and (charindex('").Append(SqlText(financialaccount)).Append("',financialaccount)>0)");

        }

        if (!string.IsNullOrEmpty(businessaccount))
        {
            sb.Append(" and (charindex('").Append(SqlText(businessaccount)).Append("',businessaccount)>0)");
            sbsms.Append(" and (charindex('").Append(SqlText(businessaccount)).Append("',businessaccount)>0)");
        }

        if (hasAccountType)
        {
            sb.Append(" and userid in (select userid from tbl_user where usertype=").Append(accountTypeValue).Append(") ");
            sbsms.Append(" and userid in (select userid from tbl_user where usertype=").Append(accountTypeValue).Append(") ");


        }

        // Closes the bracket opened by the or alternative in each clause. Removing either close
        // would leave the SQL unbalanced.
        sb.Append(")");
        sbsms.Append(")");


        //用户账户查询结果
        BLL.TaskBLL tbll = new BLL.TaskBLL();

        // Running totals over all returned rows, used only for the closing totals row.
        float allvoucher = 0;
        float allmoney = 0;
        float mmsallvoucher = 0;
        float mmsallmoney = 0;

        string mmsaverage = "";
        string smsaverage = "";

        if (string.IsNullOrEmpty(statisshowType))
        {

             List<countvoucher> volist2 = new List<countvoucher>();
             // GetAllDayWholeVoucherStatisList takes the SMS clause first and the MMS clause
             // second. Its result replaces the empty list created above.
             volist2 = tbll.GetAllDayWholeVoucherStatisList(sb.ToString(), sbsms.ToString());


            if (volist2 != null && volist2.Count > 0)
            {

                foreach (countvoucher cov in volist2)
                {

                    allvoucher += cov.smsallvoucher;
                    allmoney += cov.smsallmoney;
                    mmsallvoucher += cov.mmsallvoucher;
                    mmsallmoney += cov.mmsallmoney;

                    // A row with a zero MMS count shows the placeholder text instead of count,
                    // amount and average. Otherwise the row's own mmsaverage is printed as
                    // returned, while counts and amounts are rounded with ToString("0"), e.g.
                    // 1234.6 shows as 1235.
                    if (cov.mmsallvoucher == 0)
                    {
                        mmsaverage = "无";
                    }
                    else
                    {
                        mmsaverage = "共充值" + cov.mmsallvoucher.ToString("0") + "条/共" + cov.mmsallmoney.ToString("0") + "元/每条" + cov.mmsaverage + "元";
                    }

                    if (cov.smsallvoucher == 0)
                    {
                        smsaverage = "无";
                    }
                    else
                    {
                        smsaverage = "共充值" + cov.smsallvoucher.ToString("0") + "条/共" + cov.smsallmoney.ToString("0") + "元/每条" + cov.smsaverage + "元";
                    }

                    result +=
                                    "<TR><td style='padding-left:5px;'>" + cov.statistime + "</td><td>" + smsaverage + "</td><td>" + mmsaverage + "</td><td></td></TR>";

                }

                if (mmsallvoucher > 0)
                {
                    // The total average is recomputed from the sums rather than by averaging row
                    // averages. For example, 1000 items for 50 gives 50/1000 = 0.050 with three
                    // decimals. The > 0 test keeps the division from running on zero.
                    mmsaverage = "共充值" + mmsallvoucher.ToString("0") + "条/共" + mmsallmoney.ToString("0") + "元/每条" + (mmsallmoney / mmsallvoucher).ToString("0.000") + "元";
                }
                else
                {
                    mmsaverage = "无";
                }


                if (allvoucher > 0)
                {
                    smsaverage = "共充值" + allvoucher.ToString("0") + "条/共" + allmoney.ToString("0") + "元/每条" + (allmoney / allvoucher).ToString("0.000") + "元";
                }
                else
                {
                    smsaverage = "无";
                }

                result +=
                                    "<TR><td style='padding-left:5px;'>总计</td><td>" + smsaverage + "</td><td>" + mmsaverage + "</td><td></td></TR>";
            }
            else
            {
                // colspan 10 spans more than the four header cells, so the message fills the row.
                result += "<TR><td colspan='10' style='padding-left:5px;'>暂无数据</td></TR>";
            }

        }
        else
        {
            List<countvoucher> volist22 = new List<countvoucher>();
            // The per-account list gets the same two clauses, SMS first and MMS second. Each row
            // carries account and staff names as well as the daily figures.
            volist22 = tbll.GetAllDayUnitVoucherStatisList(sb.ToString(), sbsms.ToString());


            if (volist22 != null && volist22.Count > 0)
            {

                foreach (countvoucher cov in volist22)
                {

                    allvoucher += cov.smsallvoucher;
                    allmoney += cov.smsallmoney;
                    mmsallvoucher += cov.mmsallvoucher;
                    mmsallmoney += cov.mmsallmoney;

                    if (cov.mmsallvoucher == 0)
                    {
                        mmsaverage = "无";
                    }
                    else
                    {
                        // In this layout the per-row counts and amounts use default float
                        // formatting, not ToString("0"), so fractions can appear. The totals row
                        // below rounds the SMS figures but not the MMS ones.
                        mmsaverage = "共充值" + cov.mmsallvoucher + "条/共" + cov.mmsallmoney + "元/每条" + cov.mmsaverage + "元";
                    }

                    if (cov.smsallvoucher == 0)
                    {
                        smsaverage = "无";
                    }
                    else
                    {
                        smsaverage = "共充值" + cov.smsallvoucher + "条/共" + cov.smsallmoney + "元/每条" + cov.smsaverage + "元";
                    }

                    // Account and staff names from the data are HTML-encoded here. statistime and
                    // the average strings are inserted as they are.
                    result +=
                                    "<TR><td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(cov.account) + "</td><td>" + cov.statistime + "</td><td>" + HttpUtility.HtmlEncode(cov.serviceaccount) + "</td><td>" + HttpUtility.HtmlEncode(cov.financialaccount) + "</td><td>" + HttpUtility.HtmlEncode(cov.businessaccount) + "</td><td>" + smsaverage + "</td><td>" + mmsaverage + "</td><td></td></TR>";

                }

                if (mmsallvoucher > 0)
                {
                    mmsaverage = "共充值" + mmsallvoucher + "条/共" + mmsallmoney + "元/每条" + (mmsallmoney / mmsallvoucher).ToString("0.000") + "元";
                }
                else
                {
                    mmsaverage = "无";
                }

                if (allvoucher > 0)
                {
                    smsaverage = "共充值" + allvoucher.ToString("0") + "条/共" + allmoney.ToString("0") + "元/每条" + (allmoney / allvoucher).ToString("0.000") + "元";
                }
                else
                {
                    smsaverage = "无";
                }

                // Four empty cells after the label keep the totals under the SMS and MMS columns
                // of the eight-column header.
                result +=
                                    "<TR><td style='padding-left:5px;'>总计</td><td></td><td></td><td></td><td></td><td>" + smsaverage + "</td><td>" + mmsaverage + "</td><td></td></TR>";
            }
            else
            {
                result += "<TR><td colspan='10' style='padding-left:5px;'>暂无数据</td></TR>";
            }


        }

        return result;
    }

    /// <summary>
    /// Doubles single quotes so a value stays inside its quoted SQL literal, e.g. a'b becomes a''b;
    /// null becomes an empty string. getList applies it to every text value it puts between quotes,
    /// while numeric ids are appended unquoted.
    /// </summary>
    private static string SqlText(string value)
    {

        return value == null ? "" : value.Replace("'", "''");

    }

    /// <summary>
    /// getList sets starttime and endtime, defaulting each to today, so after it runs they are
    /// never empty.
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
    /// Set in Page_Load from the request. An empty value means the per-day layout in both getTitle
    /// and getList.
    /// </summary>
    public string statisshowType
    {

        get { return _statisshowType; }
        set { _statisshowType = value; }

    }
}
