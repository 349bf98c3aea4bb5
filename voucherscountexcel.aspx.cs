/*
 * Builds a CSV download of per-customer SMS and MMS voucher totals for the signed-in user. On the
 * first request, Page_Load requires a user in session and then calls getList. getList builds a SQL
 * WHERE clause from the user's role and the request's filters, and asks VoucherBLL for totals
 * grouped by userid. CreateExcel writes a header line and one line per customer, turning user ids
 * into account names, then ends the response. The public properties hold the filter values read
 * during getList.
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
using BLL;
using System.Collections.Generic;
using System.Text;


public partial class excel_voucherscountexcel : Base
{
    /// <summary>
    /// Set from Session["userinfo"] in Page_Load; getList reads usertype and userid from it, so it
    /// must be set before getList runs.
    /// </summary>
    public user u;
    private string _vouchertype = "";

    public string vouchertype
    {
        get { return _vouchertype; }
        set { _vouchertype = value; }
    }
    /// <summary>
    /// Filled in getList from the "page" request value, which falls back to 1 when missing or not a
    /// number.
    /// </summary>
    private int pageIndex = 1;
    private string _table = "";

    public string table
    {
        get { return _table; }
        set { _table = value; }
    }
    private string _month = "";

    public string month
    {
        get { return _month; }
        set { _month = value; }
    }

    private string _status = "";

    public string status
    {
        get { return _status; }
        set { _status = value; }
    }

    private string _account = "";

    public string account
    {
        get { return _account; }
        set { _account = value; }
    }

    private string _mobile = "";

    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }

    private string _endtime = "";

    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    private string _starttime = "";

    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    private string _userid = "";

    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
    }

    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    private string _pageStr = "";

    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    private int recordCount;
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    private string _operaccount;

    public string operaccount
    {
        get { return _operaccount; }
        set { _operaccount = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // With no user in session the request is transferred to the session page, so the code
            // below never runs with a null user.
            object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            string action = Request["action"];
            getList();
        }
    }

    /// <summary>
    /// Doubles each single quote so the value stays inside a quoted SQL literal, e.g. O'Neil
    /// becomes O''Neil; null is returned as null.
    /// </summary>
    private static string SafeSql(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    public void getList()
    {
        string[] titles = new string[] {"消费客户", "短信充值(条)", "短信消费(条)", "短信扣费(条)","短信失败返还(条)","彩信充值(条)", "彩信消费(条)", "彩信扣费(条)" ,"彩信失败返还(条)"};
        // "1=1" lets every later condition start with " and ", and voucher<>0 leaves out records
        // with a zero amount.
        string where = " 1=1 and voucher<>0 ";
        // Business, service and manager users only see operations on customers whose matching
        // tbl_user column holds their own userid; finance users and any other type get no role
        // condition.
        if (u.usertype == UserType.business)
        {
            where += " and optuserid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
        }
        else if (u.usertype == UserType.service)
        {
            where += " and optuserid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            where += " and optuserid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        // charindex matches the account text anywhere inside the account column, so "abc" also
        // matches "xabcx".
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            where += " and userid in (select userid from tbl_user where charindex('" + SafeSql(account) + "',account)>0)";
        }
        operaccount = Request["operaccount"];
        if (!string.IsNullOrEmpty(operaccount))
        {
            where += " and optuserid in (select userid from tbl_user where account like '%" + SafeSql(operaccount) + "%')";
        }
        string company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            where += " and userid in (select userid from tbl_user where charindex('" + SafeSql(company) + "',company)>0)";
        }
        vouchertype = Request["vouchertype"];
        if (!string.IsNullOrEmpty(vouchertype))
        {
            where += " and vouchertype='" + SafeSql(vouchertype) + "'";
        }
        string ismms = Request["ismms"];
        if (!string.IsNullOrEmpty(ismms))
        {
            where += " and ismms='" + SafeSql(ismms) + "'";
        }
        starttime = Request["starttime"];
        endtime = Request["endtime"];
        // When no start time is given it defaults to midnight today, and the end time defaults to
        // the current moment, so a bare request exports today's data.
        if (string.IsNullOrEmpty(starttime))
        {
            starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
        }
        where += " and createTime>='" + SafeSql(starttime) + "'";
        if (string.IsNullOrEmpty(endtime))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
        where += " and createTime<='" + SafeSql(endtime) + "'";
        where += "  or (optuserid=" + u.userid + " and voucher<>0";
        // This continues the OR group opened on the line above, which adds records the current
        // user operated on. It repeats the same filters and time window but leaves out the role
        // condition. Because AND binds tighter than OR, the clause reads (role AND filters AND
        // window) OR (own records AND filters AND window), and the closing parenthesis comes with
        // the end-time bound.
        if (!string.IsNullOrEmpty(vouchertype))
        {
            where += " and vouchertype='" + SafeSql(vouchertype) + "'";
        }
        if (!string.IsNullOrEmpty(company))
        {
            where += " and userid in (select userid from tbl_user where charindex('" + SafeSql(company) + "',company)>0)";
        }
        if (!string.IsNullOrEmpty(ismms))
        {
            where += " and ismms='" + SafeSql(ismms) + "'";
        }
        if (!string.IsNullOrEmpty(account))
        {
            where += " and userid in (select userid from tbl_user where charindex('" + SafeSql(account) + "',account)>0)";
        }
        if (!string.IsNullOrEmpty(operaccount))
        {
            where += " and optuserid in (select userid from tbl_user where account like '%" + SafeSql(operaccount) + "%')";
        }
        where += " and createTime>='" + SafeSql(starttime) + "'";
        where += " and createTime<='" + SafeSql(endtime) + "')";
        UserBLL ubll = new UserBLL();
        // An empty field list and a group of "userid" are passed to getVouchersCount along with
        // the clause.
        string fileds = "";
        string group = "userid";
        VoucherBLL vbll = new VoucherBLL();
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<vouchersstatis> statusList = vbll.getVouchersCount(where, fileds, group);
        // The timestamp in the file name uses "hh", a 12-hour clock, followed by four
        // fraction-of-second digits.
        CreateExcel(statusList, titles, "vouchersstatis" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
    }

    /// <summary>
    /// 数据导出到Excel
    /// </summary>
    /// <param name="statusList">传入的数据集</param>
    /// <param name="title">保存到Excel的列名（列数必须和数据集的数据一致）</param>
    /// <param name="FileName">打印的Excel文件名</param>
    public void CreateExcel(List<vouchersstatis> statusList, string[] title, string FileName)
    {
        System.Web.HttpResponse resp = this.Page.Response;
        resp.ContentType = "text/csv";
        // GB2312 is used so the Chinese column titles can be read when the CSV is opened.
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

        string columnTitle = "";
        string ColumnText = "";
        // Joins the titles with commas and ends the last one with a newline. The nine titles give
        // nine columns, matching the account plus eight amounts in each data line.
        for (int i = 0; i < title.Length; i++)
        {
            if (i == title.Length - 1)
            {
                columnTitle += title[i] + "\n";
            }
            else
            {
                columnTitle += title[i] + ",";
            }
        }
        resp.Write(columnTitle);
        if (statusList != null && statusList.Count > 0)
        {
            // Loads every user once, so each row's account is found in the dictionary rather than
            // by a query per row.
            List<user> ulist = new UserBLL().GetModelList(" 1=1 ");
            Dictionary<int, string> userdic = getuseraccountdic(ulist);
            foreach (vouchersstatis status in statusList)
            {
                string account = "";
                // Rows whose userid has no matching user are left out of the file.
                if (userdic.ContainsKey(status.userid))
                {
                    account = userdic[status.userid];
                    // Math.Abs writes every amount without its sign, so a stored -500 appears as
                    // 500. ColumnText is written and cleared each time, so each line is sent on
                    // its own.
                    ColumnText += account + "," + Math.Abs(status.smsrechargvoucher) + "," + Math.Abs(status.smsconsumvoucher) + "," + Math.Abs(status.smschargebackvoucher) + "," + Math.Abs(status.smsfailurereturnvoucher) + "," + Math.Abs(status.mmsrechargvoucher) + "," + Math.Abs(status.mmsconsumvoucher) + "," + Math.Abs(status.mmschargebackvoucher) + "," + Math.Abs(status.mmsfailurereturnvoucher) + "\n";
                    resp.Write(ColumnText); ColumnText = "";
                }
            }
        }
        // Ending the response stops the page markup from being added after the CSV content.
        resp.End();
    }

    /// <summary>
    /// 根据用户列表得到用户id对应姓名的字典
    /// </summary>
    public Dictionary<int, string> getUserdic(List<user> ulist)
    {
        // Maps userid to realname; if a userid appears twice, the later user's name replaces the
        // earlier one. An empty or null list gives an empty dictionary.
        Dictionary<int, string> userdic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user u in ulist)
            {
                userdic[u.userid] = u.realname;
            }
        }
        return userdic;
    }

    /// <summary>
    /// 根据用户列表得到用户id对应账号的字典
    /// </summary>
    public Dictionary<int, string> getuseraccountdic(List<user> ulist)
    {
        // Same as getUserdic but maps userid to account; CreateExcel uses this one for the first
        // column.
        Dictionary<int, string> userdic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user u in ulist)
            {
                userdic[u.userid] = u.account;
            }
        }
        return userdic;
    }
}
