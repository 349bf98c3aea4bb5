/*
 * Builds the rows of an HTML table of task counts per company for the user held in session. On
 * first load, Page_Load sends visitors with no session user to session.aspx, then stores that user
 * in u. It next calls getList and keeps the returned markup in ViewState under "countList".
 * getList filters rows by the user's type and an optional date range, fetches them through
 * TaskBLL.GetCountList and renders one row per company plus a totals row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;
using System.Web.Profile;
using BLL;
using Model;
using ASP;

public class _subusercount :Base, IRequiresSessionState
{
    /// <summary>
    /// Assigned in Page_Load before getList runs; getList reads u directly, so calling it before
    /// this is set would fail on a null reference.
    /// </summary>
    public user u;
    // Properties
    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)base.Context.Profile;
        }
    }

    protected global_asax ApplicationInstance
    {
        get
        {
            return (global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        { //判断页面是否是首次被加载
            object obj = base.Session["userinfo"];
            if (obj == null)
            {
                // With no user in session the request goes to session.aspx, so the cast of the
                // session value below is reached only when a user is stored.
                base.Server.Transfer("session.aspx");
                base.Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)base.Session["userinfo"];
            string action = base.Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }

            // Runs only when IsPostBack is false, so postbacks reuse the stored markup instead of
            // querying again.
            ViewState["countList"] = getList();
        }
    }
    /// <summary>
    /// Filled from the request inside getList, so these hold the raw strings of the last query,
    /// even when they could not be parsed.
    /// </summary>
    private string _starttime;
    public string starttime
    {
        get
        {
            return this._starttime;
        }
        set
        {
            this._starttime = value;
        }
    }
    private string _endtime;
    public string endtime
    {
        get
        {
            return this._endtime;
        }
        set
        {
            this._endtime = value;
        }
    }
    /// <summary>
    /// 获取数据
    /// </summary>
    /// <returns>数据</returns>
    public string getList()
    {
        string str = "";
        // The always-true " 1=1 " lets every later filter be appended as " and ..." without
        // checking whether it is the first condition.
        string strWhere = " 1=1 ";
        string userid = base.Request["userid"];
        UserBLL Users_Bll = new UserBLL();
        
        // Types 1, 3, 2 and 6 limit rows to users whose businessuserid, financialuserid,
        // serviceuserid or manageruserid equals this account; any other type adds no limit.
        if (u.usertype == UserType.business)  //短信网关客户
        {
            strWhere += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)  //财务
        {
            strWhere += " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.service)
            strWhere += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        else if (u.usertype == UserType.manager)
            strWhere += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        starttime = Request["starttime"];
        endtime = Request["endtime"];
        DateTime startDate;
        // Only values DateTime.TryParse accepts add a filter. Each is rewritten as an invariant
        // yyyy-MM-dd day, from 00:00:00 for the start and to 23:59:59 for the end, so both days
        // are included whole.
        if (!string.IsNullOrEmpty(starttime) && DateTime.TryParse(starttime, out startDate))
        {
            strWhere += " and createTime>='" + startDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " 00:00:00'";
        }
        DateTime endDate;
        if (!string.IsNullOrEmpty(endtime) && DateTime.TryParse(endtime, out endDate))
        {
            strWhere += " and createTime<='" + endDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " 23:59:59'";
        }
        TaskBLL Task_Bll = new TaskBLL();
        List<counttask> list = Task_Bll.GetCountList(strWhere);
        // A null or empty result yields a single five-column placeholder row instead of a totals
        // row.
        if (list != null && list.Count >0)
        {
            int total = 0;
            int success = 0;
            int allsuccess = 0;
            int alltotalsuccess = 0;
            foreach (var item in list)
            {
                 // When isstatus is 1, each row gets a fifth allsuccess column and left padding.
                 // Otherwise rows have company, task count, total and alltotalsuccess only.
                 if (u.isstatus == 1)
                {
                    total += item.total;
                    success += item.success;
                    allsuccess += item.allsuccess;
                    alltotalsuccess += item.alltotalsuccess;
                    // Only the company name is HTML-encoded; the numeric fields are written as
                    // they are.
                    str += "<TR><td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(item.company) + "</td><td>" + item.tasknum + "</td><td>" + item.total + "</td><td>" + item.alltotalsuccess + "</td><td>" + item.allsuccess + "</td></TR>";
                }
                else { 
                    total += item.total;
                    success += item.success;
                    allsuccess += item.allsuccess;
                    alltotalsuccess += item.alltotalsuccess;
                    str += "<TR><td>" + HttpUtility.HtmlEncode(item.company) + "</td><td>" + item.tasknum + "</td><td>" + item.total + "</td><td>" + item.alltotalsuccess + "</td></TR>";
                }


            }
            // Example: two companies with total 10 and 5 give a totals row showing 15, with "——"
            // in the task count column.
            if (u.isstatus == 1) { 
                str += "<TR><td style='padding-left:5px;'>总计</td><td>——</td><td>" + total + "</td><td>" + alltotalsuccess + "</td><td>" + allsuccess + "</td></TR>";
            }
            else {
                str += "<TR><td style='padding-left:5px;'>总计</td><td>——</td><td>" + total + "</td><td>" + alltotalsuccess + "</td></TR>";
            }
        }
        else {
            str += "<TR><td colspan='5' style='padding-left:5px;'>暂无数据</td></TR>";
        }
        return str;
    }
}
