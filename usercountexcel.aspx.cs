/*
 * Exports SMS statistics per user and interface as a CSV download encoded in GB2312. On the first
 * request Page_Load checks the session user and stores it in u. It then calls getList, which
 * builds a SQL filter from the user's type, a date range and optional account or company searches.
 * getList fetches summed rows and passes them to CreateExcel, which writes a header, one line per
 * row with names looked up by id, and a totals line, then ends the response. getList reads u, so
 * it must run after Page_Load has set it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Text;
using Common;
using Model;
using BLL;

public partial class excel_usercountexcel : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    public Model.user u;
    private string _table = "";
    public string table { get { return _table; } set { _table = value; } }
    private string _month = "";
    public string month { get { return _month; } set { _month = value; } }
    private string _company = "";
    public string company { get { return _company; } set { _company = value; } }
    private string _mobile = "";
    public string mobile { get { return _mobile; } set { _mobile = value; } }
    private string _endtime = "";
    public string endtime { get { return _endtime; } set { _endtime = value; } }
    private string _starttime = "";
    public string starttime { get { return _starttime; } set { _starttime = value; } }
    private string _userid = "";
    public string userid { get { return _userid; } set { _userid = value; } }

    private int pageIndex = 1;
    public int PageIndex { get { return pageIndex; } set { pageIndex = value; } }
    private string _pageStr = "";
    public string pageStr { get { return _pageStr; } set { _pageStr = value; } }
    private int recordCount;
    public int RecordCount { get { return recordCount; } set { recordCount = value; } }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first GET does the work. A postback renders nothing here.
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }
            // u is cast from the session only after the null check, so getList can rely on it
            // being set.
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];

            string action = Request["action"];
            getList();
        }
    }
    public void getList()
    {
        string[] title = new string[10] { "客户账号", "联系人", "接口名称", "提交数量(条)", "计费数(条)", "未知数量(条)", "成功数量(条)", "提交失败(条)", "发送失败(条)", "其他数量(条)" };
        // The filter starts as " 1=1 " so every later condition can be appended as " and ...".
        string where = " 1=1 ";
        UserBLL bll = new UserBLL();
        // Business, service and manage users are limited to the users linked to them by the
        // matching tbl_user column. RealTimeManageUser and any other type get no user restriction.
        if (u.usertype == (int)UserTypeEnum.BusinessUser)
        {
            where += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == (int)UserTypeEnum.RealTimeManageUser)
        {

        }
        else if (u.usertype == (int)UserTypeEnum.BusinessServiceUser)
        {
            where += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == (int)Model.UserTypeEnum.ManageUser)
        {
            where += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        
        starttime = Request["starttime"];
        endtime = Request["endtime"];
        DateTime parsedTime;
        // A missing or unparsable date falls back to today. A valid one is rewritten as yyyy-MM-dd
        // so the time suffixes below can be attached.
        if (string.IsNullOrEmpty(starttime) || !DateTime.TryParse(starttime, out parsedTime))
        {
            starttime = System.DateTime.Now.ToString("yyyy-MM-dd");
        }
        else
        {
            starttime = parsedTime.ToString("yyyy-MM-dd");
        }
        if (string.IsNullOrEmpty(endtime) || !DateTime.TryParse(endtime, out parsedTime))
        {
            endtime = System.DateTime.Now.ToString("yyyy-MM-dd");
        }
        else
        {
            endtime = parsedTime.ToString("yyyy-MM-dd");
        }
        where += " and StatTime>='" + starttime + " 00:00:00'";
        where += " and StatTime<='" + endtime + " 23:59:59'";
      
           
        string account = Request["account"];
        
        // The text returned by GetUsers is appended to the filter as is, so it has to carry its
        // own leading connector. Single quotes in the search text are doubled inside the like
        // pattern.
        if (!string.IsNullOrEmpty(account))
        {
            where += bll.GetUsers(" account like '%" + account.Replace("'", "''") + "%' and isdelete = 0 ");
        }
        company = Request["company"];
       
        if (!string.IsNullOrEmpty(company))
        {
            where += bll.GetUsers(" company like '%" + company.Replace("'", "''") + "%' and isdelete = 0 ");
        }

        SmsTaskStatBLL smsTaskStatBLL = new SmsTaskStatBLL();
        // Grouping by "interfaceid,userid" yields one summed row for each interface and user pair.
        List<SmsTaskStat> totallist = smsTaskStatBLL.GetSumModelList(
            where ,"interfaceid,userid");
        // The file name takes the current time with a 12-hour hour field and four
        // fractional-second digits.
        CreateExcel(totallist,title, "usercount" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
    }
    public void CreateExcel(List<SmsTaskStat> statusList,string[] title,string FileName)
    {
        HttpResponse resp = Page.Response;
        resp.ContentType = "text/csv";
        resp.ContentEncoding = Encoding.GetEncoding("GB2312");

        //以字符流的形式下载文件  

        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        string stringLine = "";
        string stringChar = "";
        // The header cells are joined by commas, and only the last one is followed by a newline.
        for (int i = 0; i < title.Length; i++)
        {
            if (i == (title.Length - 1))
            {
                stringLine = stringLine + title[i] + "\n";
            }
            else
            {
                stringLine = stringLine + title[i] + ",";
            }
        }
        resp.Write(stringLine);
        // The interface list is loaded even when statusList is null. In that case only the header
        // is sent.
        List<Interface> interfaceList = new BLL.InterfaceBLL().GetModelList("");
        if (statusList != null)
        {
            int total0 = 0;
            int total1 = 0;
            int total2 = 0;
            int total10 = 0;
            int total20 = 0;
            int totalnum2 = 0;
            int totalsubmit = 0;
            int total00 = 0;
            // All users are loaded once and turned into id-keyed dictionaries, so each row is a
            // lookup rather than a query.
            List<user> ulist = new BLL.UserBLL().GetModelList(" 1=1 ");
            Dictionary<int, string> userdic = getUserDic(ulist);
            Dictionary<int, string> usernamedic = getUsernameDic(ulist);
            Dictionary<int, string> interfacedic = getInterfaceDic(interfaceList);
            // Each row is written as soon as it is built, and the running totals grow alongside.
            // The unknown column is Count0+Count1, so Count0=3 and Count1=2 give 5. Success is
            // Count10, submit failure Count2, send failure Count20 and other is deductnum.
            foreach (SmsTaskStat sts in statusList)
            {
                total0 += sts.Count0;
                total1 += sts.Count1;
                total2 += sts.Count2;
                total10 += sts.Count10;
                total20 += sts.Count20;
                totalsubmit += sts.SubmitTotal;
                totalnum2 += sts.CountTotal;
                total00 += sts.deductnum;
                string username = "";
                string userid = "";
                // An id that has no match in the dictionaries leaves that cell empty rather than
                // failing.
                if (userdic.ContainsKey(sts.UserID))
                {
                    userid = userdic[sts.UserID];
                }
                else
                {
                    userid = "";
                }
                if (usernamedic.ContainsKey(sts.UserID))
                {
                    username = usernamedic[sts.UserID];
                }
                else
                {
                    username = "";
                }
                string interfaceName = "";
                if (interfacedic.ContainsKey(sts.InterfaceID))
                {
                    interfaceName = interfacedic[sts.InterfaceID];
                }
                else
                {
                    interfaceName = "";
                }
                stringChar = stringChar + userid + "," + username + "," + interfaceName + "," + sts.SubmitTotal + "," + sts.CountTotal + "," + (sts.Count0 + sts.Count1) + "," + sts.Count10 + "," + sts.Count2 + "," + sts.Count20 + "," + sts.deductnum + "\n";
                resp.Write(stringChar);
                stringChar = "";
            }
            // The totals line fills the three name columns with "总计" and two blanks, and ends with
            // an extra trailing comma.
            stringChar = stringChar + "总计,,," + totalsubmit + "," + totalnum2 + "," + (total0+total1) + "," + total10 + "," + total2 + "," + total20+ "," + total00 + ",\n";
            resp.Write(stringChar);
        }
        // Ending the response here keeps any page markup out of the CSV.
        resp.End();
    }
    /// <summary>
    /// Maps user id to account. A later duplicate id overwrites an earlier one, and a null or empty
    /// list gives an empty map.
    /// </summary>
    private Dictionary<int, string> getUserDic(List<user> ulist)
    {
        Dictionary<int, string> ret = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user u in ulist)
            {
                ret[u.userid] = u.account;
            }
        }
        return ret;
    }
    /// <summary>
    /// Maps interface id to interface name, with the same behaviour on duplicates and on a null or
    /// empty list.
    /// </summary>
    private Dictionary<int, string> getInterfaceDic(List<Interface> ulist)
    {
        Dictionary<int, string> ret = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Interface i in ulist)
            {
                ret[i.interfaceID] = i.interfaceName;
            }
        }
        return ret;
    }
    /// <summary>
    /// Maps user id to real name, built the same way as the account map.
    /// </summary>
    private Dictionary<int, string> getUsernameDic(List<user> ulist)
    {
        Dictionary<int, string> ret = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user u in ulist)
            {
                ret[u.userid] = u.realname;
            }
        }
        return ret;
    }
}
