/*
 * Builds, on first load, the rows of an HTML table listing SMS send-status records for one task,
 * and keeps the markup in ViewState. Page_Load checks that a user is in session, stores that user
 * in u, and then calls getList, which depends on u being set. getList reads the taskid, status,
 * mobile and page query values into the public properties the page markup reads back. It builds a
 * filter string, fetches one page of tbl_sms_log rows through StatusBLL and joins each row to user
 * and interface names. Which columns appear depends on the current user's display flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;
using BLL;
using Model;



public class _myjtaskstatus : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Ten rows per page; pageIndex is 1-based and is replaced by the "page" query value in
    /// getList.
    /// </summary>
    int pageSize = 10;
    int pageIndex = 1;
    /// <summary>
    /// Set in Page_Load before getList runs; getList and getUser read its fields without a null
    /// check.
    /// </summary>
    public user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The list is built only on the first request; postbacks keep the markup already stored in
        // ViewState.
        if (!IsPostBack)
        {
            object user_session = Session["userinfo"];
            if (user_session == null)
            {
                // Without a session user the request is handed to session.aspx, so the cast below
                // is not reached with a null session entry.
                Server.Transfer("session.aspx");
                Response.End();
            }

            DataSecurity.ProcessRequest();

            u = (user)Session["userinfo"];

            ViewState["taskList"] = getList();

        }

    }
    private string _status="";
    public string status
    {
        get { return _status; }
        set { _status = value; }
    }
    private string _table="";
    public string table
    {
        get { return _table; }
        set { _table = value; }
    }

    private string _mobile="";
    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }
    private string _taskid="";
    public string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
    }
    private string _endtime="";
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    private string _starttime="";
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    private string _pageStr="";
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    private string _userid="";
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

    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    /// <summary>
    /// 查找用户
    /// </summary>
    private  string getUser()
    {
        string userid = Request["userid"];
        if (string.IsNullOrEmpty(userid))
        {
            userid = "";
        }
        // Matches the current user plus every user whose parentuserid is the current user.
        string where = " (userid=" + u.userid + " or parentuserid=" + u.userid + ")";
        UserBLL bll = new UserBLL();
        // The leading option has an empty value, meaning no user filter.
        string str_html = "<option value=''>全部</option>";
        DataSet ds = bll.GetList(where);
        // The placeholder appears only when there is no DataSet or table; an empty table yields
        // just the leading option.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (userid.Equals(dr["userid"].ToString()))
            {
                str_html += "<option value=\"" + dr["userid"].ToString() + "\" selected='selected'>" + dr["realname"].ToString() + "</option>";
            }
            else
            {
                str_html += "<option value=\"" + dr["userid"].ToString() + "\">" + dr["realname"].ToString() + "</option>";
            }
        }

        return str_html;
    }

    private int recordCount = 0;
    public string getList()
    {
        taskid = Request["taskid"];
          
        // The parent task is loaded first because its startTime picks the week range added to the
        // filter below.
        parenttask tTask = new BLL.TaskBLL().GetParentLogModel(int.Parse(taskid));
        string sb = "";
        // All users are loaded once so each row's userid can be matched to a name and account.
        System.Collections.Generic.List<user> user_list = new BLL.UserBLL().GetModelList(" 1=1 ");
        //权限
        string strwhere = " 1=1 and UserID=" + u.userid + " ";
        status = Request["status"];
        // Status "10" selects states 0, 1, 10 and 20, and "2" selects failures; any other or
        // missing value adds no status filter.
        if (!string.IsNullOrEmpty(status) && status == "10")
        {
            strwhere += " and status in(0,1,10,20)";
        }
        else if (!string.IsNullOrEmpty(status) && status == "2")
        {
            strwhere += " and status=2";
        }



        mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            // Single quotes are doubled so the value stays inside the LIKE literal.
            strwhere += " and mobile like '%" + mobile.Replace("'", "''") + "%'";
        }

        if (!string.IsNullOrEmpty(taskid))
        {
            strwhere += " and taskid='" + taskid + "'";
        }
        // With showdedcutes equal to 1, rows whose interfaceid is 0 are excluded.
        if (u.showdedcutes == 1)//如果只能查扣量短信
        {
            strwhere += " and interfaceid!=0 ";
        }
        
        int count = 0;
       
        if (!string.IsNullOrEmpty(tTask.startTime))
        {
            DateTime timeStar = System.Convert.ToDateTime(tTask.startTime);
            // Integer week number from the day of year: day 46 gives 46 / 7 = 6, so weeks 6 to 7
            // are passed to weekIndexStr.
            int newstarSta = timeStar.DayOfYear / 7;
            strwhere += MyPage.weekIndexStr(newstarSta, newstarSta + 1);
        }

        string colums = " * ";
        string order = "order by id desc";

        BLL.StatusBLL sbll = new BLL.StatusBLL();
        // A missing or non-numeric "page" value uses the fallback of 1 passed here.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        table = "tbl_sms_log";
        // count comes back by ref as the total number of matching rows, which drives the pager
        // below.
        System.Collections.Generic.List<_status> statuslist = sbll.GetPageList(pageSize, PageIndex
            , strwhere, colums, ref count, order, table);





        if (statuslist != null && statuslist.Count > 0)
        {
            System.Collections.Generic.List<Model.Interface> interface_list = new BLL.InterfaceBLL().GetModelList("");

            foreach (_status s in statuslist)
            {
                string sstatus = "";
                // Status 2 is shown as a failure; every other status value is shown as a success.
                if (s.status == 2)
                {
                    sstatus = "发送失败";
                }
                else
                {
                    sstatus = "发送成功";
                }
                // For these users, rows with interfaceid 0 show the submitted label, whatever
                // their status.
                if (u.dedcutescont == 1 && s.interfaceid == 0)
                {
                    sstatus = "提交成功";
                }
                string title = "";
                string account = "";
                // Stops at the first match; with no match, name and account stay blank.
                foreach (user uitem in user_list)
                {
                    if (uitem.userid == s.userid)
                    {
                        title = uitem.realname;
                        account = uitem.account;
                        break;
                    }
                }

                string interfacename = "";
                // There is no break, so the last interface with a matching id supplies the name.
                foreach (Model.Interface inter in interface_list)
                {
                    if (inter.interfaceID == s.interfaceid)
                    {
                        interfacename = inter.interfaceName;
                    }

                }



                DateTime dtime = s.receivetime;
                string Util_time = dtime.ToString();

                // A default DateTime formats with year 0001 in common cultures, so an unset
                // receive time shows as blank.
                if (Util_time.IndexOf("000") == 0)
                {
                    Util_time = "";
                }
                sb += "<TR><td style='padding-left:5px;'>" + s.taskid + "</td>";
                
                // Unlike the other flags, the account column appears when this flag is 0.
                if (u.isshouwaccount == 0)
                {
                    sb += "<td>" + account + "</td>";
                }
                if (u.SeeRealname == 1)
                {
                    sb += "<td>" + title + "</td>";
                }
                sb += "<td>" + HttpUtility.HtmlEncode(s.mobile) + "</td>";
                if (u.isshowinterface == 1)
                {
                    sb += "<td>" + interfacename + "</td>";
                }
                sb += "<td>" + sstatus + "</td><td>" + s.addtime + "</td>";
                if (u.SeeSubmitRe == 1)
                {
                    sb += "<td>" + s.SubmitErrorCode + "</td>";
                }
                if (!string.IsNullOrEmpty(u.showupTime) && u.showupTime.Equals("0"))
                {
                    sb += "<td>" + Util_time + "</td>";
                }

                if (u.SeeSendRe == 1)
                {
                    sb += "<td>" + s.ReportErrorCode + "</td>";
                }
                // mid makes each div id unique, so clicking a cell copies only that row's content.
                sb += "<td width='250' onclick='copyText(document.getElementById(\"taskid"+s.mid+"\"))' ><div id='taskid" + s.mid + "'>" + HttpUtility.HtmlEncode(s.content) + "</div></td></TR>";
            }
        }

        else
        {
            // One cell spans eleven columns so the message fills the whole table width.
            sb += "<TR><td colspan='11' style='padding-left:5px;'>暂无状态</td></TR>";
        }
        RecordCount = count;
        int page = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // The filter values are URL-encoded into the pager links so that moving to another page
        // keeps the same filter.
        pageStr = MyPage.PageShow(pageSize, RecordCount, page, PageIndex, "mobile=" + HttpUtility.UrlEncode(mobile) + "&taskid=" + HttpUtility.UrlEncode(taskid) + "&status=" + HttpUtility.UrlEncode(status), "", "", "条短信状态");
        return sb;
    }




}
