/*
 * Lists rows of tbl_ex_scsttechatuseds on an admin page and deletes them on request. On a first,
 * non-postback load, Page_Load requires a user in session and reads the action parameter. The
 * actions del, delschecks and delsalls run only when the user's issub is 1, and they go to
 * deleteDatas, delschecksDatas and dtruncateDatas. Each of those logs the outcome, writes an
 * alert-and-redirect script and ends the response. Otherwise getList builds a LIKE filter from
 * request parameters, fetches one page through the BLL, renders HTML table rows, and fills
 * RecordCount and pageStr for the pager.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using System.Collections.Generic;
using Model;
using System.Text;
using Common;

public partial class _scsttechatuseds : Common.Base
{
    /// <summary>
    /// Rows per page, passed both to GetPageList and to MyPage.PageShow, so the fetched page and
    /// the pager links agree on page boundaries.
    /// </summary>
    private int pageSize = 500;
    /// <summary>
    /// Starts at 1 and is overwritten in getList from the page request parameter, which also falls
    /// back to 1.
    /// </summary>
    private int pageIndex = 1;
    /// <summary>
    /// Exposed through ParmMap; nothing shown here writes to it.
    /// </summary>
    private IDictionary map = new Dictionary<string, string>();
    //存放分页页面
    private string _pageStr = "";
    /// <summary>
    /// Total row count reported by GetPageList through its out parameter and copied here by getList
    /// through RecordCount.
    /// </summary>
    private int recordCount;

    /// <summary>
    /// The logged-in user, cast from Session["userinfo"] in Page_Load; the delete methods read
    /// realname and userid from it for their log entries, so they rely on Page_Load having set it
    /// first.
    /// </summary>
    public user u;
    private int _id ;
    private string _sttype ;
    private string _stname ;
    private string _styears ;
    private string _stnos ;
    private string _stteacher ;
    private string _stchats ;
    private string _stallmoneys ;
    private string _stunits ;
    private string _stclass ;
    private string _stremains ;
    private string _stusedclass ;
    private string _stleftclass ;
    private string _stsendclass ;
    private string _stleftmoneys ;
    private string _stallusedclass ;
    /// <summary>
    /// The string fields from here down hold their initializer text, or null, until their
    /// properties are set.
    /// </summary>
    private string _stterates = "0.02";
    private string _sttemoneys ;
    private string _stchatsrates = "0.03";
    private string _stchatsmoneys ;
    private string _islast = "0";
    private string _descs ;
    private int _userid ;
    private DateTime _createtime ;
    private string _stallusedmoneys ;
    private string _stsigntime ;
    private string _stschools ;

    /// <summary>
    /// All work happens only when IsPostBack is false, so a postback neither repeats a delete nor
    /// rebuilds the list.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object session = Session["userinfo"];
            if (session == null)
            {
                // Server.Transfer hands the request to the session page and Response.End stops
                // this one, so nothing below runs without a session user.
                Server.Transfer("../session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            // The cast yields null if the session value is null, and throws if it holds another
            // type; the null branch below answers with an alert and a redirect instead of the
            // list.
            u = (user)Session["userinfo"];
            if (u == null)
            {
                StringBuilder str = new StringBuilder();
                str.Append("<script language='javascript' defer>");
                str.AppendFormat("alert('{0}');", "无访问权限");
                str.AppendFormat("location.href='{0}'", "../Default.aspx");
                str.Append("</script>");
                Response.Write(str.ToString());
                Response.End();
            }
            //取得操作标记
            string Action = Request["action"];
            // Normalising a missing action to an empty string lets the Equals calls below run
            // without a null check.
            if (string.IsNullOrEmpty(Action))
            {
                Action = "";
            }
            //删除、清空只限添加、编辑页所允许的账户(issub 1)
            if ((Action.Equals("del") || Action.Equals("delschecks") || Action.Equals("delsalls")) && u.issub != 1)
            {
                StringBuilder rets = new StringBuilder();
                rets.Append("<script language='javascript' defer>");
                rets.AppendFormat("alert('{0}');", "无访问权限");
                rets.AppendFormat("location.href='{0}'", "../Default.aspx");
                rets.Append("</script>");
                Response.Write(rets.ToString());
                Response.End();
            }
            //取要更改的id
            if (Action.Equals("del"))
            {
                //del
                deleteDatas(Request["id"]);
            }
            else if (Action.Equals("delschecks"))
            {
                // checkarrays is the comma-separated id list posted by the page; ToIdList reduces
                // it to numeric ids before it reaches the SQL.
                delschecksDatas(Request["checkarrays"]);
            }
            else if (Action.Equals("delsalls"))
            {
                // Each delete method ends the response itself, so the list below is built only
                // when no action, or an unknown action, was given.
                dtruncateDatas();
            }
            //存放列表信息
            ViewState["datasList"] = getList();
        }
    }

    /// <summary>
    /// Doubles each single quote so a search term stays inside its quoted SQL literal; for example
    /// a'b becomes a''b and yields like '%a''b%'.
    /// </summary>
    private static string SqlText(string value)
    {
        return value.Replace("'", "''");
    }

    /// <summary>
    /// Returns an empty string for null and HTML-encodes any other value's text, so stored values
    /// render as text in the table cells.
    /// </summary>
    private static string Html(object value)
    {
        return value == null ? "" : HttpUtility.HtmlEncode(value.ToString());
    }

    /// <summary>
    /// Keeps only the parts that parse as int, trimmed and re-printed; " 4, x,7 " gives "4,7".
    /// Null, empty or wholly non-numeric input yields an empty string.
    /// </summary>
    private static string ToIdList(string checkarrays)
    {
        List<string> ids = new List<string>();
        if (!string.IsNullOrEmpty(checkarrays))
        {
            foreach (string part in checkarrays.Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    ids.Add(value.ToString());
                }
            }
        }
        return string.Join(",", ids.ToArray());
    }

    /// <summary>
    /// 获取信息列表
    /// </summary>
    public string getList()
    {
        //所有的条件
        StringBuilder strWhere = new StringBuilder();
        //分页的条件
        StringBuilder strWheres = new StringBuilder();
        // Collects the table rows that getList returns as its result.
        StringBuilder str = new StringBuilder();

        // The constant true condition lets every optional filter below start with " and " whether
        // or not an earlier filter was added.
        strWhere.Append(" 1=1 ");
        strWheres.Append("");

        // Each filter is stored in its property as well as added to the WHERE text, so the values
        // are still available when the paging query string is built further down.
        sttype = Request["sttype"];
        if (!string.IsNullOrEmpty(sttype))
        {
            strWhere.Append(" and sttype like '%" + SqlText(sttype) + "%' ");
        }
        stname = Request["stname"];
        if (!string.IsNullOrEmpty(stname))
        {
            strWhere.Append(" and stname like '%" + SqlText(stname) + "%' ");
        }
        styears = Request["styears"];
        if (!string.IsNullOrEmpty(styears))
        {
            strWhere.Append(" and styears like '%" + SqlText(styears) + "%' ");
        }
        stnos = Request["stnos"];
        if (!string.IsNullOrEmpty(stnos))
        {
            strWhere.Append(" and stnos like '%" + SqlText(stnos) + "%' ");
        }
        stteacher = Request["stteacher"];
        if (!string.IsNullOrEmpty(stteacher))
        {
            strWhere.Append(" and stteacher like '%" + SqlText(stteacher) + "%' ");
        }
        stchats = Request["stchats"];
        if (!string.IsNullOrEmpty(stchats))
        {
            strWhere.Append(" and stchats like '%" + SqlText(stchats) + "%' ");
        }
        stsigntime = Request["stsigntime"];
        if (!string.IsNullOrEmpty(stsigntime))
        {
            strWhere.Append(" and stsigntime like '%" + SqlText(stsigntime) + "%' ");
        }

        stschools = Request["stschools"];
        if (!string.IsNullOrEmpty(stschools))
        {
            strWhere.Append(" and stschools like '%" + SqlText(stschools) + "%' ");
        }

        //总条数
        int totalRow = 0;
        // Selects every column and orders by id, so paging is stable as long as ids are unique.
        string strfield = "*";
        string strOrders = "order by id ";
        TblExScsttechatusedsBLL bll = new TblExScsttechatusedsBLL();
        // Non-numeric or missing page values fall back to page 1 through DataConverter.StrToInt's
        // default argument.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        // Gets one page of at most pageSize rows for the filter, with totalRow receiving the count
        // that the pager uses.
        List<TblExScsttechatuseds > li = bll.GetPageList(pageSize, PageIndex, strWhere.ToString(), strfield, out totalRow, strOrders);
        // A null list and an empty list both take the else branch, which renders a single
        // placeholder row.
        if (li != null && li.Count > 0)
        {
            foreach (TblExScsttechatuseds tr in li)
            {
                str.Append("<TR>");
                // The first cell holds a checkbox named checksinfo whose value is the row id; the
                // page's multi-delete posts these values as checkarrays.
                str.Append("<td style='padding-left:5px;'><input type='checkbox' name='checksinfo' value='" + Html(tr.id) + "' />" + Html(tr.sttype) + "</td>");
                str.Append("<td>").Append(Html(tr.stname)).Append("</td>");
                str.Append("<td>").Append(Html(tr.styears)).Append("</td>");
                    str.Append("<td>").Append(Html(tr.stnos)).Append("</td>");
                str.Append("<td>").Append(Html(tr.stteacher)).Append("</td>");
                str.Append("<td>").Append(Html(tr.stchats)).Append("</td>");
                    str.Append("<td>").Append(Html(tr.stallmoneys)).Append("</td>");
                    str.Append("<td>").Append(Html(tr.stunits)).Append("</td>");
                    str.Append("<td>").Append(Html(tr.stclass)).Append("</td>");
                    str.Append("<td>").Append(Html(tr.stremains)).Append("</td>");
                    str.Append("<td>").Append(Html(tr.stusedclass)).Append("</td>");
                    str.Append("<td>").Append(Html(tr.stleftclass)).Append("</td>");
                    str.Append("<td>").Append(Html(tr.stsendclass)).Append("</td>");
                    str.Append("<td>").Append(Html(tr.stleftmoneys)).Append("</td>");
                    str.Append("<td>").Append(Html(tr.stallusedclass)).Append("</td>");
                    str.Append("<td>").Append(Html(tr.stterates)).Append("</td>");
                    str.Append("<td>").Append(Html(tr.sttemoneys)).Append("</td>");
                    str.Append("<td>").Append(Html(tr.stchatsrates)).Append("</td>");
                    str.Append("<td>").Append(Html(tr.stchatsmoneys)).Append("</td>");

                str.Append("<td>");
                // The delete link passes the raw id to the page's deletes script and the edit link
                // passes it in the query string of the edit page.
                str.Append("<a href='#' onclick='deletes(" + tr.id + ")'>删除</a> ");
                          str.Append("| <a href='scsttechatusedsedit.aspx?id=" + tr.id + "'>编辑</a>  ");
                          str.Append("</td>");
                str.Append("</TR>");
            }
        }
        else
        {
            // colspan spans the whole table width so the placeholder message fills one full row.
            str.Append("<TR><td colspan='25' style='padding-left:5px;'>暂无上月余量</td></TR>");
        }
        RecordCount = totalRow;
        // Reads the same page parameter again with the same default of 1, so PageCurrent and
        // PageIndex hold the same number.
        int PageCurrent = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // The filters sttype through stchats are URL-encoded into the query string that the pager
        // appends to its links; UrlEncode of a null returns null, and concatenation turns that
        // into an empty value.
        string pageUrlOption = "sttype=" + HttpUtility.UrlEncode(sttype) + "&stname=" + HttpUtility.UrlEncode(stname) + "&styears=" + HttpUtility.UrlEncode(styears) + "&stnos=" + HttpUtility.UrlEncode(stnos) + "&stteacher=" + HttpUtility.UrlEncode(stteacher) + "&stchats=" + HttpUtility.UrlEncode(stchats);
        // Builds the pager markup from the page size, total rows and current page, and stores it
        // for the page to show.
        pageStr = MyPage.PageShow(pageSize, RecordCount, PageCurrent, PageIndex, pageUrlOption, "", "", "个上月余量");
        return str.ToString();
    }

    /// <summary>
    /// 根据ID删除
    /// </summary>
    public void deleteDatas(string id)
    {
        TblExScsttechatuseds model = new TblExScsttechatuseds();
        // The id comes from Request["id"], the same value Page_Load passes as the parameter;
        // int.Parse throws if it is missing or not an integer, so neither the delete nor the log
        // happens.
        int ids = int.Parse(Request["id"]);
        TblExScsttechatusedsBLL bll = new TblExScsttechatusedsBLL();
        // Only a count above zero counts as success, so deleting an id that no longer exists takes
        // the failure branch.
        int result = bll.Delete(ids);
        if (result > 0)
        {
            // Puts the same user object back under the same session key.
            Session["userinfo"] = u;
            Model.Log model2 = new Model.Log();
            model2.ip = Utils.GetIp();
            model2.content = u.realname + "删除上月余量" + ids + "信息成功";
            model2.userid = u.userid;

            // The log entry is written before the script and Response.End, because Response.End
            // stops the request and nothing after it runs.
            new BLL.LogBLL().Add(model2);
            Response.Write("<script type='text/javascript'>alert('删除上月余量成功');location.href='scsttechatuseds.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log model2 = new Model.Log();
            model2.ip = Utils.GetIp();
            model2.content = u.realname + "删除上月余量" + ids + "信息失败";
            model2.userid = u.userid;
            new BLL.LogBLL().Add(model2);
            Response.Write("<script type='text/javascript'>alert('删除上月余量失败');location.href='scsttechatuseds.aspx';</script>");
            Response.End();
        }
    }

     /// <summary>
    /// 根据ID删除一批数据
    /// </summary>
    public void delschecksDatas(string checkarrays)
    {
        // The id list passes through ToIdList, so only comma-joined integers are placed inside the
        // IN clause.
        int result = DbHelperSQL.ExecuteSql("delete from tbl_ex_scsttechatuseds where id in (" + ToIdList(checkarrays) + ")");
        // Any non-negative count, zero included, takes the success branch, unlike the single
        // delete, which needs a count above zero.
        if (result >= 0)
        {
            Session["userinfo"] = u;
            Model.Log model2 = new Model.Log();
            model2.ip = Utils.GetIp();
            // The log text records the raw checkarrays value as received, not the filtered id
            // list.
            model2.content = u.realname + "删除上月余量" + checkarrays + "信息成功";
            model2.userid = u.userid;

            new BLL.LogBLL().Add(model2);
            Response.Write("<script type='text/javascript'>alert('删除上月余量成功');location.href='scsttechatuseds.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log model2 = new Model.Log();
            model2.ip = Utils.GetIp();
            model2.content = u.realname + "删除上月余量" + checkarrays + "信息失败";
            model2.userid = u.userid;
            new BLL.LogBLL().Add(model2);
            Response.Write("<script type='text/javascript'>alert('删除上月余量失败');location.href='scsttechatuseds.aspx';</script>");
            Response.End();
        }
    }

    /// <summary>
    /// 清空全部数据
    /// </summary>
    public void dtruncateDatas()
    {
        // Removes every row in the table; the delsalls action reaches this only after the issub
        // check in Page_Load.
        int result = DbHelperSQL.ExecuteSql("delete from tbl_ex_scsttechatuseds ");
        // As in delschecksDatas, zero affected rows on an already empty table still reports
        // success.
        if (result >= 0)
        {
            Session["userinfo"] = u;
            Model.Log model2 = new Model.Log();
            model2.ip = Utils.GetIp();
            model2.content = u.realname + "清空上月余量信息成功";
            model2.userid = u.userid;

            new BLL.LogBLL().Add(model2);
            Response.Write("<script type='text/javascript'>alert('清空上月余量成功');location.href='scsttechatuseds.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log model2 = new Model.Log();
            model2.ip = Utils.GetIp();
            model2.content = u.realname + "清空上月余量信息失败";
            model2.userid = u.userid;
            new BLL.LogBLL().Add(model2);
            Response.Write("<script type='text/javascript'>alert('清空上月余量失败');location.href='scsttechatuseds.aspx';</script>");
            Response.End();
        }
    }
    /// <summary>
    /// 获取当前页数
    /// </summary>
    public int PageIndex
    {
        // Set by getList from the page request parameter before the fetch.
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    /// <summary>
    /// 获取当前总页数
    /// </summary>
    public int RecordCount
    {
        // Holds the total row count from GetPageList, not a page count, and getList passes it to
        // the pager.
        get { return recordCount; }
        set { recordCount = value; }
    }
    /// <summary>
    /// 分页页码
    /// </summary>
    public string pageStr
    {
        // Empty until getList runs; after that it holds the pager HTML from MyPage.PageShow.
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    /// <summary>
    /// 存放查询url条件
    /// </summary>
    public IDictionary ParmMap
    {
        get { return map; }
        set { map = value; }
    }
        /// <summary>
        /// These properties each wrap one backing field; getList writes only the eight filter
        /// properties, from request values.
        /// </summary>
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string islast
        {
            get { return _islast; }
            set { _islast = value; }
        }
        public string sttype
        {
            get { return _sttype; }
            set { _sttype = value; }
        }
        public string stname
        {
            get { return _stname; }
            set { _stname = value; }
        }
        public string styears
        {
            get { return _styears; }
            set { _styears = value; }
        }
        public string stnos
        {
            get { return _stnos; }
            set { _stnos = value; }
        }
        public string stteacher
        {
            get { return _stteacher; }
            set { _stteacher = value; }
        }
        public string stchats
        {
            get { return _stchats; }
            set { _stchats = value; }
        }
        public string stallmoneys
        {
            get { return _stallmoneys; }
            set { _stallmoneys = value; }
        }
        public string stunits
        {
            get { return _stunits; }
            set { _stunits = value; }
        }
        public string stclass
        {
            get { return _stclass; }
            set { _stclass = value; }
        }
        public string stremains
        {
            get { return _stremains; }
            set { _stremains = value; }
        }
        public string stusedclass
        {
            get { return _stusedclass; }
            set { _stusedclass = value; }
        }
        public string stleftclass
        {
            get { return _stleftclass; }
            set { _stleftclass = value; }
        }
        public string stsendclass
        {
            get { return _stsendclass; }
            set { _stsendclass = value; }
        }
        public string stleftmoneys
        {
            get { return _stleftmoneys; }
            set { _stleftmoneys = value; }
        }
        public string stallusedclass
        {
            get { return _stallusedclass; }
            set { _stallusedclass = value; }
        }
        /// <summary>
        /// Defaults to the field initializer "0.02" until set.
        /// </summary>
        public string stterates
        {
            get { return _stterates; }
            set { _stterates = value; }
        }
        public string sttemoneys
        {
            get { return _sttemoneys; }
            set { _sttemoneys = value; }
        }
        /// <summary>
        /// Defaults to the field initializer "0.03" until set.
        /// </summary>
        public string stchatsrates
        {
            get { return _stchatsrates; }
            set { _stchatsrates = value; }
        }
        public string stchatsmoneys
        {
            get { return _stchatsmoneys; }
            set { _stchatsmoneys = value; }
        }
        public string descs
        {
            get { return _descs; }
            set { _descs = value; }
        }
        public int userid
        {
            get { return _userid; }
            set { _userid = value; }
        }
        public DateTime createtime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
        /// <summary>
        /// Set in getList and used as a LIKE filter, but it is not placed in the paging query
        /// string.
        /// </summary>
        public string stsigntime
        {
            get { return _stsigntime; }
            set { _stsigntime = value; }
        }
    /// <summary>
    /// Set in getList and used as a LIKE filter, and like stsigntime it is left out of the paging
    /// query string.
    /// </summary>
    public string stschools
    {
        get { return _stschools; }
        set { _stschools = value; }
    }
    public string stallusedmoneys
        {
            get { return _stallusedmoneys; }
            set { _stallusedmoneys = value; }
        }
}
