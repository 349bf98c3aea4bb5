/*
 * Renders one page of MMS send-status records as HTML table rows for a logged-in user. On the
 * first request Page_Load checks the session user and then calls getList. getList turns the
 * mobile, taskid, status and page query values into a SQL where clause and fetches a page of
 * mmslog rows, newest SendTime first. It resolves each row's user and interface ids against lists
 * loaded in full up front and maps the numeric status to a label. The row HTML goes into
 * ViewState, and getList leaves the total count in RecordCount and the pager markup in pageStr.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Collections.Generic;
using Microsoft.Win32;
using Common;
using BLL;
using Model;
using System.Web.SessionState;

public partial class _mmsstatus : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Rows per page, passed to both the paged query and the pager so that their page counts agree.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    private string _status = "";
    private string _taskid = "";
    private string _mobile = "";
    private string _pageStr = "";
    public user u;


    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request builds the list; a postback keeps the HTML already stored in
        // ViewState.
        if (!IsPostBack)
        {

            Object user = Session["userinfo"];
            if (user == null)
            {
                // A missing session user sends the request to session.aspx before any data is
                // read.
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];

            // getList sets status, taskid, mobile, PageIndex, RecordCount and pageStr as it runs,
            // so those properties hold request values only after this call.
            ViewState["taskList"] = getList();
        }
    }

    public string status
    {
        set { _status = value; }
        get { return _status; }
    }

    public string taskid
    {
        set { _taskid = value; }
        get { return _taskid; }
    }

    public string mobile
    {
        set { _mobile = value; }
        get { return _mobile; }
    }

    public int PageIndex
    {
        set { pageIndex = value; }
        get { return pageIndex; }
    }
    public string pageStr
    {
        set { _pageStr = value; }
        get { return _pageStr; }
    }
    private int recordCount = 0;
    /// <summary>
    /// 记录数
    /// </summary>
    public int RecordCount
    {

        set
        {
            recordCount = value;
        }
        get { return recordCount;}
    }

    public string getList()
    {
        taskid = Request["taskid"];
        status = Request["status"];
        string sb = "";
        string where = " 1=1 ";
        int Count = 0;

        // All users are loaded once and matched in memory for each row. A null result becomes an
        // empty list, so the lookup below still runs and leaves the names blank.
        List<Model.user> userlist = new UserBLL().GetModelList(" 1=1 ");
        if (userlist == null)
        {
            userlist = new List<user>();
        }

        //按接收人内容查询
        #region 接收人、内容 —— 手机号查询条件
        mobile = Request["mobile"];

        // Single quotes are doubled before the value goes inside the quoted literal. The mobile
        // matches anywhere in the number, so "138" finds 13800000000.
        if (!string.IsNullOrEmpty(mobile))
        {
            where += " and mobile like '%" + mobile.Replace("'", "''") + "%'";
        }

        taskid = Request["taskid"];
        if (!string.IsNullOrEmpty(taskid))
        {
            where += " and taskid='" + taskid.Replace("'", "''") + "'";
        }
        status = Request["status"];
        if (!string.IsNullOrEmpty(status))
        {
            // Status 1 also matches null or 0, so status=1 adds "(status='1' or status is null or
            // status=0)".
            if (status != "1")
            {
                where += " and status='" + status.Replace("'", "''") + "'";
            }
            else
            {
                where += " and (status='" + status + "' or status is null or status=0)";
            }
        }
        #endregion
        string strfield = " * ";
        string order = "order by SendTime desc";
        BLL.MMSLogBLL mmsLogBLL = new BLL.MMSLogBLL();

        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        // Count is passed by ref and is later used as the total record count for the pager.
        List<Model.mmslog> list = mmsLogBLL.GetPageList(pageSize, PageIndex, where,strfield, ref Count,order);

        List<Model.Interface> interfaces = new InterfaceBLL().GetModelList(" ismms=1 ");
        if (interfaces == null)
        {
            interfaces = new List<Interface>();
        }
        if (list != null && list.Count > 0)
        {
            foreach (Model.mmslog s in list)
            {
                string statusName = "";
                // Status 0, status 1 and any value other than 2, 10 or 20 all show as 未知.
                if (s.Status == 0)
                {
                    statusName = "未知";
                }
                else if (s.Status == 1)
                {
                    statusName = "未知";
                }
                else if (s.Status == 2)
                {
                    statusName = "下发失败";
                }
                else if (s.Status == 10)
                {
                    statusName = "发送成功";
                }
                else if (s.Status == 20)
                {
                    statusName = "发送失败";
                }
                else
                {
                    statusName = "未知";
                }

                string username = "";
                foreach (user item in userlist)
                {
                    if (item.userid == s.UserID)
                    {
                        username = item.realname;
                        break;
                    }
                }

                string interfacename="";
                // This loop has no break, so if several interfaces share an id, the last one's
                // name is used.
                foreach (Model.Interface item in interfaces)
                {
                    if (item.interfaceID == s.InterfaceID)
                    {
                        interfacename = item.interfaceName;
                    }
                }

                string lasttime = s.DeliverTime.ToString();
                // A DeliverTime whose text equals this minimum-date string is shown as an empty
                // cell.
                if (lasttime == "0001-1-1 00:00:00")
                {
                    lasttime = "";
                }
                sb += "<TR><td style='padding-left:5px;'>" + s.MMsID + "</td><td>" + username + "</td><td>" + s.Mobile + "</td><td>" + interfacename + "</td><td>" + statusName + "</td><td>" + s.SendTime + "</td><td>" + lasttime + "</td><td>"+HttpUtility.HtmlEncode(s.TaskName)+"</td></TR>";
            }
        }
        else
        {
            // An empty page still produces one row that spans all eight columns.
            sb += "<TR><td colspan='8' style='padding-left:5px;'>暂无状态</td></TR>";
        }
        RecordCount = Count;
        int curpage = DataConverter.StrToInt(Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // The pager links carry the current filters. For example, mobile 138, status 2 and no
        // taskid give "mobile=138&status=2&taskid=", so moving between pages keeps the same query.
        pageStr = MyPage.PageShow(pageSize, RecordCount, curpage, PageIndex, "mobile=" + HttpUtility.UrlEncode(mobile) + "&status=" + HttpUtility.UrlEncode(status) + "&taskid=" + HttpUtility.UrlEncode(taskid), "", "", "条彩信状态");
        return sb;
    }
}
