/*
 * Builds HTML table rows of SMS and MMS recharge totals per account for a time range, and renders
 * them only on the first, non-postback load. Page_Load checks for a session user and access right
 * 31, sets u, then stores the output of getList in ViewState["countList"]. getList builds two
 * parallel WHERE fragments, one on sms-prefixed columns and one on mms-prefixed columns, using the
 * user's type and the query-string filters. It passes both to TaskBLL.GetAllVoucherCountList and
 * turns the returned records into one row each plus a totals row. getList reads u, so u must be
 * set before it runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using BLL;
using Model;
using System.Text;
using System.Collections.Generic;
using System.Web.Profile;

public partial class _parenttasksendday : Common.Base
{
    /// <summary>
    /// Session user cast in Page_Load; getList dereferences it without a null check.
    /// </summary>
    public Model.user u;
    private string _starttime;
    private string _endtime;
    private string _account;
    private string _company;
    private string _serviceaccount;
    private string _financialaccount;
    private string _businessaccount;
    private string _billingtype;
    private string _accountType;

    /// <summary>
    /// All work happens on the initial request; a postback recomputes nothing and leaves the
    /// ViewState value from the first load in place.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {

            object userinfo = this.Session["userinfo"];
            if (userinfo == null)
            { //退出 
                // With no session user, control moves to session.aspx and the request is ended, so
                // the steps that read the user do not run.
                Server.Transfer("session.aspx");
                Response.End();
            }
            //检查是否有访问权限31
            if (base.checkright(31) == false)
            {
                //无权限
                StringBuilder builder = new StringBuilder();
                // A denied user gets a deferred script that alerts and redirects to Default.aspx;
                // Response.End then stops the rest of the load.
                builder.Append("<script language='javascript' defer>");
                builder.AppendFormat("alert('{0}');", "无访问权限");
                builder.AppendFormat("location.href='{0}'", "Default.aspx");
                builder.Append("</script>");
                Response.Write(builder.ToString());
                Response.End();

            }
            // Runs before any request value below is read.
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)this.Session["userinfo"];
            string action = base.Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // The row markup is computed only here and kept under countList for the page.
            this.ViewState["countList"] = this.getList();
        }
        
    }

   

    /// <summary>
    /// These properties are filled from the request inside getList. starttime and endtime then hold
    /// the effective values, defaults included, which are reused in the detail links.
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
    /// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. O'Neil becomes
    /// O''Neil; null is returned unchanged.
    /// </summary>
    private static string SqlEscape(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// Returns table-row HTML only. Every filter is added to both fragments in the same way,
    /// differing only in the sms or mms column prefix where a column has one.
    /// </summary>
    public string getList()
    {
        string strReturn = "";
        StringBuilder strWhere = new StringBuilder();
        StringBuilder strWhereCopy = new StringBuilder();

        // Starting with " 1=1 " lets each later condition begin with " and " whatever combination
        // is added.
        strWhere.Append(" 1=1 ");
        strWhereCopy.Append(" 1=1 ");
        // Business and service users see records they operated, via smsoptuserid or mmsoptuserid,
        // and only for users assigned to them; managers see all records of their users; finance
        // and other types get no user restriction. For a business user with userid 7, the SMS
        // fragment gains " and (smsoptuserid=7) and userid in (... businessuserid=7)".
        if (u.usertype == UserType.business)
        {
            strWhere.Append("  and (smsoptuserid=").Append(u.userid).Append(") and userid in (select userid from tbl_user where businessuserid=").Append(u.userid).Append(")");
            strWhereCopy.Append("  and (mmsoptuserid=").Append(u.userid).Append(") and userid in (select userid from tbl_user where businessuserid=").Append(u.userid).Append(")");
        }
        else if (u.usertype != UserType.finance)
        {
            if (u.usertype == UserType.service)
            {
                strWhere.Append(" and (smsoptuserid=").Append(u.userid).Append(") and userid in (select userid from tbl_user where serviceuserid=").Append(u.userid).Append(")");
                strWhereCopy.Append(" and (mmsoptuserid=").Append(u.userid).Append(") and userid in (select userid from tbl_user where serviceuserid=").Append(u.userid).Append(")");
            }
            else if (u.usertype == UserType.manager)
            {
                strWhere.Append(" and userid in (select userid from tbl_user where manageruserid=").Append(u.userid).Append(")");
                strWhereCopy.Append(" and userid in (select userid from tbl_user where manageruserid=").Append(u.userid).Append(")");
            }
        }
        starttime = Request["starttime"];
        endtime = Request["endtime"];
        // With no start given, the start is midnight of the current day.
        if (string.IsNullOrEmpty(starttime))
        {
            //创建时间
            starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
        }
        strWhere.Append(" and (smscreatetime>='").Append(SqlEscape(starttime)).Append("') ");
        strWhereCopy.Append(" and (mmscreatetime>='").Append(SqlEscape(starttime)).Append("') ");

        // With no end given, the end is the current time, so the default range covers today up to
        // now.
        if (string.IsNullOrEmpty(endtime))
        {
            //创建时间
            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
        strWhere.Append(" and (smscreatetime<='").Append(SqlEscape(endtime)).Append("') ");
        strWhereCopy.Append(" and (mmscreatetime<='").Append(SqlEscape(endtime)).Append("') ");
        company = Request["company"];
        // charindex(...)>0 is a substring match, so the text matches any company containing it.
        if (!string.IsNullOrEmpty(company))
        {
            //名称
            strWhere.Append(" and (charindex('" + SqlEscape(company) + "',company)>0)");
            strWhereCopy.Append(" and (charindex('" + SqlEscape(company) + "',company)>0)");
        }
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            strWhere.Append(" and (charindex('" + SqlEscape(account) + "',account)>0)");
            strWhereCopy.Append(" and (charindex('" + SqlEscape(account) + "',account)>0)");
        }
        serviceaccount = Request["serviceaccount"];
        if (!string.IsNullOrEmpty(serviceaccount))
        {
            strWhere.Append(" and (charindex('").Append(SqlEscape(serviceaccount)).Append("',serviceaccount)>0)");
            strWhereCopy.Append(" and (charindex('").Append(SqlEscape(serviceaccount)).Append("',serviceaccount)>0)");
        }
        financialaccount = Request["financialaccount"];
        if (!string.IsNullOrEmpty(financialaccount))
        {
            strWhere.Append(" and (charindex('").Append(SqlEscape(financialaccount)).Append("',financialaccount)>0)");
            strWhereCopy.Append(" and (charindex('").Append(SqlEscape(financialaccount)).Append("',financialaccount)>0)");
        }
        businessaccount = Request["businessaccount"];
        if (!string.IsNullOrEmpty(businessaccount))
        {
            strWhere.Append(" and (charindex('").Append(SqlEscape(businessaccount)).Append("',businessaccount)>0)");
            strWhereCopy.Append(" and (charindex('").Append(SqlEscape(businessaccount)).Append("',businessaccount)>0)");
        }
        accountType = Request["accountType"];
        int accountTypeValue;
        // The filter applies only when accountType parses as an integer; other input is ignored.
        // The parsed integer is appended unquoted.
        if (int.TryParse(accountType, out accountTypeValue))
        {
            strWhere.Append(" and userid in (select userid from tbl_user where usertype=").Append(accountTypeValue).Append(") ");
            strWhereCopy.Append(" and userid in (select userid from tbl_user where usertype=").Append(accountTypeValue).Append(") ");
        }
        
        billingtype = Request["serviceuserid"];
       
        TaskBLL taskBLL = new TaskBLL();
        // The SMS-column fragment goes first and the MMS-column fragment second.
        List<Model.countvoucher> list = taskBLL.GetAllVoucherCountList(strWhere.ToString(), strWhereCopy.ToString());
        if (list != null && list.Count > 0)
        {
            //所有短彩信充值总条数、金额
            float smsvoucherall = 0;
            // Running sums across all returned records, used for the totals row.
            float smsmoneyall = 0;
            float mmsvoucherall = 0;
            float mmsmoneyall = 0;
            string mmsresult = "";
            string smsresult = "";
            foreach(Model.countvoucher item in list)
            {
                smsvoucherall += item.smsallvoucher;
                smsmoneyall += item.smsallmoney;
                mmsvoucherall += item.mmsallvoucher;
                mmsmoneyall += item.mmsallmoney;
                
                    // Each cell shows "无" when the count is zero; otherwise it shows count, money
                    // and the record's own average value.
                    if (item.mmsallvoucher == 0)
                    {
                        mmsresult = "无";
                    }
                    else
                    {
                        mmsresult = "共充值" + item.mmsallvoucher + "条/共" + item.mmsallmoney + "元/每条" + item.mmsaverage + "元";
                    }
                    if (item.smsallvoucher == 0)
                    {
                        smsresult = "无";
                    }
                    else
                    { 
                        smsresult ="共充值"+item.smsallvoucher+"条/共"+item.smsallmoney+"元/每条"+item.smsaverage+"元";
                    }

                    // Text fields are HTML-encoded. The detail link passes userid, account and the
                    // effective start and end times URL-encoded. Each row has nine cells, two of
                    // them empty.
                    strReturn += "<TR><td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(item.account) + "</td><td>" + HttpUtility.HtmlEncode(item.serviceaccount) + "</td><td>" + HttpUtility.HtmlEncode(item.financialaccount) + "</td><td>" + HttpUtility.HtmlEncode(item.businessaccount) + "</td><td>" + smsresult + "</td><td>" + mmsresult + "</td><td></td><td></td><td><a href='vouchershowsms.aspx?showtype=sms&vouvherType=1&userid=" + HttpUtility.UrlEncode(Convert.ToString(item.userid)) + "&account=" + HttpUtility.UrlEncode(item.account) + "&starttime=" + HttpUtility.UrlEncode(starttime) + "&endtime=" + HttpUtility.UrlEncode(endtime) + "'>查看详情</a></td></TR>";
                
            }
            // The overall average is recomputed from the sums rather than from the per-record
            // averages, e.g. 50 over 1000 messages gives 0.050. The > 0 check avoids dividing by
            // zero.
            if (mmsvoucherall > 0)
            {
                mmsresult = "共充值" + mmsvoucherall + "条/共" + mmsmoneyall + "元/每条" + (mmsmoneyall / mmsvoucherall).ToString("0.000") + "元";
            }
            else
            {
                mmsresult = "无";
            }
            if (smsvoucherall > 0)
            {
                smsresult = "共充值" + smsvoucherall + "条/共" + smsmoneyall + "元/每条" + (smsmoneyall / smsvoucherall).ToString("0.000") + "元";
            }
            else
            {
                smsresult = "无";
            }

            // The totals row reuses mmsresult and smsresult, which were just overwritten with the
            // summed values.
            strReturn += "<TR><td style='padding-left:5px;'>总计</td><td></td><td></td><td></td><td>" + smsresult + "</td><td>" + mmsresult + "</td><td></td><td></td><td></td></TR>";
        }
        else
        {
            // A null or empty list yields a single placeholder row spanning the nine columns.
            strReturn += "<TR><td colspan='9' style='padding-left:5px;'>暂无数据</td></TR>";
        }

        return strReturn;
    }
}
