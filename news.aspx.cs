/*
 * Runs the announcement list page. On first load it requires a session user and a permission
 * check. It then deletes one or several announcements if the action request parameter asks for it,
 * and stores the generated HTML table rows in ViewState. getList builds a SQL where clause from
 * the user's type and the account filters, fetches one page through NewsBLL, resolves publisher
 * ids to account names, and sets pageStr for the pager. Deletions write a log entry first, then
 * remove news rows and their tbl_news_relation rows; every helper reads u, so it must be set from
 * the session beforehand.
 */
using System.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.SessionState;
using System.Data.SqlClient;
using Common;
using Model;
using BLL;

/// <summary>
///  公告管理。
/// </summary>
public partial class _news : Base,IRequiresSessionState
{
    /// <summary>
    /// Assigned from the session in Page_Load only on first load; getList, deleteNews,
    /// deleteCheckNews and isOwnNews all dereference it.
    /// </summary>
    public user u;
  
    
    /// <summary>
    ///  页面加载时
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // All work happens on the first request; postbacks rely on the rows already kept in
        // ViewState.
        if (!IsPostBack)
        {
            //如何没有登入则跳转到登入页面
            if (Session["userinfo"] == null)
            {
                //跳转登入页
                Server.Transfer("session.aspx");               
                Response.End();                
            }
            //验证权限
            if (!checkright(68))
            {
                // Without access, a script with an alert and a redirect to Default.aspx is written
                // and Response.End stops the rest of the page code.
                StringBuilder build = new StringBuilder();
                build.Append("<script language='javascript' defer>");
                build.AppendFormat("alert('{0}');", "无访问权限");
                build.AppendFormat("location.href='{0}'", "Default.aspx");
                build.Append("</script>");
                Response.Write(build.ToString());
                Response.End();
            }
            //处理参数
            Common.DataSecurity.ProcessRequest();
            //当前用户实体
            u = (user)Session["userinfo"];
             
            #region 业务逻辑处理
           
            // A missing action becomes an empty string so the Equals calls below never run on
            // null.
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("del"))
            {
                // int.Parse throws if newid is absent or not numeric.
                int id = int.Parse(Request["newid"]);
                // A single delete is allowed when parentuserid is 0, or when isOwnNews finds that
                // this user published the announcement.
                if (u.parentuserid == 0 || isOwnNews(id))
                {
                    deleteNews(id);
                }
            }
            else if (action.Equals("delcheck"))//删除被选中行
            {
                // Comma-separated ids from the checked boxes; deleteCheckNews filters them down to
                // integers.
                string ids = Request["newid"];
                deleteCheckNews(ids);
            }
            //视图赋值
            ViewState["newsList"] = getList();
            #endregion
        }
    }
    /// <summary>
    /// Rows per page, passed both to GetPageList and to MyPage.PageShow.
    /// </summary>
    private int pageSize = 30; //设置只显示30行
    /// <summary>
    /// One-based; getList replaces it with the page request parameter, which defaults to 1.
    /// </summary>
    private int pageIndex = 1; //当前数据显示的页数
    IDictionary map = new Dictionary<string, string>();
    private string _pageStr = "";///页面

    #region  公共属性

    public int PageIndex
    {
        get
        {
            return pageIndex;
        }
        set
        {
            pageIndex = value;
        }
    }
    private int recordCount;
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
    private string _account = "";
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    private string _seeaccount = "";
    public string seeaccount
    {
        get { return _seeaccount; }
        set { _seeaccount = value; }
    }

    
    #endregion

    /// <summary>
    ///  获取公告列表
    /// </summary>
    /// <returns>string</returns>
    public string getList()
    {
        int totalcount = 0;
        string str = "";
        // Starting with 1=1 lets every later filter be appended with a leading "and".
        string where = " 1=1 ";
        //检查是否有管理权限，如果有管理权限则看所有公告
        //没有管理权限时只能看到与自己相关的公告
        if (u.usertype != 0 && u.usertype != 4)
        {
            where += " and (userid=" + u.userid + " or optuserid=" + u.userid + " or userid is null )";
        }
        // Filters by publisher (optuserid) through a substring match on account; single quotes are
        // doubled, so ab'c is placed in the literal as ab''c.
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            where = where + " and optuserid in (select userid from tbl_user where account like '%" + account.Trim().Replace("'", "''") + "%') ";
        }
        // Same substring match, but it filters on the userid column instead of optuserid.
        seeaccount = Request["seeaccount"];
        if (!string.IsNullOrEmpty(seeaccount))
        {
            where = where + " and userid in (select userid from tbl_user where account like '%" + seeaccount.Trim().Replace("'", "''") + "%') ";
        }
        string column = "*";
        string orderby = "order by newid desc";
        NewsBLL bll = new NewsBLL();
        //得到分页的数据
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        // totalcount receives the number of matching rows across all pages, and the pager uses it.
        List<Model.news> list = bll.GetPageList(pageSize, PageIndex, where, column,out totalcount ,orderby);
        //判断是否有记录
        if (list != null && list.Count > 0)
        {
            // Loads all users once so that names are resolved in memory instead of by one query
            // per row.
            List<Model.user> ulist = new BLL.UserBLL().GetModelList(" 1=1 ");
            Dictionary<int, string> userlist = getUserDic(ulist);
            int kuserid = 0;
            foreach (Model.news news in list)
            {
                // A null optuserid maps to key 0; if no user has userid 0, the publisher cell
                // stays empty.
                if (news.optuserid == null)
                {
                    kuserid = 0;
                }
                else
                {
                    kuserid = Convert.ToInt32(news.optuserid);
                }
                // The title is HTML-encoded, and the checkbox value carries newid for the delcheck
                // action.
                str += "<TR><td style='padding-left:5px;width:60%'><input type='checkbox' name='checkbox' value='" + news.newid + "' />" + Server.HtmlEncode(news.title) + "</td><td>";
                if (userlist.ContainsKey(kuserid))
                {
                    str = str +userlist[kuserid]+ "</td>";
                }
                else
                {
                    str+="</td>";
                }
                // An issees value of 1 shows the forced-view label; any other value shows the
                // ordinary label.
                if (news.issees == 1)
                {
                    str += "<td>强制查看</td>";
                }
                else
                {
                    str += "<td>普通公告</td>";
                }
                str += "<td><a href='#' onclick='shownewuser(" + news.newid + ")'>查看用户</a></td><td>";
                // Delete and edit links follow the same rule as the server-side single-delete
                // check: parentuserid 0, or the user is the publisher.
                if (u.parentuserid == 0 || news.optuserid == u.userid)
                {
                    str += "<a href='#' onclick='delcs(" + news.newid + ")'>删除</a>|<a href='newsedit.aspx?newid=" + news.newid + "'>编辑</a>|";
                }
                str += "<a href='newsshow.aspx?newid=" + news.newid + "'>查看</a>";
                str += "</td></TR>";
            }
        }
        else
        {
            // An empty page renders a single placeholder row.
            str += "<TR><td colspan='12' style='padding-left:5px;'>暂无公告</td></TR>";
        }
        RecordCount = totalcount;
        //分页页面
        int page = DataConverter.StrToInt(StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        // page and PageIndex come from the same page request value, so they are equal here.
        pageStr = MyPage.PageShow(pageSize, RecordCount, page, PageIndex, "", "", "", "个公告信息");
        return str;
    }

   
    /// <summary>
    /// 删除公告信息
    /// </summary>
    public void deleteNews(int newid)
    { 
        // The log entry is written before any delete statement runs.
        Model.Log model = new Model.Log();
        model.ip=Common.Utils.GetIp();
        model.content=("删除公告(ID：" + newid + ")成功");
        model.userid=u.userid;
        new LogBLL().Add(model);
        
        new NewsBLL().Delete(newid);
        // First removes the relation rows for this id, then removes relation rows whose newid no
        // longer exists in tbl_news.
        string sql = "delete from tbl_news_relation where newid=" + newid + " ";
        DbHelperSQL.ExecuteSql(sql);
        sql = "delete from tbl_news_relation where newid not in ( select newid from tbl_news) ";
        DbHelperSQL.ExecuteSql(sql);
    }
    /// <summary>
    /// 删除选中的公告
    /// </summary>
    public void deleteCheckNews(string newids)
    {
        Model.Log model = new Model.Log();
        model.ip = Common.Utils.GetIp();
        model.content = ("删除公告(ID：" + newids + ")成功;操作用户："+u.userid);
        model.userid = u.userid;
        new LogBLL().Add(model);

        // For example, "3, x,5" becomes "3,5"; if nothing parses, the method returns after logging
        // and deletes nothing.
        string safeIds = getSafeIds(newids);
        if (safeIds.Length == 0)
        {
            return;
        }
        string sql = "delete from tbl_news where newid in(" + safeIds + ") ";
        int deletedCount = DbHelperSQL.ExecuteSql(sql);
        // Relation rows are removed only when at least one news row was actually deleted.
        if (deletedCount > 0)
        {
            sql = "delete from tbl_news_relation where newid in(" + safeIds + ") ";
            DbHelperSQL.ExecuteSql(sql);
        }
    }
    //是否为当前用户发布的公告
    private bool isOwnNews(int newid)
    {
        int total = 0;
        // Requests page 1 with size 1, filtered by both id and publisher; any returned row counts
        // as ownership.
        List<Model.news> list = new NewsBLL().GetPageList(1, 1, " newid=" + newid + " and optuserid=" + u.userid + " ", "*", out total, "order by newid desc");
        return list != null && list.Count > 0;
    }
    //只保留数字ID
    private string getSafeIds(string ids)
    {
        List<string> idList = new List<string>();
        if (!string.IsNullOrEmpty(ids))
        {
            foreach (string s in ids.Split(','))
            {
                int id;
                // Pieces are trimmed and must parse as int; parsing also normalizes them, so "007"
                // becomes "7".
                if (int.TryParse(s.Trim(), out id))
                {
                    idList.Add(id.ToString());
                }
            }
        }
        return string.Join(",", idList.ToArray());
    }
    //返回帐户对应的名称
    private Dictionary<int, string> getUserDic(List<Model.user> ulist)
    {
        Dictionary<int, string> kzDic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user t in ulist)
            {
                // Indexer assignment means a duplicate userid keeps the last account rather than
                // throwing.
                kzDic[t.userid] = t.account;
            }
        }
        return kzDic;
    }
}
