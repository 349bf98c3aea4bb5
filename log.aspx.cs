/*
 * Lists log entries for a logged-in user with the needed right, filtered by date range, name,
 * account and content and split into pages. On the first request Page_Load checks the session user
 * and right 70, then calls getList and keeps the returned table rows in ViewState. getList reads
 * each filter from the request into the string properties, builds a SQL where clause with single
 * quotes doubled by SqlEscape, and loads one page through LogBLL.GetPageList. It then sets
 * RecordCount and pageStr, the pager markup whose links carry the same filters.
 */
using System;
using System.Web;
using System.Text;
public partial class LogPage : Common.Base
{
    /// <summary>
    /// 登录用户
    /// </summary>
    public Model.user CurrentUser;
    /// <summary>
    /// 每页显示条数
    /// </summary>
    private int pageSize = 30;
    /// <summary>
    /// 当前页码
    /// </summary>
    private int pageIndex = 1;
    /// <summary>
    /// 数据总数
    /// </summary>
    private int recordCount;
    /// <summary>
    /// 页面参数
    /// </summary>
    private System.Collections.IDictionary map = new System.Collections.Generic.Dictionary<string, string>();

    private string _starttime;
    private string _endtime;
    private string _realname;
    private string _account;
    private string _content;
    private string _pageStr = "";

    /// <summary>
    /// 页面加载事件
    /// </summary>
    /// <param name="sender">事件参数</param>
    /// <param name="e">事件参数</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Checks and loading run only on the first request; postbacks reuse the rows kept in
        // ViewState.
        if (!IsPostBack)
        {
            //判断用户是否登录
            object user = Session["userinfo"];
            if (user == null)
            {
                // With no user in the session the request moves to session.aspx, and Response.End
                // stops this page from running further.
                Server.Transfer("session.aspx");
                Response.End();
            }
            //判断用户是否有权限
            if (!checkright(70))
            {
                // Without right 70 the page writes a script that shows an alert and sends the
                // browser to Default.aspx, then ends the response so no log data is loaded.
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            //过滤攻击脚本
            Common.DataSecurity.ProcessRequest();
            // The cast follows the null check above, so the session value is known to be present
            // here.
            CurrentUser = (Model.user)Session["userinfo"];
            // Keeping the markup in ViewState lets it survive postbacks, which skip this block.
            ViewState["logList"] = getList();
        }
    }
    /// <summary>
    /// 获取数据信息
    /// </summary>
    /// <returns>返回页面显示字符串</returns>
    public string getList()
    {
        String strHtml = "";
        // Starting with "1=1" lets every filter be appended as " and ..." whatever combination is
        // present.
        string where = " 1=1 ";
        starttime = Request["starttime"];
        endtime = Request["endtime"];
        if (!String.IsNullOrEmpty(starttime))
            where += " and addtime>='" + SqlEscape(starttime) + " 00:00:00'";
        if (!String.IsNullOrEmpty(endtime))
            where += " and addtime<='" + SqlEscape(endtime) + " 23:59:59'";
        realname = Request["realname"];
        if (!String.IsNullOrEmpty(realname))
        {
            where += " and realname like '%" + SqlEscape(realname) + "%'";
        }
        account = Request["account"];
        if (!String.IsNullOrEmpty(account))
        {
            where += " and account like '%" + SqlEscape(account) + "%'";
        }
        content = Request["content"];
        if (!String.IsNullOrEmpty(content))
        {
            where += " and content like '%" + SqlEscape(content) + "%'";
        }
        int totalCount = 0;//总数
        string fileds = "*";//字段
        string order = "order by logid desc";

        BLL.LogBLL bll = new BLL.LogBLL();
        // The page number comes from the "page" parameter, with 1 as the fallback passed to
        // StrToInt.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        // Besides the rows for this page, totalCount comes back through the out parameter and
        // feeds the pager.
        System.Collections.Generic.List<Model.Log> list = bll.GetPageList(pageSize, PageIndex, where, fileds, out totalCount, order);
        if (list != null && list.Count > 0)
        {
            foreach (Model.Log l in list)
            {
                // Content, account and IP are HTML-encoded before output; addtime is written as it
                // is.
                strHtml += "<TR><td style='padding-left:5px;width:60%'>" + HttpUtility.HtmlEncode(l.content) + "</td>";
                strHtml += "<td>" + HttpUtility.HtmlEncode(l.account) + "</td>";
                strHtml += "<td>" + HttpUtility.HtmlEncode(l.ip) + "</td>";
                strHtml += "<td>" + l.addtime + "</td>";
                strHtml += "</TR>";
            }
        }
        else
        {
            // When there are no rows, one cell spanning the table shows the "no logs" message.
            strHtml = strHtml + "<TR><td colspan='12' style='padding-left:5px;'>暂无日志</td></TR>";
        }
        RecordCount = totalCount;
        int currentPage = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        int pageSize1 = pageSize, recordCount1 = RecordCount, currentPage1 = currentPage, sourceCurrentPage = PageIndex;
        // The filter values are joined into the pager's query string so every page link repeats
        // the current search.
        pageStr = Common.MyPage.PageShow(pageSize1, recordCount1, currentPage1, sourceCurrentPage, "realname=" + realname + "&starttime=" + starttime + "&endtime=" + endtime+"&account="+account+"&content="+content, "", "", "个日志信息");
        return strHtml;

    }
    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    private static string SqlEscape(string value)
    {
        // Each single quote is doubled, so O'Brien becomes O''Brien inside the quoted SQL literal;
        // null is returned unchanged.
        return value == null ? value : value.Replace("'", "''");
    }
    /// <summary>
    /// 当前页
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    /// <summary>
    /// 总数量
    /// </summary>
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    /// <summary>
    /// 页面显示字符串
    /// </summary>
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    /// <summary>
    /// 页面参数集合
    /// </summary>
    public System.Collections.IDictionary ParmMap
    {
        get { return map; }
        set { map = value; }
    }
    /// <summary>
    /// 起始时间
    /// </summary>
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    /// <summary>
    /// 结束时间
    /// </summary>
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    /// <summary>
    /// 客户名称
    /// </summary>
    public string realname
    {
        get { return _realname; }
        set { _realname = value; }
    }
    /// <summary>
    /// 登录账号
    /// </summary>
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    /// <summary>
    /// 日志内容
    /// </summary>
    public string content
    {
        get { return _content; }
        set { _content = value; }
    }
}
