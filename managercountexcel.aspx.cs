/*
 * Exports per-salesperson, per-interface SMS statistics as a CSV download. On the first request,
 * Page_Load checks the session and right 281, then calls getList. getList builds a SQL filter
 * string from the user's type and the starttime, endtime, account and company request values,
 * fetches summed rows through SmsTaskStatBLL and passes them to CreateExcel. CreateExcel writes a
 * header line, one line per row with names looked up in dictionaries from the three get...Dic
 * helpers, and a total line, then ends the response. getList depends on the field u, which
 * Page_Load sets from the session first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;

public partial class excel_managercountexcel : Common.Base
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            #region 权限验证
            // When no user is in the session, the request is transferred to the session page and
            // none of the export runs.
            object userInfo = Session["userinfo"];
            if (userInfo == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }

            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];

            // Without right 281, a script that alerts and redirects to Default.aspx is written,
            // and Response.End stops the request before getList can produce a file.
            if (!checkright(281))
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("<script language='javascript' defer>");
                builder.AppendFormat("alert('{0}');", "无访问权限");
                builder.AppendFormat("location.href='{0}'", "Default.aspx");
                builder.Append("</script>");
                Response.Write(builder.ToString());
                Response.End();
            }
            #endregion

            string action = Request["action"];

            // The export is produced only on the initial GET, never on postback.
            getList();
        }
    }



    public void getList()
    {
        string[] titleList = { "业务员账号","联系人","接口名称", "提交数量(条)", "计费数(条)", "未知数量(条)", "成功数量(条)", "提交失败(条)", "发送失败(条)", "其他数量(条)"};

        // This is the join condition between the stat table m and the user table n; every later
        // clause is appended with a leading " and ".
        string strwhere = " 1=1  and m.userid=n.userid";
        BLL.UserBLL ubll = new BLL.UserBLL();
        // Business, service and manager users see only customers whose matching owner column
        // equals their own userid. Finance and any other type add no clause, so they get every
        // customer.
        if (u.usertype == Common.UserType.business)
        {
            strwhere = strwhere + " and m.userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.service)
        {
            strwhere = strwhere + " and m.userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.finance)
        {

        }
        else if (u.usertype == Common.UserType.manager)
        {
            strwhere = strwhere + " and m.userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }

        starttime = Request["starttime"];
        endtime = Request["endtime"];
        // A missing date defaults to today, so with no parameters the file covers only the current
        // day.
        if (string.IsNullOrEmpty(starttime))
        {
            starttime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        if (string.IsNullOrEmpty(endtime))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        // After normalizing, both values are yyyy-MM-dd strings, which is the form concatenated
        // into the time-range clauses below.
        starttime = NormalizeDate(starttime);
        endtime = NormalizeDate(endtime);
        // The bounds span whole days inclusively, from 00:00:00 of the start date to 23:59:59 of
        // the end date.
        strwhere = strwhere + " and m.StatTime>='" + starttime + " 00:00:00'";
        strwhere = strwhere + " and m.StatTime<='" + endtime + " 23:59:59'";
        string account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            // Both filters match the salesperson (n.businessuserid), by account or by realname.
            // Single quotes are doubled before embedding. When both are given, both must match.
            strwhere = strwhere + " and n.businessuserid in (select userid from tbl_user where account = '" + account.Replace("'", "''") + "')";
        }
        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            strwhere = strwhere + " and n.businessuserid in (select userid from tbl_user where realname = '" + company.Replace("'", "''") + "')";
        }

        BLL.SmsTaskStatBLL bll = new BLL.SmsTaskStatBLL();
        // The column list aliases n.businessuserid as userid, so each model's UserID is the
        // salesperson's id, which CreateExcel turns into names.
        List<Model.SmsTaskStat> list = bll.GetSumManagerModelList(strwhere, "n.businessuserid as userid,m.interfaceid");
        CreateExcel(list, titleList, "managercount" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
    }

    /// <summary>
    /// The value is parsed with the invariant culture first, then with the current culture. Any
    /// parseable input is rewritten as zero-padded yyyy-MM-dd, and unparseable text falls back to
    /// today's date.
    /// </summary>
    private static string NormalizeDate(string value)
    {
        DateTime date;
        if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
            || DateTime.TryParse(value, out date))
        {
            return date.ToString("yyyy-MM-dd");
        }
        return DateTime.Now.ToString("yyyy-MM-dd");
    }

    public void CreateExcel(List<Model.SmsTaskStat> statusList,string[] title,string FileName)
    {
        HttpResponse response = this.Page.Response;
        response.ContentType = "text/csv";
        // The Chinese header text is sent as GB2312 bytes, matching the declared content encoding.
        response.ContentEncoding = Encoding.GetEncoding("GB2312");
        response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        //输出列
        string strtitle = "";
        string strRows = "";

        // The titles are joined with commas and a newline follows the last one, so the ten titles
        // give a ten-field header line.
        for (int i = 0; i < title.Length; i++)
        {
            if (i == title.Length - 1)
            {
                strtitle += title[i] + "\n";
            }
            else
            {
                strtitle += title[i] + ",";
            }
        }
        response.Write(strtitle);
        // All interfaces are loaded with an empty filter so that InterfaceID can be mapped to a
        // name.
        List<Model.Interface> listinterface = new BLL.InterfaceBLL().GetModelList("");
        
        //输出值
        if (statusList != null)
        {
            // These running sums over all rows feed the final total line.
            int count0 = 0;//0
            int count1 = 0;//1
            int count2 = 0;//2
            int count10 = 0;//10
            int count20 = 0;//20
            int submittotal=0;
            int counttotal = 0;
            int deductnum = 0;
            // All users are loaded once and indexed by id, so each row needs only dictionary
            // lookups.
            List<Model.user> ulist = new BLL.UserBLL().GetModelList(" 1=1 ");
            Dictionary<int, string> dicuser = getUserDic(ulist);
            Dictionary<int, string> dicuserrealname = getUsernameDic(ulist);
            Dictionary<int, string> dicinterface = getInterfaceDic(listinterface);
            foreach (Model.SmsTaskStat model in statusList)
            {

                count0 = count0 + model.Count0;
                count1 = count1 + model.Count1;
                count2 = count2 + model.Count2;
                count10 = count10 + model.Count10;
                count20 = count20 + model.Count20;
                submittotal = submittotal + model.SubmitTotal;
                counttotal = counttotal + model.CountTotal;
                deductnum = deductnum + model.deductnum;

                string account="";
                string realname = "";
                // The first column gets the account from getUserDic and the second gets the
                // realname from getUsernameDic. An id that is not found yields an empty cell.
                if (dicuser.ContainsKey(model.UserID))
                {
                    realname = dicuser[model.UserID];
                }
                else
                {
                    realname = "";
                }

                if (dicuserrealname.ContainsKey(model.UserID))
                {
                    account = dicuserrealname[model.UserID];
                }
                else
                {
                    account = "";
                }

                string interfacename = "";
                if (dicinterface.ContainsKey(model.InterfaceID))
                {
                    interfacename = dicinterface[model.InterfaceID];
                }
                else
                {
                    interfacename = "";
                }
                // Column mapping: SubmitTotal, CountTotal, Count0+Count1, Count10, Count2,
                // Count20, deductnum. For example, Count0=3 and Count1=4 put 7 in the
                // unknown-quantity column.
                strRows = strRows + realname + "," + account + "," + interfacename +"," +model.SubmitTotal + "," + model.CountTotal + "," + (model.Count0 + model.Count1) + "," + model.Count10 + "," + model.Count2 + "," + model.Count20 + "," + model.deductnum + "\n";
                // Each line is written as soon as it is built, and strRows is cleared so the next
                // row starts empty.
                response.Write(strRows);
                strRows = "";
            }

            // The total line puts 总计 in the first column and leaves the name and interface columns
            // empty.
            strRows = strRows + "总计,,," + submittotal + "," + counttotal + "," + (count0 + count1) + "," + count10 + "," + count2 + "," + count20 + "," + deductnum + ",\n";
            response.Write(strRows);
        }
        // Ending the response here keeps the page markup out of the CSV.
        response.End();
    }

    /// <summary>
    /// Assigning through the indexer means a repeated userid keeps the last account seen. A null or
    /// empty list yields an empty dictionary.
    /// </summary>
    private Dictionary<int,string> getUserDic(List<Model.user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();

        if (ulist != null && ulist.Count > 0)
        {
            foreach (var m in ulist)
            {
                dic[m.userid] = m.account;
            }
        }
        
        return dic;
    }

    /// <summary>
    /// Maps interfaceID to interfaceName. A repeated id keeps the last name.
    /// </summary>
    private Dictionary<int, string> getInterfaceDic(List<Model.Interface> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();

        if (ulist != null && ulist.Count > 0)
        {
            foreach (var m in ulist)
            {
                dic[m.interfaceID] = m.interfaceName;
            }
        }

        return dic;
    }

    /// <summary>
    /// Maps userid to realname with the same last-wins rule.
    /// </summary>
    private Dictionary<int, string> getUsernameDic(List<Model.user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();

        if (ulist != null && ulist.Count > 0)
        {
            foreach (var m in ulist)
            {
                dic[m.userid] = m.realname;
            }
        }

        return dic;
    }

    #region
    private int pageIndex = 1;
    private string _table = "";
    /// <summary>
    /// 月份
    /// </summary>
    private string _month = "";
    private string _company = "";
    private string _mobile = "";
    private string _endtime = "";

    private string _starttime = "";
    /// <summary>
    /// Holds the session user; it is set in Page_Load and read by getList for scoping by type and
    /// userid.
    /// </summary>
    public Model.user u;
    /// <summary>
    /// 用户ID
    /// </summary>
    private string _userid = "";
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
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    /// <summary>
    /// After getList runs, starttime and endtime hold the normalized yyyy-MM-dd strings that went
    /// into the filter.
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
    private int recordCount = 0;
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    #endregion
}
