/*
 * Streams a CSV download that summarises, for each customer, the task count, submitted count and
 * success count, and ends with a totals row. On first load, Page_Load checks the session user,
 * stores it in u and calls getList. getList builds a SQL filter from the user's type and the
 * starttime, endtime, company and account request values, storing those values in the properties
 * as it goes. It fetches the rows through MMSTaskBLL and hands them to CreateExcel, which writes
 * the file straight to the response and ends it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

using Model;
using BLL;
using System.Collections.Generic;

using Common;
/// <summary>
/// usermmscountexcel 的摘要说明
/// </summary>
public class _excel_usermmscountexcel : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    private int pageIndex = 1;
    private string _table = "";
    private string _month = "";
    private string _company = "";
    private string _mobile = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _userid = "";
    private string _pageStr = "";
  

    private string _account = "";
    public Model.user u;

    private int recordCount;

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)this.Context.Profile); }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The export runs only on the initial request, not on postbacks.
        if (!IsPostBack)
        {

            object userObj = this.Session["userinfo"];
            // With no user in session the request is transferred to the session page and the
            // response is ended, so getList never runs without a user.
            if (userObj == null)
            {

                this.Server.Transfer("../session.aspx"); ;

                this.Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            // u must be set before getList, which reads u.usertype and u.userid to scope the
            // query.
            this.u = (Model.user)this.Session["userinfo"];

            string action1 = Request["action"];
            getList();
        }
    }
    public void getList()
    {
        string[] title1 = { "客户", "任务数","提交数量","成功数量"};
        // Starting with " 1=1 " lets every later condition be appended as " and ..." whichever
        // filters are present.
        string where = " 1=1 ";

         
           string  userid1 = Request["userid"];
        UserBLL userbll = new UserBLL();
        // Business, service and manager users see only customers whose tbl_user row names them in
        // the matching column; finance and any other type get no user restriction.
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
        starttime=Request["starttime"];
        endtime=Request["endtime"];
        // A date-only input D becomes createTime>='D 00:00:00', and the end date gets 23:59:59, so
        // both whole days are included; single quotes are doubled to keep the value inside the
        // literal.
        if (!string.IsNullOrEmpty(starttime))
        {
            where = where + " and createTime>='" + starttime.Replace("'", "''") + " 00:00:00'";
        }
        if (!string.IsNullOrEmpty(endtime))
        {
            where = where + " and createTime<='" + endtime.Replace("'", "''") + " 23:59:59'";

        }
        company = Request["company"];
        // Company and account are substring matches with LIKE '%value%'; account is resolved
        // through a subquery on tbl_user.
        if (!string.IsNullOrEmpty(company))
        {
            where = where + " and company like '%" + company.Replace("'", "''") + "%'";
        }
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            where = where + " and userid in (select userid from tbl_user where account like '%" + account.Replace("'", "''") + "%')";
        }
        MMSTaskBLL mmsTaskBll = new MMSTaskBLL();

        List<counttask> countList = mmsTaskBll.GetCountList( where);
        // The file name embeds a timestamp whose hh is the 12-hour clock, followed by
        // ten-thousandths of a second from ffff.
        CreateExcel(countList, title1, "usercount" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
    }
    public void CreateExcel(List<counttask> statusList, string[] title, string FileName)
    {
        System.Web.HttpResponse res = this.Page.Response;

        res.ContentType = "text/csv";

        // GB2312 is the encoding applied to the response text, including the Chinese header and
        // total labels.
        res.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");

        res.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);



        string titleRow = "";
        string data = "";
        for (int i = 0; i < title.Length; i++)
        {
            // The last title ends the row with a newline instead of a comma, giving
            // 客户,任务数,提交数量,成功数量 then a line break.
            if (i == title.Length - 1)
            {
                titleRow = titleRow + title[i] + "\n";
            }
            else
            {
                titleRow = titleRow + title[i] + ",";
            }
        }
        res.Write(titleRow);
        // A null list yields a file with only the header row and no totals.
        if (statusList != null)
        {
            // Only the submitted and success columns are summed; the totals row puts a dash under
            // the task-count column.
            int countmobile = 0;
            int sumsuccess = 0;
            foreach (counttask lb in statusList)
            {
                countmobile += lb.total;
                sumsuccess += lb.success;

          

                data = data + lb.company + "," + lb.tasknum+"," + lb.total + "," + lb.success +  "\n";
                res.Write(data);
                data = "";
            }
            data = data + "总计" + ",——," + countmobile+ "," + sumsuccess +"\n";
            res.Write(data);

          
        }
        // Ending the response keeps the page's markup out of the downloaded CSV.
        res.End();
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

    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
}
