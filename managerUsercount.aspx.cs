/*
 * Builds the HTML table rows for a per-user registration report and stores them in ViewState on
 * the first request. Page_Load turns away visitors with no session user or without right 284, then
 * reads the session user into u before calling getList, which depends on it. getList builds one
 * SQL-style filter from the viewer's user type, a date range and an optional account, then queries
 * once for each user of usertype 1. For each such user it emits the matching accounts and their
 * count, once for all matches and once for those with point=0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using BLL;
using System.Text;

public partial class _managerUsercount : Common.Base
{
    /// <summary>
    /// Session user, assigned in Page_Load before getList runs; getList reads its usertype and
    /// userid, so calling getList while u is null throws NullReferenceException.
    /// </summary>
    public Model.user u;
    #region 属性
    private string _starttime;
    /// <summary>
    /// Set by getList to the yyyy-MM-dd form of the start date actually used in the filter.
    /// </summary>
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    private string _account;
    /// <summary>
    /// Raw account value from the request, as set by getList; only the SQL literal copy has its
    /// quotes doubled.
    /// </summary>
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    private string _company;
    public string company
    {
        get { return _company; }
        set { _company = value; }
    }
    private string _endtime;
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    #endregion


    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request builds the report; postbacks leave the ViewState value as it is.
        if (!Page.IsPostBack )
        {
            if (Session["userinfo"] == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // A user without the right gets an alert script that sends the browser to
            // Default.aspx; Response.End stops the rest of the page from being produced.
            if (!checkright(284))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)(Session["userinfo"]);
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }

            // The generated rows are kept under the countList key.
            ViewState["countList"] = getList();
        }
    }

    public string getList()
    {
        string strList = "";
        // The leading "1=1" lets every later condition be appended with " and " whatever branch
        // runs.
        string str_pagestart = " 1=1 and usertype in (4,5)";

        UserBLL ub = new UserBLL();
        // Scopes the report to the viewer's own users: downlevel matches on businessuserid,
        // servicestation on serviceuserid, manageruser on manageruserid; gd and any other type get
        // no extra restriction.
        if (u.usertype == (int)Model.codedic.UserType.downlevel)
        {
            str_pagestart += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == (int)Model.codedic.UserType.gd)
        {
            //nothing
        }
        else if (u.usertype == (int)Model.codedic.UserType.servicestation)
        {
            str_pagestart += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == (int)Model.codedic.UserType.manageruser)
        {
            str_pagestart += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        starttime = Request["starttime"];
        DateTime startDate;
        // A missing or unparseable start date falls back to today; a parsed one is rewritten as
        // yyyy-MM-dd, so the SQL literal below always has that shape.
        if (string.IsNullOrEmpty(starttime) || !DateTime.TryParse(starttime, out startDate))
        {
            starttime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        else
        {
            starttime = startDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
        endtime = Request["endtime"];
        DateTime endDate;
        if (string.IsNullOrEmpty(endtime) || !DateTime.TryParse(endtime, out endDate))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        else
        {
            endtime = endDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
        // The bounds cover whole days, from midnight on the start date through 23:59:59 on the end
        // date, so equal dates select one full day.
        str_pagestart += " and createtime>='" + starttime +" 00:00:00'";
        str_pagestart += " and createtime<='" + endtime + " 23:59:59'";

        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            // Single quotes in the account are doubled so the value stays inside its SQL string
            // literal.
            str_pagestart += " and businessuserid in (select userid from tbl_user where account = '" + account.Replace("'", "''") + "')";
        }



        BLL.UserBLL ubll = new BLL.UserBLL();
        List<Model.user> businessUser = ubll.GetModelList(" 1=1 and usertype=1");//获取id的地市列表
        // With no usertype 1 users the table gets a single placeholder row instead.
        if (businessUser!=null&&businessUser.Count>0)//判断是否符合条件
        {
            foreach(Model.user um in businessUser)//循环
            {
                strList += "<TR>";
               strList += "<td>"+HttpUtility.HtmlEncode(um.account)+"</td>";
                //地市下包含的所有用户（手机用户和快捷用户）
               List<Model.user> countMobile = ubll.GetModelList( str_pagestart + " and businessuserid=" + um.userid + "" );
               // Counted while looping, so it equals the number of users listed in the cell.
               int countMobileI = 0;
               strList = strList + "<td>";
                if (countMobile!=null&&countMobile.Count>0)
                {
                    foreach (Model.user umlist in countMobile)
                    {
                        countMobileI++;
                        // The link target depends on the viewer's rights: full view links to
                        // usershow.aspx, the reduced view right to usershowFast.aspx, and without
                        // either the account is shown as plain text.
                        if (checkright((int)Common.EN_Rights.客户管理_查看))
                        {
                            strList = strList + "<a href='usershow.aspx?userid=" + umlist.userid + "'>" + HttpUtility.HtmlEncode(umlist.account) + "</a> ";
                        }
                        else if (checkright((int)Common.EN_Rights.客户管理_查看极简模式))
                        {
                            strList = strList + "<a href='usershowFast.aspx?userid=" + umlist.userid + "'>" + HttpUtility.HtmlEncode(umlist.account) + "</a> ";
                        }
                        else
                        {
                            strList = strList + " " + HttpUtility.HtmlEncode(umlist.account) + " ";
                        }
                    }
                }
                strList = strList + "</td>";
                strList = strList + "<td>" + countMobileI + "</td>";
                //地市下包含的所有快捷用户
                List<Model.user> countFast = ubll.GetModelList(str_pagestart + " and point=0 and businessuserid=" + um.userid + "" );
                int countFastI = 0;
                strList = strList + "<td>";
                if (countFast != null && countFast.Count > 0)
                {
                    foreach (Model.user umlist in countFast)
                    {
                        countFastI++;
                        if (checkright((int)Common.EN_Rights.客户管理_查看))
                        {
                            strList = strList + "<a href='usershow.aspx?userid=" + umlist.userid + "'>" + HttpUtility.HtmlEncode(umlist.account) + "</a> ";
                        }
                        else if (checkright((int)Common.EN_Rights.客户管理_查看极简模式))
                        {
                            strList = strList + "<a href='usershowFast.aspx?userid=" + umlist.userid + "'>" + HttpUtility.HtmlEncode(umlist.account) + "</a> ";
                        }
                        else
                        {
                            strList = strList + " " + HttpUtility.HtmlEncode(umlist.account) + " ";
                        }
                    }
                }
                strList = strList + "</td>";
                strList = strList + "<td>" + countFastI + "</td>";

                strList += "</TR>";
            }
         
        }
        else
        {
            // colspan 10 lets the message span the table width.
            strList += "<TR><td colspan='10' style='padding-left:5px;'>暂无数据</td></TR>";
        }
        return strList;
    }
}
