/*
 * Builds an HTML summary of task counts per account for a date range. On first load, Page_Load
 * turns away a request with no session user or without right 86, then stores the session user in
 * u. It then calls getList, which builds a SQL filter from that user's role and the starttime,
 * endtime and account request values. The filter is passed to MMSTaskBLL.GetCountList, each result
 * becomes a table row, and a totals row is added. The markup is kept in ViewState["countList"],
 * and the three properties hold the filter values actually used.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using Common;
using System.Text;
using System.Web.UI.WebControls;

using Model;
using ASP;
using System.Web.Profile;
using BLL;

public class _mmsusercount : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected global_asax ApplicationInstance
    {
        get
        {
            return (global_asax)Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Assigned in Page_Load just before getList runs. getList reads u.usertype and u.userid, so it
    /// cannot be called before this assignment.
    /// </summary>
    public user u;

    #region 属性
    private string _starttime;
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }

    private string _endtime;
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }

    private string _account = "";
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {

        // On postback nothing is rebuilt, so the table stays whatever ViewState already holds.
        if (!IsPostBack)
        {
            object t = Session["userinfo"];
            if (t == null)
            {

                Server.Transfer("session.aspx");
                Response.End();
            }
            // A user lacking right 86 gets a script that shows an alert and redirects to
            // Default.aspx, and then the response ends.
            if (!base.checkright(86))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(@"<script language='javascript' defer>");
                sb.AppendFormat(@"alert('{0}');", "无访问权限");
                sb.AppendFormat(@"location.href='{0}'", "Default.aspx");
                sb.Append(@"</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];

            if (string.IsNullOrEmpty(action))
                action = "";
            ViewState["countList"] = getList();

        }
    }

    public string getList()
    {
        string strlist = "";

        // Starting with " 1=1 " lets every later condition begin with "and", whichever conditions
        // end up applying.
        string sqlstr = " 1=1 ";
        string userid = Request["userid"];
        // Each of the four roles limits results to users whose matching column (businessuserid,
        // financialuserid, serviceuserid or manageruserid) equals the current user's id. Any other
        // user type gets no role limit.
        if (u.usertype == (int)Common.usertype.管理员)
        {
            sqlstr += " and userid in (select userid from tbl_user where businessuserid=" +
              u.userid + ")";
        }
        if (u.usertype == (int)Common.usertype.财务)
        {
            sqlstr += " and userid in (select userid from tbl_user where financialuserid=" +
              u.userid + ")";
        }
        if (u.usertype == (int)Common.usertype.客服)
        {
            sqlstr += " and userid in (select userid from tbl_user where serviceuserid=" +
              u.userid + ")";
        }
        if (u.usertype == (int)Common.usertype.服务器维护)
        {
            sqlstr += " and userid in (select userid from tbl_user where manageruserid=" +
              u.userid + ")";
        }
        starttime = Request["starttime"];
        endtime = Request["endtime"];
        // Single quotes in supplied values are doubled before the value is placed inside the SQL
        // literal. With no start, the filter begins at today's midnight ("yyyy-MM-dd 00:00:00");
        // with no end, it stops at the current time, so the default range is today so far.
        if (!string.IsNullOrEmpty(starttime))
        {

            sqlstr += " and createTime>='" + starttime.Replace("'", "''") + "'";

        }
        else
        {
            starttime = System.DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
            sqlstr += " and createTime>='" + starttime + "'";
        }
        if (!string.IsNullOrEmpty(endtime))
        {

            sqlstr += " and createTime<='" + endtime.Replace("'", "''") + "'";
        }
        else
        {
            endtime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            sqlstr += " and createTime<='" + endtime + "'";
        }
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            // The account filter is a substring match, so "ab" matches any account containing
            // "ab".
            sqlstr += " and userid in (select userid from tbl_user where account like '%" + account.Replace("'", "''") + "%')";
        }

        MMSTaskBLL bll = new MMSTaskBLL();
        List<Model.counttask> list = bll.GetCountList(sqlstr);
        if (list != null && list.Count > 0)
        {
            // These sums feed the final 总计 row. For example, rows with total 10 and 5 and success
            // 8 and 4 give 15 and 12. The account and name text is HTML-encoded, while the numbers
            // are written as they are.
            int total = 0;
            int success = 0;
            foreach (Model.counttask ut in list)
            {
                total += ut.total;
                success += ut.success;
                strlist += "<TR><td style='padding-left:5px;'>" + System.Web.HttpUtility.HtmlEncode(ut.account) + "</td><td>" + System.Web.HttpUtility.HtmlEncode(ut.realname) +
                      "</td><td>" + ut.tasknum + "</td><td>" + ut.total + "</td><td>" + ut.success + "</td></TR>";
            }
            strlist += "<TR><td style='padding-left:5px;'>总计</td><td>——</td><td>——</td><td>" +
                 total + "</td><td>" + success + "</td></TR>";
        }
        else
        {
            // A null or empty result gives one placeholder row spanning all five columns.
            strlist += "<TR><td colspan='5' style='padding-left:5px;'>暂无数据</td></TR>";
        }
        return strlist;
    }

}
