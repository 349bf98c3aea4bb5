/*
 * Code-behind for a paged, filterable list of tbl_ex_scsubjectclass rows, with single, checked-row
 * and delete-all actions. On the first request Page_Load checks the session user, runs the delete
 * action named by the "action" request value, and otherwise renders the table rows into ViewState
 * through getList. getList turns request filters into a WHERE clause, fetches one page through the
 * business layer, encodes each cell as HTML, and stores the total count and the pager markup in
 * properties the page reads. Each delete path writes a log entry, emits an alert script that
 * reloads the list, and ends the response.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Collections.Generic;

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public class _scsubjectclass : Common.Base
{
    #region 全局变量
    public Model.user u;

    /// <summary>
    /// Rows per page, passed both to GetPageList and to the pager, so the two always agree on page
    /// boundaries.
    /// </summary>
    private int pageSize = 50;
    private int pageIndex = 1;
    /// <summary>
    /// Dictionary exposed through ParmMap.
    /// </summary>
    private IDictionary map = new Dictionary<string, string>();
    private int recordCount;
    private string _pageStr = "";

    private int _id;
    private string _stname;
    private string _styears;
    private string _stsubject;
    private string _stteacher;
    private string _stweeks;
    private string _stdays;
    private string _stdaystime;
    private string _stdayslong;
    private string _stheadmaster;
    private int _userid;
    private DateTime _createtime;
    private string _descs;
    private string _starttime;
    private string _endtime;
    #endregion

    /// <summary>
    /// All work happens only on the initial GET; postbacks render whatever ViewState already holds.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing session user is sent to the session page before any other check or action
            // runs.
            if (Session["userinfo"] == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }
            // Runs the shared request screening before the session user is read and any action is
            // handled.
            Common.DataSecurity.ProcessRequest();
           
            u = (Model.user)this.Session["userinfo"];
            // If the session entry is present but not a usable user, the script alerts and returns
            // to the home page, and Response.End stops this request.
            if (u == null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "../Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            // A missing action becomes an empty string so the Equals calls below cannot throw on
            // null.
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            //删除、清空只限添加、编辑页所允许的账户(issub 1)
            if ((action.Equals("del") || action.Equals("delschecks") || action.Equals("delsalls")) && u.issub != 1)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "../Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            //执行相应的动作
            if (action.Equals("del"))
            {

                deleteDatas(Request["id"]);
            }
            else if (action.Equals("delschecks"))
            {

                delschecksDatas(Request["checkarrays"]);
            }
            else if (action.Equals("delsalls"))
            {

                dtruncateDatas();
            }


            //查询数据
            ViewState["datasList"] = getList();
        }
    }

    #region 方法
    /// <summary>
    /// Doubles single quotes so a value fits inside a quoted SQL literal, e.g. O'Neil becomes
    /// O''Neil.
    /// </summary>
    private static string SqlText(string value)
    {
        return value.Replace("'", "''");
    }

    /// <summary>
    /// Convert.ToString turns a null object into an empty string, so null columns render as empty
    /// cells.
    /// </summary>
    private static string HtmlText(object value)
    {
        return HttpUtility.HtmlEncode(Convert.ToString(value));
    }

    /// <summary>
    /// Builds the filtered WHERE clause, fetches one page of rows and returns them as table-row
    /// HTML; it also sets RecordCount and pageStr as side effects.
    /// </summary>
    public string getList()
    {

        StringBuilder strOption = new StringBuilder();
        StringBuilder sb = new StringBuilder();

        // Starting with " 1=1 " lets every filter be appended with a leading "and", whether or not
        // an earlier filter was added.
        strOption.Append(" 1=1 ");
        sb.Append("");

        stname = Request["stname"];

        // Empty filters add nothing; for example stname "Ma" adds " and stname like '%Ma%' ".
        if (!string.IsNullOrEmpty(stname))
        {
            strOption.Append(" and stname like '%")
                    .Append(SqlText(stname)).Append("%' ");
        }
        styears = Request["styears"];

        if (!string.IsNullOrEmpty(styears))
        {
            strOption.Append(" and styears like '%")
                    .Append(SqlText(styears)).Append("%' ");
        }
        stsubject = Request["stsubject"];

        if (!string.IsNullOrEmpty(stsubject))
        {
            strOption.Append(" and stsubject like '%")
                    .Append(SqlText(stsubject)).Append("%' ");
        }
        stteacher = Request["stteacher"];

        if (!string.IsNullOrEmpty(stteacher))
        {
            strOption.Append(" and stteacher like '%")
                    .Append(SqlText(stteacher)).Append("%' ");
        }
        stheadmaster = Request["stheadmaster"];

        if (!string.IsNullOrEmpty(stheadmaster))
        {
            strOption.Append(" and stheadmaster like '%")
                    .Append(SqlText(stheadmaster)).Append("%' ");
        }

        stheadmaster = Request["stheadmaster"];

        if (!string.IsNullOrEmpty(stheadmaster))
        {
            strOption.Append(" and stheadmaster like '%")
                    .Append(SqlText(stheadmaster)).Append("%' ");
        }

        starttime = Request["starttime"];

        // starttime and endtime bound the stdays column as quoted string comparisons, inclusive at
        // both ends.
        if (!string.IsNullOrEmpty(starttime))
        {
            strOption.Append(" and stdays >='")
                    .Append(SqlText(starttime)).Append("' ");
        }
        endtime = Request["endtime"];

        if (!string.IsNullOrEmpty(endtime))
        {
            strOption.Append(" and stdays <='")
                    .Append(SqlText(endtime)).Append("' ");
        }

        int total = 0;
        string field = "*";
        string order = "order by id desc";
        BLL.TblExScsubjectclassBLL tblExChsubclassBLL = new BLL.TblExScsubjectclassBLL();
        // A missing or non-numeric page value falls back to page 1.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        // total receives the matching row count across all pages, not just this page's rows.
        List<Model.TblExScsubjectclass> tblExChsubclassList = tblExChsubclassBLL.GetPageList(pageSize, PageIndex, strOption.ToString(), field, out total, order);
        if (tblExChsubclassList != null && tblExChsubclassList.Count > 0)
        {
            foreach (Model.TblExScsubjectclass tblExChsubclass in tblExChsubclassList)
            {
                sb.Append("<TR>");
                // Each row's checkbox carries the record id; the checked values are what the
                // delschecks action receives as checkarrays.
                sb.Append("<td style='padding-left:5px;'><input type='checkbox' name='checksinfo' value='").Append(tblExChsubclass.id).Append("' />").Append(HtmlText(tblExChsubclass.stname)).Append("</td>");
                sb.Append("<td>").Append(HtmlText(tblExChsubclass.styears)).Append("</td>");
                sb.Append("<td>").Append(HtmlText(tblExChsubclass.stsubject)).Append("</td>");
                sb.Append("<td>").Append(HtmlText(tblExChsubclass.stteacher)).Append("</td>");
                sb.Append("<td>").Append(HtmlText(tblExChsubclass.stweeks)).Append("</td>");
                sb.Append("<td>").Append(HtmlText(tblExChsubclass.stdays)).Append("</td>");
                sb.Append("<td>").Append(HtmlText(tblExChsubclass.stdaystime)).Append("</td>");
                sb.Append("<td>").Append(HtmlText(tblExChsubclass.stdayslong)).Append("</td>");
                sb.Append("<td>").Append(HtmlText(tblExChsubclass.stheadmaster)).Append("</td>");
                sb.Append("<td>").Append(HtmlText(tblExChsubclass.stnos)).Append("</td>");
                sb.Append("<td>");
                // The delete link calls the page script deletes with the row id; the edit link
                // opens the edit page for the same id.
                sb.Append("<a href='#' onclick='deletes(").Append(tblExChsubclass.id).Append(")'>删除</a> ");
                sb.Append("| <a href='scsubjectclassedit.aspx?id=").Append(tblExChsubclass.id).Append("'>编辑</a>  ");
                sb.Append("</td>");
                sb.Append("</TR>");
            }
        }
        else
        {
            // Shown when the query returns null or no rows; the colspan covers the whole table
            // width.
            sb.Append("<TR><td colspan='16' style='padding-left:5px;'>暂无课消明细</td></TR>");
        }
        RecordCount = total;
        int page = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // Carries the current filter values into the pager links so that changing pages keeps the
        // same filters; a null filter adds nothing after its "=".
        String url = "stname=" + stname + "&styears=" + styears + "&stsubject=" + stsubject + "&stteacher=" + stteacher + "&stheadmaster=" + stheadmaster + "&starttime=" + starttime + "&endtime=" + endtime;

        // The pager markup is stored in pageStr for the page to render.
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, page, PageIndex, url, "", "", "个课消明细");
        return sb.ToString();
    }


    /// <summary>
    /// Deletes one record by id, logs the outcome with the user's IP, real name and user id, then
    /// alerts and reloads the list.
    /// </summary>
    public void deleteDatas(string id)
    {
        Model.TblExScsubjectclass model = new Model.TblExScsubjectclass();
        // The id is taken from Request["id"]; a missing or non-numeric value makes int.Parse
        // throw.
        int ids = int.Parse(Request["id"]);
        BLL.TblExScsubjectclassBLL bllsub = new BLL.TblExScsubjectclassBLL();
        int ret = bllsub.Delete(ids);
        // Delete returning a positive count counts as success; zero means no row had that id.
        if (ret > 0)
        {
            Session["userinfo"] = u;
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = u.realname + "删除课消明细" + ids + "信息成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('删除课消明细成功');location.href='scsubjectclass.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = u.realname + "删除课消明细" + ids + "信息失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('删除课消明细失败');location.href='scsubjectclass.aspx';</script>");
            Response.End();
        }
    }
    /// <summary>
    /// Deletes the checked records given as a comma-separated id list, then logs and reloads like
    /// deleteDatas.
    /// </summary>
    public void delschecksDatas(string checkarrays)
    {
        List<string> idList = new List<string>();
        if (!string.IsNullOrEmpty(checkarrays))
        {
            // Items that do not parse as integers are dropped after trimming, e.g. "3, x,7" yields
            // the id list 3,7.
            foreach (string item in checkarrays.Split(','))
            {
                int checkId;
                if (int.TryParse(item.Trim(), out checkId))
                {
                    idList.Add(checkId.ToString());
                }
            }
        }

        int ret = Common.DbHelperSQL.ExecuteSql("delete from tbl_ex_scsubjectclass where id in (" + string.Join(",", idList) + ")");
        // Any non-negative result counts as success, including zero rows deleted.
        if (ret >= 0)
        {
            Session["userinfo"] = u;
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            // The log records the raw checkarrays text, not the filtered id list.
            log.content = u.realname + "删除课消明细" + checkarrays + "信息成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('删除课消明细成功');location.href='scsubjectclass.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = u.realname + "删除课消明细" + checkarrays + "信息失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('删除课消明细失败');location.href='scsubjectclass.aspx';</script>");
            Response.End();
        }
    }

    /// <summary>
    /// Removes every row from tbl_ex_scsubjectclass, then logs, alerts and reloads the list.
    /// </summary>
    private void dtruncateDatas()
    {
        int ret = Common.DbHelperSQL.ExecuteSql("delete from tbl_ex_scsubjectclass ");
        // A non-negative count from ExecuteSql is treated as success, so an already empty table
        // also reports success.
        if (ret >= 0)
        {
            Session["userinfo"] = u;
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = u.realname + "清空课消明细信息成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('清空课消明细成功');location.href='scsubjectclass.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = u.realname + "清空课消明细信息失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('清空课消明细失败');location.href='scsubjectclass.aspx';</script>");
            Response.End();
        }
    }

    #endregion

    #region 属性
    /// <summary>
    /// Set from the page request value in getList and passed to the pager as the current page.
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }


    /// <summary>
    /// Total matching rows from the last getList call, used by the pager to work out the page
    /// count.
    /// </summary>
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }


    public IDictionary ParmMap
    {
        get { return map; }
        set { map = value; }
    }


    /// <summary>
    /// Upper bound for stdays; filled from the endtime request value in getList and repeated in the
    /// pager URL.
    /// </summary>
    public string endtime
    {
        get
        {
            return _endtime;
        }

        set
        {
            _endtime = value;
        }
    }

    /// <summary>
    /// Lower bound for stdays; filled from the starttime request value in getList and repeated in
    /// the pager URL.
    /// </summary>
    public string starttime
    {
        get
        {
            return _starttime;
        }

        set
        {
            _starttime = value;
        }
    }

    public int id
    {
        get
        {
            return _id;
        }

        set
        {
            _id = value;
        }
    }

    /// <summary>
    /// stname, styears, stsubject, stteacher and stheadmaster hold the filter values getList reads
    /// from the request, so the pager URL can repeat them.
    /// </summary>
    public string stname
    {
        get
        {
            return _stname;
        }

        set
        {
            _stname = value;
        }
    }

    public string styears
    {
        get
        {
            return _styears;
        }

        set
        {
            _styears = value;
        }
    }

    public string stsubject
    {
        get
        {
            return _stsubject;
        }

        set
        {
            _stsubject = value;
        }
    }

    public string stteacher
    {
        get
        {
            return _stteacher;
        }

        set
        {
            _stteacher = value;
        }
    }

    public string stweeks
    {
        get
        {
            return _stweeks;
        }

        set
        {
            _stweeks = value;
        }
    }

    public string stdays
    {
        get
        {
            return _stdays;
        }

        set
        {
            _stdays = value;
        }
    }

    public string stdaystime
    {
        get
        {
            return _stdaystime;
        }

        set
        {
            _stdaystime = value;
        }
    }

    public string stdayslong
    {
        get
        {
            return _stdayslong;
        }

        set
        {
            _stdayslong = value;
        }
    }

    public string stheadmaster
    {
        get
        {
            return _stheadmaster;
        }

        set
        {
            _stheadmaster = value;
        }
    }

    public int userid
    {
        get
        {
            return _userid;
        }

        set
        {
            _userid = value;
        }
    }

    public DateTime createtime
    {
        get
        {
            return _createtime;
        }

        set
        {
            _createtime = value;
        }
    }

    public string descs
    {
        get
        {
            return _descs;
        }

        set
        {
            _descs = value;
        }
    }
    #endregion
}
