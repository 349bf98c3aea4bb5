/*
 * Streams the message-log rows of one batch task to the browser as a GB2312-encoded CSV download.
 * Page_Load checks the session, stores the signed-in user in u and calls getList. getList builds a
 * SQL filter from request values, the batch record and the user's role, then fetches one page of
 * log rows. CreateExcel writes the header and one line per row, looking up account and interface
 * names from full lists, and ends the response. getinterface and getUser build an interface map
 * and an option list from the request and u.
 */
using System;
using System.Text;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using Model;
using BLL;

public partial class excel_taskstatusexcel : Common.Base
{
    /// <summary>
    /// Signed-in user taken from the session in Page_Load; getList reads its usertype and userid,
    /// so it must be set first.
    /// </summary>
    public Model.user u;
    /// <summary>
    /// So large a page size means one request normally exports the whole matching set as a single
    /// page.
    /// </summary>
    private int pageSize = 100000;
    private int pageIndex = 1;
    private string _status = "";
    private string _isshow = "";
    private string _table = "";
    public string status
    {
        get { return _status; }
        set { _status = value; }
    }
    public string isshow
    {
        // A null value reads back as "0"; the empty string it starts with is returned as is.
        get { if (_isshow == null) return "0"; return _isshow; }
        set { _isshow = value; }
    }
    public string table
    {
        get { return _table; }
        set { _table = value; }
    }
    private string _mobile = "";
    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }
    private string _taskid = "";
    public string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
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

    private string _pageStr = "";
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    private string _userid = "";
    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
    }

    private string _month = "";
    public string month
    {
        get { return _month; }
        set { _month = value; }
    }

    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    private int recordCount;
    public int RecordCount { get { return recordCount; } set { recordCount = value; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            object userInfo = Session["userinfo"];
            if (userInfo == null)
            {
                // Without a session the request is handed to the session page and the response is
                // ended, so nothing below runs.
                Server.Transfer("../session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            // Runs only on the first request, not on postbacks; it writes the file and ends the
            // response itself.
            getList();
        }
    }

    public void getList()
    {
        string[] title = { "批次", "客户账号", "手机号码", "归属地", "小号", "接口", "是否成功", "提交返回值", "发送返回值", "发送时间", "回执时间", "计费条数", "内容" };
        taskid = Request["taskid"];
        // taskid comes straight from the query string; int.Parse throws if it is missing or not a
        // whole number, before any filter is built.
        Model.parenttask pt = new BLL.TaskBLL().GetParentLogModel(int.Parse(taskid));
        List<user> userlist = new BLL.UserBLL().GetModelList(" 1=1 ");
        if (userlist == null) { userlist = new List<user>(); }

        string strWhere = " 1=1 ";
        string subtablewhere = " 1=1 ";
        status = Request["status"];
        // Status "0" widens to the two codes 0 and 1, which CreateExcel both labels with the same
        // text; any other non-empty value is matched exactly, e.g. "10" adds status='10'.
        if (!string.IsNullOrEmpty(status) && status != "0")
        {
            strWhere += " and status='" + status.Replace("'", "''") + "'";
        }
        else if (!string.IsNullOrEmpty(status) && status == "0")
        {
            strWhere += " and status in(0,1)";
        }
        mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            strWhere += " and mobile='" + mobile.Replace("'", "''") + "'";
        }
        if (!string.IsNullOrEmpty(taskid))
        {
            strWhere += " and taskid='" + taskid + "'";
            subtablewhere += " and taskid='" + taskid + "'";
        }
        // Restricts rows to customers whose business, finance, service or manager user id equals
        // the current user's id, chosen by role; any other role gets no user restriction.
        if (u.usertype == Common.UserType.business)
            strWhere += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        else if (u.usertype == Common.UserType.finance)
            strWhere += " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")";
        else if (u.usertype == Common.UserType.service)
            strWhere += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        else if (u.usertype == Common.UserType.manager)
            strWhere += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        // Runs only when the batch record has a start time, which must parse as a DateTime or
        // Parse throws.
        if (!string.IsNullOrEmpty(pt.startTime))
        {
            DateTime startTime = System.DateTime.Parse(pt.startTime);
            // The week number is the day of the year divided by 7, so a batch started on day 41
            // gives weekIndex = 5 and the range 5 to 6 is passed on. The start time also bounds addtime
            // from below.
            int weekIndex = startTime.DayOfYear / 7;
            strWhere += Common.MyPage.weekIndexStr(weekIndex, weekIndex + 1);
            strWhere += " and addtime>='" + pt.startTime + "'";
        }

        string filedOrder = " * ";
        string filedOrderby = "order by id desc";
        BLL.StatusBLL bll = new BLL.StatusBLL();
        // Page number comes from the "page" value, falling back to 1.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        table = "tbl_sms_log";
        int total = 0;
        // total is filled by reference and is not used after the call.
        List<_status> list = bll.GetPageList(pageSize, PageIndex, strWhere, filedOrder, ref total, filedOrderby, table);
        // The name carries the current time, e.g. statustask plus year, month, day, 12-hour hour,
        // minutes, seconds and four fraction digits.
        string FileName = "statustask" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv";
        CreateExcel(list, title, FileName);
    }

    public void CreateExcel(List<_status> statusList, string[] title, string FileName)
    {
        System.Web.HttpResponse response = this.Page.Response;
        response.ContentType = "text/csv";
        // Headers and encoding are set before anything is written, so the CSV text is sent as
        // GB2312.
        response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

        StringBuilder titlebuilder = new StringBuilder("");
        // The last title is followed by "\n", every other by a comma, giving one header line of 13
        // columns.
        for (int i = 0; i < title.Length; i++)
        {
            if (i == (title.Length - 1))
            {
                titlebuilder.Append(title[i]).Append("\n");
            }
            else
            {
                titlebuilder.Append(title[i]).Append(",");
            }
        }
        response.Write(titlebuilder.ToString());
        // With no rows only the header line is sent.
        if (statusList != null && statusList.Count > 0)
        {
            //取用户列表
            List<user> userlist = new BLL.UserBLL().GetModelList(" 1=1 ");
            //取所有接口
            List<Model.Interface> itlist = new BLL.InterfaceBLL().GetModelList(" ismms=0 ");
            StringBuilder bodybuilder = new StringBuilder("");
            foreach (var item in statusList)
            {
                string statusStr = "";
                // Codes 0, 1 and any unlisted code share one label; only 2, 10 and 20 have their
                // own.
                if (item.status == 0) { statusStr = "未知"; }
                else if (item.status == 1) { statusStr = "未知"; }
                else if (item.status == 2) { statusStr = "提交失败"; }
                else if (item.status == 10) { statusStr = "发送成功"; }
                else if (item.status == 20) { statusStr = "发送失败"; }
                else statusStr = "未知";
                string username = "";
                // Linear scan per row; the first account with a matching userid wins, and no match
                // leaves the column empty.
                foreach (var k in userlist)
                {
                    if (k.userid == item.userid)
                    {
                        username = k.account;
                        break;
                    }
                }
                string ifname = "";
                // No break here, so if several interfaces share an id the last one in the list
                // supplies the name.
                foreach (var l in itlist)
                {
                    if (l.interfaceID == item.interfaceid)
                    {
                        ifname = l.interfaceName;
                    }
                }

                string receiveTime = item.receivetime.ToString();
                // Any receive time whose text contains "0001" is written as an empty cell.
                if (receiveTime.IndexOf("0001") != -1) { receiveTime = ""; }
                string extension = "";
                // Only the part before the first "-" is kept, e.g. mid "123-abc" gives "123"; a
                // mid with no dash gives an empty column.
                if (item.mid.IndexOf("-") != -1)
                {
                    extension = item.mid.Substring(0, item.mid.IndexOf("-"));
                }

                // Free-text fields have ASCII commas swapped for full-width commas and line breaks
                // removed, so each record stays one line with the same 13 columns as the header;
                // rows end with "\r\n".
                bodybuilder.Append(item.taskid).Append(",")
                    .Append(username).Append(",")
                    .Append(item.mobile).Append(",")
                   .Append(item.mobilearea.Replace(",", "，").Replace("\r\n", "").Replace("\n", "")).Append(",")
                    .Append(extension).Append(",")
                    .Append(ifname).Append(",")
                    .Append(statusStr).Append(",")
                    .Append(item.SubmitErrorCode.Replace(",", "，").Replace("\r\n", "").Replace("\n", "")).Append(",")
                    .Append(item.ReportErrorCode.Replace(",", "，").Replace("\r\n", "").Replace("\n", "")).Append(",")
                    .Append(item.addtime).Append(",")
                    .Append(receiveTime).Append(",")
                    .Append(item.ActualCount).Append(",")
                    .Append(item.content.Replace(",", "，").Replace("\r\n", "").Replace("\n", "")).Append("\r\n");
            }
            response.Write(bodybuilder.ToString());
        }
        // Ends the response, so page processing stops after the file is sent.
        response.End();

    }

    /// <summary>
    /// 获取接口
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, string> getinterface(List<Model.Interface> itlist)
    {
        // Maps interface id to name; a repeated id keeps the name of its last occurrence, and a
        // null or empty list gives an empty map.
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (itlist != null && itlist.Count > 0)
        {
            foreach (Model.Interface item in itlist)
            {
                dic[item.interfaceID] = item.interfaceName;
            }
        }

        return dic;
    }

    /// <summary>
    /// 获取我的下级列表
    /// </summary>
    /// <returns></returns>
    private string getUser()
    {
        string s_userid = Request["userid"];
        if (string.IsNullOrEmpty(s_userid)) { s_userid = ""; }
        // Matches the current user and the users whose parent is the current user.
        string strWhere = " (userid=" + u.userid + " or parentuserid=" + u.userid + ")";
        BLL.UserBLL bll = new BLL.UserBLL();
        string str_select = "<option value=''>全部</option>";
        DataSet ds = bll.GetList(strWhere);
        // A null result or one with no tables yields only a placeholder option; a table with no
        // rows yields just the leading "all" option.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        else
        {
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // The option whose value equals the request's userid is marked selected; the "all"
                // option carries no selected attribute.
                if (s_userid.Equals(row["userid"].ToString()))
                {
                    str_select += "<option value=\"" + row["userid"].ToString() + "\" selected='selected'>" + row["realname"].ToString() + "</option>";
                }
                else
                {
                    str_select += "<option value=\"" + row["userid"].ToString() + "\">" + row["realname"].ToString() + "</option>";
                }

            }
            return str_select;
        }
    }

}
