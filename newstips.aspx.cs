/*
 * Shows news tips in a paged HTML table, filterable by publishing account and viewing account, and
 * handles single and bulk deletes. On first load, `Page_Load` checks the session and right 68,
 * dispatches any delete action, then stores the HTML from `getList` in ViewState for the markup to
 * render. `getList` builds a SQL where clause from the user type and the request filters, fetches
 * one page, and maps `optuserid` to account names. Users with a nonzero `parentuserid` may delete
 * only items they published, and both delete paths enforce that.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.SessionState;
using BLL;
using Common;
using Model;

public class _newstips : Common.Base, IRequiresSessionState
{
    /// <summary>
    /// Assigned from the session in `Page_Load`; `getList` and both delete methods dereference it,
    /// so they must run after that assignment.
    /// </summary>
    public Model.user u;
    private int recordCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Work runs only on the first request; postbacks re-render the list already kept in
        // ViewState.
        if (!IsPostBack)
        {
            object userInfo = Session["userinfo"];
            if (userInfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Users lacking right 68 get an alert and a script redirect to `Default.aspx`.
            if (!checkright(68))
            {
                StringBuilder script = new StringBuilder();
                script.Append("<script language='javascript' defer>");
                script.AppendFormat("alert('{0}');", "无访问权限");
                script.AppendFormat("location.href='{0}'", "Default.aspx");
                script.Append("</script>");
                Response.Write(script.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            // A missing action becomes empty so the `Equals` calls below cannot hit null.
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("del"))
            {
                // `newid` must be an integer string; `int.Parse` throws otherwise.
                deleteNews(int.Parse(Request["newid"]));
            }
            else if (action.Equals("delcheck"))
            {
                deleteCheckNews(Request["newid"]);
            }
            // Built after any delete so the list reflects it.
            ViewState["newsList"] = getList();
        }
    }

    public string getList()
    {
        int count = 0;
        string html = "";
        string where = " 1=1 ";
        // User types 0 and 4 see every row. Others see only rows whose `userid` or `optuserid`
        // equals theirs, or whose `userid` is null.
        if (u.usertype != 0 && u.usertype != 4)
        {
            where = where + " and (userid=" + u.userid + " or optuserid=" + u.userid + " or userid is null )";
        }
        // The trimmed value, with quotes doubled, is matched with LIKE; for example, `o'b` becomes
        // `'%o''b%'`.
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            where = where + " and optuserid in (select userid from tbl_user where account like '%" + EscapeSqlLiteral(account.Trim()) + "%') ";
        }
        seeaccount = Request["seeaccount"];
        if (!string.IsNullOrEmpty(seeaccount))
        {
            where = where + " and userid in (select userid from tbl_user where account like '%" + EscapeSqlLiteral(seeaccount.Trim()) + "%') ";
        }
        string fields = "*";
        string order = "order by newid desc";
        TblNewsTipsBLL newsBll = new TblNewsTipsBLL();
        // Taken from the request's page value, defaulting to 1.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<TblNewsTips> newsList = newsBll.GetPageList(pageSize, PageIndex, where, fields, out count, order);
        if (newsList != null && newsList.Count > 0)
        {
            // Loads all users once to map `optuserid` to an account name, instead of querying per
            // row.
            List<Model.user> users = new UserBLL().GetModelList(" 1=1 ");
            Dictionary<int, string> userDic = getUserDic(users);
            foreach (TblNewsTips news in newsList)
            {
                // A null `optuserid` becomes 0 and gets an empty cell unless some user has
                // `userid` 0.
                int optUserId = news.optuserid.HasValue ? Convert.ToInt32(news.optuserid) : 0;
                html = html + "<TR><td style='padding-left:5px;width:60%'><input type='checkbox' name='checkbox' value='" + news.newid + "' />" + HttpUtility.HtmlEncode(news.title) + "</td><td>";
                if (userDic.ContainsKey(optUserId))
                {
                    html = html + HttpUtility.HtmlEncode(userDic[optUserId]) + "</td>";
                }
                else
                {
                    html += "</td>";
                }
                if (news.issees == 1)
                {
                    html += "<td>强制查看</td>";
                }
                else
                {
                    html += "<td>普通公告</td>";
                }
                html += "<td>";
                // Delete and edit links appear for users with `parentuserid` 0 or for the
                // publisher; the view link always appears.
                if (u.parentuserid == 0 || news.optuserid == u.userid)
                {
                    html = html + "<a href='#' onclick='delcs(" + news.newid + ")'>删除</a>|<a href='newstipsedit.aspx?newid=" + news.newid + "'>编辑</a>|";
                }
                html = html + "<a href='newstipsedit.aspx?newid=" + news.newid + "'>查看</a>";
                html += "</td></TR>";
            }
        }
        else
        {
            html += "<TR><td colspan='12' style='padding-left:5px;'>暂无公告</td></TR>";
        }
        RecordCount = count;
        // Parses the same page value again and passes it to `PageShow` together with `PageIndex`.
        int currentPage = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        pageStr = MyPage.PageShow(pageSize, RecordCount, currentPage, PageIndex, "", "", "", "个公告信息");
        return html;
    }

    public void deleteNews(int newid)
    {
        // A sub-user's delete proceeds only if a row with this `newid` and their `optuserid`
        // exists; otherwise it returns silently without logging.
        if (u.parentuserid != 0)
        {
            int ownCount = 0;
            List<TblNewsTips> own = new TblNewsTipsBLL().GetPageList(1, 1, " newid=" + newid + " and optuserid=" + u.userid, "*", out ownCount, "order by newid desc");
            if (own == null || own.Count == 0)
            {
                return;
            }
        }
        // The log entry is added before the delete runs.
        Log log = new Log();
        log.ip = Utils.GetIp();
        log.content = "删除公告(ID：" + newid + ")成功";
        log.userid = u.userid;
        new LogBLL().Add(log);
        new TblNewsTipsBLL().Delete(newid);
    }

    public void deleteCheckNews(string newids)
    {
        Log log = new Log();
        log.ip = Utils.GetIp();
        // Logs the raw `newids` string before it is filtered.
        log.content = "删除公告(ID：" + newids + ")成功;操作用户：" + u.userid;
        log.userid = u.userid;
        new LogBLL().Add(log);
        List<string> ids = new List<string>();
        if (!string.IsNullOrEmpty(newids))
        {
            foreach (string part in newids.Split(','))
            {
                int id;
                // Non-integer parts are dropped, so `3, x,5` yields `3,5` and only integers reach
                // the SQL.
                if (int.TryParse(part.Trim(), out id))
                {
                    ids.Add(id.ToString());
                }
            }
        }
        if (ids.Count > 0)
        {
            string sql = "delete from tbl_news_tips where newid in(" + string.Join(",", ids) + ") ";
            // Sub-users delete only rows they published.
            if (u.parentuserid != 0)
            {
                sql = sql + " and optuserid=" + u.userid;
            }
            DbHelperSQL.ExecuteSql(sql);
        }
    }

    private Dictionary<int, string> getUserDic(List<Model.user> ulist)
    {
        Dictionary<int, string> userDic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user item in ulist)
            {
                // Uses indexer assignment, so a duplicate `userid` keeps the last account instead
                // of throwing.
                userDic[item.userid] = item.account;
            }
        }
        return userDic;
    }

    private static string EscapeSqlLiteral(string value)
    {
        // Doubles single quotes for use inside a SQL string literal; `value` must be non-null.
        return value.Replace("'", "''");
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

    public string account
    {
        get { return _account; }
        set { _account = value; }
    }

    public string seeaccount
    {
        get { return _seeaccount; }
        set { _seeaccount = value; }
    }

    /// <summary>
    /// Rows per page, passed to both `GetPageList` and `PageShow`.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    private IDictionary map = new Dictionary<string, string>();
    private string _pageStr = "";
    private string _account = "";
    private string _seeaccount = "";

    public _newstips()
    {
    }
}
