/*
 * Builds a CSV download of MMS send records when the page is first requested. Page_Load checks
 * that a logged-in user is in session, stores it in u and calls getList. getList builds a SQL
 * where clause from the user's type and the request values, then fetches every matching record in
 * one page. It passes the records and the MMS interface list to CreateExcel, which writes a header
 * row and one line per record straight to the response and then ends it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;

public class _mmsstatustaskexcel : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    public Model.user u;
    /// <summary>
    /// With pageIndex 1, this page size makes GetPageList return every matching row in a single
    /// page, as long as fewer than 100000000 rows match.
    /// </summary>
    int pageSize = 100000000;
    private int recordCount = 0; 
    int pageIndex = 1;

    #region 变量

    public string table { get { return _table; }set { _table=value;} }
    public string month { get { return _month; }set { _month=value;} }
    public string status { get { return _status; }set { _status=value;} }
    public string company { get { return _company; }set { _company=value;} }
    public string mobile { get { return _mobile; }set { _mobile=value;} }
    public string endtime { get { return _endtime; }set { _endtime=value;} }
    public string starttime { get { return _starttime; }set { _starttime=value;} }
    public string userid { get { return _userid; }set { _userid=value;} }

    public int PageIndex { get { return pageIndex; } set { pageIndex = value; } }
    public string pageStr { get { return _pageStr; } set { _pageStr = value; } }
    public int RecordCount { get { return recordCount; } set { recordCount = value; } }
    public string account { get { return _account; } set { _account = value; } }

    #endregion

    #region Method
    private string _table = "";
    private string _month = "";
    private string _company = "";
    private string _status = "";
    private string _mobile = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _userid = "";
    private string _account;

    private string _pageStr = "";
    #endregion 

    protected void Page_Load(object sender, EventArgs e)
    {
      
         // The export runs only on the first request, not on postbacks.
         if (!IsPostBack)
         {
             object o = Session["userinfo"];
             if (o == null)
             {
                 Server.Transfer("session.aspx");
                 Response.End();
             }
             Common.DataSecurity.ProcessRequest();
             // u must be set before getList runs, because getList reads u.usertype and u.userid to
             // limit which records are exported.
             u = (Model.user)Session["userinfo"];
           

             string action = Request["action"];

             getList();
         }
    }

    /// <summary>
    /// Doubles each single quote so the value stays inside a quoted SQL literal; null is returned
    /// unchanged.
    /// </summary>
    private static string SqlEscape(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    public void getList()
    {
        string[] title = { "编号", "客户", "手机号码", "通道", "接收状态", "下发时间", "接受时间", "标题" };

        // Starting with "1=1" lets every later filter be appended with a leading " and".
        string where = " 1=1 ";
        int count = 0;
        BLL.UserBLL userbll = new BLL.UserBLL();
        // Business, service and manager users only see records of users linked to them; finance
        // users and any other type get no extra restriction here.
        if (u.usertype == UserType.business)
        {
            where += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
        }
        else if (u.usertype == UserType.service)
        {
            where += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            where += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }

        mobile = Request["mobile"];
        // The value is used with like but no wildcards are added, so it matches only as a pattern
        // the caller supplies.
        if (!string.IsNullOrEmpty(mobile))
        {
            where += " and mobile like '" + SqlEscape(mobile) + "'";
        }

        userid = Request["userid"];
        if (!string.IsNullOrEmpty(userid))
        {
            where += " and userid='" + SqlEscape(userid) + "'";
        }
        company = Request["company"];
        // The string returned by GetUsers is appended as is, with no " and" added here.
        if (!string.IsNullOrEmpty(company))
        {
            where += userbll.GetUsers(" company like '%" + SqlEscape(company) + "%' and isdelete = 0 ");

        }
        status = Request["status"];
        // Status "0" also matches null and 1, while any other non-empty value must match exactly.
        if (!string.IsNullOrEmpty(status) && status != "0")
        {
            where += " and status='" + SqlEscape(status) + "'";
        }
        else if (!string.IsNullOrEmpty(status) && status == "0")
        {
            where +=" and (status='0' or status is null or status=1)";
        }
        string fileds = " * ";  //* 全部 
        
        string orderby = "order by SendTime desc";

        string taskID = Request["taskid"];
        if (!string.IsNullOrEmpty(taskID))
        {
            where += " and taskid='" + SqlEscape(taskID) + "'";
        }
        string taskName = Request["taskname"];
        if (!string.IsNullOrEmpty(taskName))
        {
            where += " and taskname like '%" + SqlEscape(taskName) + "%'";
        }
        starttime = Request["starttime"];
        if (!string.IsNullOrEmpty(starttime))
        {
            where += " and SendTime>='" + SqlEscape(starttime) + "'";


        }

        else
        {
            // Without a start time the range begins at midnight of the current day, and with no
            // end time it stops at the current moment.
            starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
            where += " and SendTime>='" + starttime + "'";
        }

        endtime = Request["endtime"];
        if (!string.IsNullOrEmpty(endtime))
        {
            where += " and SendTime<='" + SqlEscape(endtime) + "'";
        }
        else
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            where += " and SendTime<='" + endtime + "'";
        }

        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            where += " and userid in (select userid from tbl_user where account like '%" + SqlEscape(account) + "%')";
        }

        List<Model.mmslog> htlist = new BLL.MMSLogBLL().GetPageList(pageSize, PageIndex, where, fileds, ref count, orderby);
        // Only interfaces flagged ismms=1 are loaded, so records on other interfaces get an empty
        // channel name.
        List<Model.Interface> itlist = new BLL.InterfaceBLL().GetModelList("ismms=1");
        // The "hh" in the stamp is a 12-hour clock, so the file name carries no AM/PM marker.
        CreateExcel(htlist, itlist, title, "status" +DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
    }
    public void CreateExcel(List<Model.mmslog> statusList, List<Model.Interface> itlist, string[] title, string FileName)
    {
        HttpResponse response = Page.Response;


        response.ContentType = "text/csv";
        // GB2312 encoding is used to write the Chinese header and status labels.
        response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312"); 
        response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        string titl = "";
        string str = "";
        // Joins the titles with commas and ends the last one with a newline, so eight titles give
        // one header line.
        for (int j = 0; j < title.Length; j++)
        {
            if (j == title.Length - 1)
            {
                titl += title[j] + "\n";
            }
            else
            {
                titl += title[j] + ",";
            }
        }

        response.Write(titl);

        // All users are loaded once, before the loop, rather than once per record.
        List<Model.user> ulist = new BLL.UserBLL().GetModelList(" 1=1 ");

        if (statusList != null && statusList.Count > 0)
        {
            foreach (Model.mmslog m in statusList)
            {
                string tt = "";
                // Codes 0, 1 and any code not listed share one label, 2 and 20 each get their own
                // failure label, and 10 is the success label.
                if (m.Status == 0)
                {
                    tt = "未知";
                }
                else if (m.Status == 1)
                {
                    tt = "未知";
                }
                else if (m.Status == 2)
                {
                    tt = "下发失败";
                }
                else if (m.Status == 10)
                {
                    tt = "发送成功";
                }
                else if (m.Status == 20)
                {
                    tt = "发送失败";
                }
                else
                    tt = "未知";


                string username = "";
                // This loop variable hides the field u; the first user with a matching id wins,
                // and the name stays empty if none matches.
                foreach (Model.user u in ulist)
                {
                    if (u.userid == m.UserID)
                    {
                        username = u.realname;
                        break;
                    }
                }
                string itname = "";
                // There is no break here, so if several interfaces share an id, the last one's
                // name is used.
                foreach (Model.Interface it in itlist)
                {
                    if (it.interfaceID == m.InterfaceID)
                    {
                        itname = it.interfaceName;
                    }
                }
                string delivertime = m.DeliverTime.ToString();
                // Blanks the deliver time when its text equals this form of the default DateTime
                // value.
                if (delivertime == "0001-1-1 00:00:00")
                {
                    delivertime = "";
                }
                str = "";

                // The id is prefixed with a single quote, and the fields are joined with commas
                // without any quoting.
                str += "'" + m.MMsID  + "," + username + "," + m.Mobile + "," + itname + "," + tt + "," + m.SendTime + "," + delivertime + "," +m.TaskName+ "\n";

                response.Write(str);
                str = "";

            }
        }
        // Ending the response stops the page markup from being appended after the CSV rows.
        response.End();
    }

}
