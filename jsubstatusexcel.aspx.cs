/*
 * Exports the send records of the session user's sub-accounts as a CSV download encoded in GB2312.
 * Page_Load checks the session and the access flags on the first request, then calls getList.
 * getList turns query-string filters into a SQL where clause, fetches the matching rows from
 * tbl_sms_log in a single page, and passes them to CreateExcel. CreateExcel writes the header that
 * getList built and then one line per record. Both methods pick columns from the same flags on the
 * user record in u, which Page_Load must set before getList runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Collections.Generic;

public partial class excel_jsubstatusexcel : Common.Base
{
    private string _status = "";
    /// <summary>
    /// Up to 100000000 rows fit on page 1, so the whole result normally comes back in one page.
    /// </summary>
    private int pageSize = 100000000;//每页显示记录数
    private int pageIndex = 1;//当前页数
    /// <summary>
    /// getList sets this to the current year followed by the month text.
    /// </summary>
    private string _table = "";
    private string _month = "";
    private string _company = "";
    private string _mobile = "";
    private string _content = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _userid = "";
    private string _account = "";
    /// <summary>
    /// Page_Load fills this from Session["userinfo"]; getList and CreateExcel read its flags to
    /// choose filters and columns, so the field is null if getList runs before Page_Load sets it.
    /// </summary>
    public Model.user u;
    private string _pageStr = "";
    /// <summary>
    /// Passed by ref to GetPageList, which may set the total count.
    /// </summary>
    private int recordCount = 0;//总记录数

    public string status
    {
        get { return _status; }
        set { _status = value; }
    }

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

    public string content
    {
        get { return _content; }
        set { _content = value; }
    }

    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }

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

    public string account
    {
        get { return _account; }
        set { _account = value; }
    }

    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }

    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

        // Runs only on the first request; a postback does nothing here.
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            // Without a session user the request is transferred to the session page and ended, so
            // the cast below is never reached with a null value.
            if (userinfo == null) { Server.Transfer("../session.aspx"); Response.End();  }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            // Both isstatus and issub must equal 1. Otherwise a script alert is written, the
            // browser is sent to the default page, and Response.End stops the request before
            // getList runs.
            if (u.isstatus != 1 || u.issub != 1)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "../Default.aspx");
                sb.Append("</script>");
                Page.Response.Write(sb.ToString());
                Page.Response.End();
            }
            getList();
        }
    }
    
    /// <summary>
    /// 数据列表
    /// </summary>
    public void getList()
    {
        string titles = "";
        string titles1 = "";
        string titles2 = "";
        string titles3 = "";
        // The optional header columns are collected in the order CreateExcel appends row values:
        // account and contact after the batch, then submit result, receipt time and send result
        // just before the content.
        if (u.SeeSubmitRe == 1)
        {
            titles1 = ",提交返回值";
        }
        if (!string.IsNullOrEmpty(u.showupTime)&&u.showupTime.Equals("0"))
        {
            titles3 = ",回执时间";
        }
        if (u.SeeSendRe == 1)
        {
            titles2 = ",发送返回值";
        }
        string titles4 = "";
        if (u.isshouwaccount == 0)
        {
            titles4 = ",客户账号";
        }
        if (u.SeeRealname == 1)
        {
            titles4 += ",联系人";
        }
        titles = "批次" + titles4 + ",手机号码,小号,接口,是否成功,发送时间" + titles1 + titles3 + titles2 + ",内容";
        // When isshowinterface is 0, the header drops the two interface-related columns.
        if (u.isshowinterface == 0)
        {   titles = "批次" + titles4 + ",手机号码,是否成功,发送时间" + titles1 + titles3 + titles2 + ",内容";
        }
        // Starts with an always-true condition, so every later fragment can simply be appended.
        string strWhere = " 1=1 ";
        //按照当前登录用户显示发送状态页
        BLL.UserBLL userb = new BLL.UserBLL();
        // Limits records to users whose parentuserid is the session user's id; the fragment that
        // GetUsers returns is appended unchanged.
        strWhere += userb.GetUsers(" parentuserid=" + u.userid + " ");
        _company = Request["company"];
        if (!string.IsNullOrEmpty(_company))
        {
            // Single quotes are doubled in each text filter so the value stays inside its SQL
            // string literal.
            strWhere += userb.GetUsers(" company like '%" + _company.Replace("'", "''") + "%' ");
        }
        _mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(_mobile))
        {
            strWhere += " and mobile like '%" + _mobile.Replace("'", "''") + "%'";
        }
        _content = Request["content"];
        if (!string.IsNullOrEmpty(_content))
        {
            strWhere += " and content like '%" + _content.Replace("'", "''") + "%'";
        }
        _account = Request["account"];
        if (!string.IsNullOrEmpty(_account))
        {
            strWhere += " and userid in (select userid from tbl_user where account='" + _account.Replace("'", "''") + "')";
        }
        _status = Request["status"];
        // Status 10 widens the filter to codes 0, 1, 10 and 20, and status 2 matches exactly 2.
        // Any other value, or no value, adds no status condition.
        if (!string.IsNullOrEmpty(_status) && _status == "10")
        {
            strWhere += " and status in(0,1,10,20)";
        }
        else if (!string.IsNullOrEmpty(_status) && _status == "2")
        {
            strWhere += " and status=" + _status;
        }
        string strOrder = "order by id desc";
        string strFields =" * ";//需要返回的列
        BLL.StatusBLL StatusBo = new BLL.StatusBLL();
        string taskid = Request["taskid"];
        if (!string.IsNullOrEmpty(taskid))
        {
            strWhere += " and taskid='" + taskid.Replace("'", "''") + "'";
        }
        // With no month given, the current month is zero-padded: in month 3, month becomes 03 and
        // table becomes the year followed by 03. A supplied month is used exactly as typed.
        month = Request["month"];
        if (string.IsNullOrEmpty(month))
        {
            if (DateTime.Now.Month < 10)
            {
                table = DateTime.Now.Year.ToString() + "0" + DateTime.Now.Month.ToString();
                month = "0" + DateTime.Now.Month.ToString();
            }
            else
            {
                table = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString();
                month = DateTime.Now.Month.ToString();
            }
        }
        else
        {
            table = DateTime.Now.Year.ToString() + month;
        }
        if (!string.IsNullOrEmpty(taskid))
        {
            BLL.TaskBLL tb = new BLL.TaskBLL();
            // Int32.Parse throws if taskid is not an integer. The task's start time supplies both
            // the week range and the lower addtime bound.
            Model.parenttask pmodel = tb.GetParentLogModel(Int32.Parse(taskid));
            if (!string.IsNullOrEmpty(pmodel.startTime))
            {
                DateTime startTime = DateTime.Parse(pmodel.startTime);
                // The week index is the day of the year divided by 7, with the remainder dropped:
                // day 45 gives week 6, and the range covers weeks 6 to 7. This path adds no upper
                // addtime bound.
                int weeka = startTime.DayOfYear / 7;
                //开始时间跟结束时间必须为同一年度
                strWhere += Common.MyPage.weekIndexStr(weeka, weeka + 1);
                strWhere += " and addtime>='" + pmodel.startTime + "'";
            }
        }
        else
        {
            string begintime = "";
            string endtime = "";
            starttime = Request["starttime"];
            if (!string.IsNullOrEmpty(starttime))
            {
                // starttime and endtime are day numbers within the chosen month of the current
                // year. Without them the range runs from day 01 to the month's last day at
                // 23:59:59; for month 02 that is day 28 or 29.
                begintime = DateTime.Now.Year + "-" + month + "-" + starttime;
            }
            else
            {
                begintime = DateTime.Now.Year + "-" + month + "-01";
            }
            _endtime = Request["endtime"];
            if (!string.IsNullOrEmpty(_endtime))
            {
                endtime = DateTime.Now.Year + "-" + month + "-" + _endtime;
            }
            else
            {
                // Int32.Parse throws here if month is not numeric.
                endtime = DateTime.Now.Year + "-" + month + "-" + DateTime.DaysInMonth(DateTime.Now.Year, Int32.Parse(month)) + " 23:59:59";
            }
            strWhere += " and addtime>='" + begintime + "'";
            DateTime startTime = DateTime.Parse(begintime);
            int weeka = startTime.DayOfYear / 7;
            DateTime endTime = DateTime.Parse(endtime);
            // Both ends become week indexes the same way, so days 10 to 40 cover weeks 1 to 5.
            int weekb = endTime.DayOfYear / 7;

            //开始时间跟结束时间必须为同一年度
            strWhere += Common.MyPage.weekIndexStr(weeka,weekb);
            strWhere += " and addtime<='" + endtime + "'";
        }
        // Fetches page PageIndex of tbl_sms_log with all columns, newest id first. The result goes
        // to a CSV whose name carries a timestamp down to ten-thousandths of a second.
        List<Model._status> list = StatusBo.GetPageList(pageSize, PageIndex, strWhere, strFields, ref recordCount, strOrder, "tbl_sms_log");
        CreateExcel(list, titles, "status" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
    }


    /// <summary>
    /// Writes the CSV straight into the response and then ends it, so no code after this call runs.
    /// </summary>
    public void CreateExcel(List<Model._status> statusList, string titles,String FileName)
    {
        System.Web.HttpResponse res = this.Page.Response;
        res.ContentType = "text/csv";//设置HttpResponse的ContentType属性值为csv
        // The header and rows are all encoded as GB2312, so the Chinese text is written in that
        // code page.
        res.ContentEncoding = Encoding.GetEncoding("GB2312");
        res.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        //创建Excel的第一行，并命名为标题
        string Header = "";
        string DealMsg = "";
        string[] HeaderArray = titles.Split(",".ToCharArray());
        // Rejoins the split titles with commas and adds a final newline, so "a,b" becomes "a,b"
        // followed by \n.
        for (int i = 0; i < HeaderArray.Length; i++)
        {
            if (i == HeaderArray.Length - 1)
                Header = Header + HeaderArray[i] + "\n";
            else
                Header = Header + HeaderArray[i] + ",";
        }
        res.Write(Header);//写入标题，也就是问Excel的第一行写入标题

        //数据获取方式1：直接从数据库读出
        //查询所有的账户
        List<Model.user> users = new BLL.UserBLL().GetModelList(" 1=1 ");
        //查询所有的客户端
        List<Model.Interface> interfaces = new BLL.InterfaceBLL().GetModelList("");

        // Rows get the mid prefix and the interface name after the mobile number only when
        // isshowinterface is 1.
        if (u.isshowinterface == 1)
        {
            if (statusList != null && statusList.Count > 0)
            {
                foreach (Model._status s in statusList)
                {
                    string success = "";
                    // Only status 2 is labelled a failure. Every other status, including 0, 1, 10
                    // and 20, is labelled a success.
                    if (s.status == 2)//失败
                    {
                        success = "发送失败";
                    }
                    else//成功
                    {
                        success = "发送成功";
                    }
                    string realname = "";
                    string account = "";
                    // For each row, the whole user list is scanned and the first user with a
                    // matching userid is kept; with no match, the account and contact cells stay
                    // empty.
                    foreach (Model.user us in users)
                    {
                        if (us.userid == s.userid)
                        {
                            realname = us.realname;
                            account = us.account;
                            break;
                        }
                    }
                    string interfaceName = "";
                    // Interfaces are matched the same way, by the first equal interfaceID; with no
                    // match, the cell is empty.
                    foreach (Model.Interface i in interfaces)
                    {
                        if (i.interfaceID == s.interfaceid)
                        {
                            interfaceName = i.interfaceName;
                            break;
                        }
                    }
                    DateTime receivetime = s.receivetime;
                    string receiveJsontimeCopy = receivetime.ToString();
                    // A receive time whose text starts with 000, as the default DateTime does in a
                    // year-first format, is written as an empty cell.
                    if (receiveJsontimeCopy.IndexOf("000") == 0)
                    {
                        receiveJsontimeCopy = "";
                    }
                    string resCode = "";
                    // The part of mid before the first hyphen fills the column after the mobile
                    // number: 12-34 gives 12, and a mid without a hyphen gives an empty cell.
                    if (s.mid.IndexOf("-") != -1)
                    {
                        resCode = s.mid.Substring(0, s.mid.IndexOf("-"));
                    }
                    DealMsg = DealMsg + s.taskid;
                    if (u.isshouwaccount == 0)
                    {
                        DealMsg = DealMsg + "," + account;
                    }
                    if (u.SeeRealname == 1)
                    {
                        DealMsg = DealMsg + "," + realname;
                    }
                    // Commas in the interface name become full-width commas, so the row keeps its
                    // column count.
                    DealMsg = DealMsg + "," + s.mobile + "," + resCode + "," + interfaceName.Replace(",", "，") + "," + success + "," + s.addtime;
                    if (u.SeeSubmitRe == 1)
                    {
                        DealMsg = DealMsg + "," + s.SubmitErrorCode;
                    }
                    if (!string.IsNullOrEmpty(u.showupTime)&&u.showupTime.Equals("0"))
                    {
                        DealMsg = DealMsg + "," + receiveJsontimeCopy;
                    }
                    if (u.SeeSendRe == 1)
                    {
                        DealMsg = DealMsg + "," + s.ReportErrorCode;
                    }
                    // In the content, commas become full-width and line breaks are removed, so
                    // each record stays on one line. The row ends with \r\n, is written at once,
                    // and DealMsg is then cleared for the next record.
                    DealMsg = DealMsg + "," + (s.content).Replace(",", "，").Replace("\r\n", "").Replace("\n", "") +  "\r\n";
                    res.Write(DealMsg);
                    DealMsg = "";
                }
            }
        }
        else
        {
            if (statusList != null && statusList.Count > 0)
            {
                foreach (Model._status s in statusList)
                {
                    string success = "";
                    if (s.status == 2)//失败
                    {
                        success = "发送失败";
                    }
                    else//成功
                    {
                        success = "发送成功";
                    }
                    string realname = "";
                    string account = "";
                    foreach (Model.user us in users)
                    {
                        if (us.userid == s.userid)
                        {
                            realname = us.realname;
                            account = us.account;
                            break;
                        }
                    }
                    // Same receive-time rule as the interface branch: text starting with 000
                    // becomes an empty cell.
                    DateTime receivetime = s.receivetime;
                    string receiveJsontimeCopy = receivetime.ToString();
                    if (receiveJsontimeCopy.IndexOf("000") == 0)
                    {
                        receiveJsontimeCopy = "";
                    }
                    DealMsg = DealMsg + s.taskid;
                    if (u.isshouwaccount == 0)
                    {
                        DealMsg = DealMsg + "," + account;
                    }
                    if (u.SeeRealname == 1)
                    {
                        DealMsg = DealMsg + "," + realname;
                    }
                    // Same layout as the other branch but without the mid prefix and interface
                    // values.
                    DealMsg = DealMsg + "," + s.mobile + "," + success + "," + s.addtime;
                    if (u.SeeSubmitRe == 1)
                    {
                        DealMsg = DealMsg + "," + s.SubmitErrorCode;
                    }
                    if (!string.IsNullOrEmpty(u.showupTime)&&u.showupTime.Equals("0"))
                    {
                        DealMsg = DealMsg + "," + receiveJsontimeCopy;
                    }
                    if (u.SeeSendRe == 1)
                    {
                        DealMsg = DealMsg + "," + s.ReportErrorCode;
                    }
                    DealMsg = DealMsg + "," + (s.content).Replace(",", "，").Replace("\r\n", "").Replace("\n", "") +  "\r\n";
                    // Each row is sent as soon as it is built, and the buffer is reset afterwards.
                    res.Write(DealMsg);
                    DealMsg = "";
                }
            }
        }

        //最后结尾 
        res.End();
    }
}
