/*
 * Shows student records as a paged, filterable HTML table and handles single and batch deletes. On
 * the first (non-postback) request, Page_Load checks the session user and limits the two delete
 * actions to accounts with issub 1. It then runs the requested delete. Every delete branch writes
 * a log entry, emits an alert-and-redirect script and ends the response, so the list is not built
 * on that request. Otherwise getList reads the filters from the request into the model properties,
 * fetches one page of matches, stores the table rows in ViewState["datasList"] and leaves the
 * pager markup in pageStr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using  Model;
using BLL;
using System.Text;
using System.Collections;
using Common;
using System.Globalization;

/// <summary>
/// Implementing IRequiresSessionState makes Session readable and writable here, which the user
/// check and the delete methods depend on.
/// </summary>
public class _scstudentinfos : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Set in Page_Load from the session; the delete methods read realname and userid from it when
    /// writing log entries, so it must be assigned before they run.
    /// </summary>
    public user u;
    #region 页面变量
    private int recordCount;
    public int PageIndex { get { return pageIndex; } set { pageIndex = value; } }
    public int RecordCount { get { return recordCount; } set { recordCount = value; } }
    public string pageStr { get { return _pageStr; } set { _pageStr = value; } }
    public IDictionary ParmMap { set { map = value; } get { return map; } }
    #endregion

    #region Model
    /// <summary>
    /// getList fills stname, styears and stnos from the request; it later reads them back to build
    /// the pager query string.
    /// </summary>
    private int _id;
    private string _stname;
    private string _styears;
    private string _stnos;
    private string _stremains;
    private string _descs;
    private int _userid;
    private DateTime _createtime;
    public int id
    {
        set { _id = value; }
        get { return _id; }
    }
    /// <summary>
    /// 姓名
    /// </summary>
    public string stname
    {
        set { _stname = value; }
        get { return _stname; }
    }
    /// <summary>
    /// 年级
    /// </summary>
    public string styears
    {
        set { _styears = value; }
        get { return _styears; }
    }
    /// <summary>
    /// 编号
    /// </summary>
    public string stnos
    {
        set { _stnos = value; }
        get { return _stnos; }
    }
    /// <summary>
    /// 余额
    /// </summary>
    public string stremains
    {
        set { _stremains = value; }
        get { return _stremains; }
    }
    public string descs
    {
        set { _descs = value; }
        get { return _descs; }
    }
    /// <summary>
    /// 操作人id
    /// </summary>
    public int userid
    {
        set { _userid = value; }
        get { return _userid; }
    }
    /// <summary>
    /// 操作时间
    /// </summary>
    public DateTime createtime
    {
        set { _createtime = value; }
        get { return _createtime; }
    }

    #endregion Model

    #region 列表变量
    /// <summary>
    /// Rows per page passed to GetPageList and to the pager.
    /// </summary>
    private int pageSize = 50;
    private int pageIndex = 1;
    private IDictionary map = new Dictionary<string, string>();
    string _pageStr = "";
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Object users = Session["userinfo"];
            if (users == null)
            {
                // Without a session user the request is sent to the session page and processing of
                // this page stops here.
                Server.Transfer("../session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            if (u == null)
            {
                // The session value cast to user is null, so the visitor gets a no-access alert
                // script that redirects to the home page, and the response ends.
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "../Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
                action = "";
            // Deleting is for the same accounts (issub 1) as the add and edit pages.
            if ((action.Equals("del") || action.Equals("delschecks")) && u.issub != 1)
            {
                // A refused delete ends the response before either delete method is reached.
                StringBuilder rets = new StringBuilder();
                rets.Append("<script language='javascript' defer>");
                rets.AppendFormat("alert('{0}');", "无访问权限");
                rets.AppendFormat("location.href='{0}'", "../Default.aspx");
                rets.Append("</script>");
                Response.Write(rets.ToString());
                Response.End();
            }
            // An action that is empty or unrecognised falls through to the plain list.
            if (action.Equals("del"))
            {
                deleteDatas(Request["id"]);
            }
            else if (action.Equals("delschecks"))
            {
                delschecksDatas(Request["checkarrays"]);
            }
            // The markup reads the rendered rows from this ViewState key.
            this.ViewState["datasList"] = getList();
        }

    }
    public string getList()
    {
        StringBuilder ret = new StringBuilder();
        StringBuilder strTemp = new StringBuilder();
        // The always-true " 1=1 " seed lets each filter append " and ..." without tracking whether
        // it is the first condition.
        strTemp.Append(" 1=1 ");
        ret.Append("");
        stname = Request["stname"];
        if (!string.IsNullOrEmpty(stname))
        {
            // Single quotes are doubled so the value stays inside the SQL literal, e.g. O'Neil
            // becomes O''Neil, and the like pattern matches the text anywhere in the column.
            strTemp.Append(" and stname like '%").Append(stname.Replace("'", "''")).Append("%' ");
        }
        styears = Request["styears"];
        if (!string.IsNullOrEmpty(styears))
        {
            strTemp.Append(" and styears like '%").Append(styears.Replace("'", "''")).Append("%' ");
        }
        stnos = Request["stnos"];
        if (!string.IsNullOrEmpty(stnos))
        {
            strTemp.Append(" and stnos like '%").Append(stnos.Replace("'", "''")).Append("%' ");
        }

        int total = 0;
        string enableFields = "*";//可用的字段
        string orderby = "order by id desc";
        BLL.TblExScstudentinfosBLL mana = new BLL.TblExScstudentinfosBLL();
        // The page number comes from the request, with 1 passed as the fallback value.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        // total receives the number of matching records across all pages, which the pager uses.
        List<Model.TblExScstudentinfos> ds = mana.GetPageList(pageSize, PageIndex, strTemp.ToString(), enableFields, out total, orderby);
        if (ds != null && ds.Count > 0)
        {
            foreach (Model.TblExScstudentinfos subject in ds)
            {
                ret.Append("<TR>");
                // The numeric id goes into the checkbox value and action links unencoded, while
                // every text column is HTML-encoded before output.
                ret.Append("<td style='padding-left:5px;'><input type='checkbox' name='checksinfo' value='" + subject.id + "' />" + HttpUtility.HtmlEncode(subject.stnos) + "</td>");
                ret.Append("<td>" + HttpUtility.HtmlEncode(subject.stname) + "</td>");
                ret.Append("<td>" + HttpUtility.HtmlEncode(subject.styears) + "</td>");
                ret.Append("<td>" + HttpUtility.HtmlEncode(subject.stremains) + "</td>");
                ret.Append("<td>");
                ret.Append("<a href='#' onclick='deletes(" + subject.id + ")'>删除</a> ");
                ret.Append("| <a href='scstudentinfosedit.aspx?id=" + subject.id + "'>编辑</a>  ");
                ret.Append("</td>");
                ret.Append("</TR>");
            }
        }
        else
        {
            // A single row spanning sixteen columns shows the no-records message when the page has
            // no results.
            ret.Append("<TR><td colspan='16' style='padding-left:5px;'>暂无学生信息</td></TR>");
        }
        //分页
        RecordCount = total;
        int pIndex = DataConverter.StrToInt(StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        // The current filters are URL-encoded into the pager links so that moving between pages
        // keeps the search; an absent filter adds an empty value.
        string pageitem = "stnos=" + HttpUtility.UrlEncode(stnos) + "&stname=" + HttpUtility.UrlEncode(stname) + "&styears=" + HttpUtility.UrlEncode(styears);
        pageStr = MyPage.PageShow(pageSize, RecordCount, pIndex, PageIndex, pageitem, "", "", "个学生信息");

        return ret.ToString();
    }

    #region 操作
    public void deleteDatas(string id)
    {
        Model.TblExScstudentinfos model = new Model.TblExScstudentinfos();
        // The id is taken from Request["id"] with int.Parse, so a missing or non-numeric id throws
        // before any delete or log happens.
        int id1 = int.Parse(Request["id"]);
        TblExScstudentinfosBLL bll = new TblExScstudentinfosBLL();

        // A positive return from Delete counts as success; zero or less is logged as a failure.
        int result1 = bll.Delete(id1);
        if (result1 > 0)
        {
            Session["userinfo"] = u;
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            // The log text joins the operator's real name with the deleted id and a success
            // marker.
            log.content = u.realname + "删除学生信息" + id1 + "信息成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('删除学生信息成功');location.href='scstudentinfos.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "删除学生信息" + id1 + "信息失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('删除学生信息失败');location.href='scstudentinfos.aspx';</script>");
            Response.End();
        }
    }
    /// <summary>
    /// 批量删除
    /// </summary>
    public void delschecksDatas(string checkarrays)
    {
        List<string> idList = new List<string>();
        // Only entries that parse as integers are kept, so the input "3, x,5" becomes "3,5". The
        // values are re-rendered with the invariant culture, so only plain digits reach the SQL.
        foreach (string item in (checkarrays ?? "").Split(','))
        {
            int value;
            if (int.TryParse(item.Trim(), out value))
                idList.Add(value.ToString(CultureInfo.InvariantCulture));
        }
        // If nothing parses, the clause becomes "in (0)", which keeps the statement valid instead
        // of leaving "in ()".
        string safeIds = idList.Count > 0 ? string.Join(",", idList) : "0";
        int result = DbHelperSQL.ExecuteSql("delete from tbl_ex_scstudentinfos where id in (" + safeIds + ")");
        // Any non-negative result takes the success branch, including zero rows when no id
        // matched.
        if (result >= 0)
        {
            Session["userinfo"] = u;
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            // The log records the raw checkarrays text as submitted, not the filtered id list.
            log.content = u.realname + "删除学生信息" + checkarrays + "信息成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('删除学生信息成功');location.href='scstudentinfos.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "删除学生信息" + checkarrays + "信息失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('删除学生信息失败');location.href='scstudentinfos.aspx';</script>");
            // Like every other branch, the failure path ends the response after the redirect
            // script, so Page_Load never reaches getList.
            Response.End();
        }
    }
    #endregion
}
