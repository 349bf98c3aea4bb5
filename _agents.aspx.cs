/*
 * Renders the paged agent list for a page that requires a signed-in session and permission 10105.
 * On first load, Page_Load checks the session and rights, runs any delete requested through the
 * query string, and stores the HTML rows from getList in ViewState. getList filters by a name from
 * the request, asks agentsBLL for one page of rows, and builds the table rows and the pager
 * markup. Delete, edit and remote-login links appear only for users holding the matching
 * permission codes.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;
using Common;
using BLL;
using Model;

public partial class _agents : Base
{
    /// <summary>
    /// Starts as an empty user and is replaced by the session user in Page_Load; deleteUser reads
    /// it for the log entry, so deletes run only after that assignment.
    /// </summary>
    public user u = new user();

    protected void Page_Load(object sender, EventArgs e)
    {
        // All work happens on the first request only; on postback the list is not rebuilt.
        if (!IsPostBack)
        {
            Object UserInfo = Session["userinfo"];
            if (UserInfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            if (!this.checkright(10105))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                // Ends the response so that a user without the right gets only the alert script
                // and none of the list.
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];

            String action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // A delete needs both action=del and right 1010502; clientid must be an integer or
            // int.Parse throws.
            if (action.Equals("del") && this.checkright(1010502))
            {
                deleteUser(int.Parse(Request["clientid"]));

            }
            // Keeps the built rows in ViewState, after any delete, so the rendered list leaves out
            // the removed agent.
            ViewState["userList"] = getList();
        }
    }

    #region 属性
    /// <summary>
    /// 当前页
    /// </summary>
    public int PageIndex
    {
        set { pageIndex = value; }
        get { return pageIndex; }
    }
    /// <summary>
    /// 总记录数
    /// </summary>
    private int recordCount = 0;
    public int RecordCount
    {
        set { recordCount = value; }
        get { return recordCount; }
    }
    /// <summary>
    /// 分页代码
    /// </summary>
    private string _pageStr = "";
    public string pageStr
    {
        set { _pageStr = value;  }
        get { return _pageStr; }
    }

    /// <summary>
    /// 通用IDictionary
    /// </summary>
    private IDictionary map = new Dictionary<string, string>();
    public System.Collections.IDictionary ParmMap
    {
        set { map = value; }
        get { return map; }
    }
    

    /// <summary>
    /// 分页记录条数
    /// </summary>
    private int pageSize = 30;
    /// <summary>
    /// 当前页
    /// </summary>
    private int pageIndex = 1;

    public string account { get; set; }
    public string realname { get; set; }
    #endregion

    /// <summary>
    /// Deletes the agent through agentsBLL, then writes a log row with the caller's IP, name and
    /// user id.
    /// </summary>
    public void deleteUser(int clientid)
    {
        BLL.agentsBLL bll = new agentsBLL();

        bll.Delete(clientid);
        Model.Log log = new Log();
        log.ip = Utils.GetIp();
        log.content = u.realname + "删除代理商" + clientid + "信息成功";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
    }


    /// <summary>
    /// 获取代理商列表
    /// </summary>
    /// <returns></returns>
    public String getList()
    {

        string recordinfo = "";
        string swhere = " 1=1  ";

        if (!string.IsNullOrEmpty(Request["realname"]))
        {
            realname = Request["realname"];
            // Single quotes are doubled before the term goes into the LIKE clause, so O'Neil
            // becomes O''Neil.
            swhere += " and ( clientname like '%" + Request["realname"].Replace("'", "''") + "%' )";
        }

        int total;
        string fields = "*";
        string orderby = "order by clientid desc";
        agentsBLL bll = new agentsBLL();
        // Reads the page number from the request, passing 1 as the fallback value.
        this.PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<agents> list = bll.GetPageList(pageSize, this.PageIndex, swhere, fields, out total, orderby);
        if (list != null && list.Count > 0)
        {


            foreach (agents info in list)
            {
                recordinfo += "<TR><td style='padding-left:5px;'>" + info.clientid + "</td><td>" + HttpUtility.HtmlEncode(info.clientname) + "</td><td>" + HttpUtility.HtmlEncode(info.mobile) + "</td><td>" + HttpUtility.HtmlEncode(info.clientip) + "</td><td>" + HttpUtility.HtmlEncode(info.company) + "</td><td>";

                if (checkright(1010502))
                {
                    recordinfo += "<a onclick='delagents(\"agents.aspx?action=del&clientid=" + info.clientid + "\");return false;' href='#'>删除</a>  ";
                }

                if (checkright(1010503))
                {
                    recordinfo += " | " + " <a href='agentsedit.aspx?clientid=" + info.clientid + "'>编辑</a>";
                }

                if (checkright(1010504))
                {
                    recordinfo += " | ";

                    // Points at the agent's own host (clientip) and passes its account and
                    // password URL-encoded in the query string.
                    string url = info.clientip + "chklogin.aspx?action=interfaceLogins&account=" + HttpUtility.UrlEncode(info.clientname) + "&password=" + HttpUtility.UrlEncode(info.clientpwd);
                    recordinfo += " <a href='" + HttpUtility.HtmlEncode(url) + "' target='_blank'>登录管理</a>";
                }

                recordinfo += "</td></TR>";

            }
        }
        else
        {
            // The empty-list row spans 11 columns.
            recordinfo += "<TR><td colspan='11' style='padding-left:5px;'>暂无代理商</td></TR>";
        }

        this.RecordCount = total;
        // This local copy shadows the property and re-reads the page value from the current
        // HttpContext; both values go to PageShow.
        int PageIndex = DataConverter.StrToInt(StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        // The realname parameter carries the search term into the pager links, so moving between
        // pages keeps the filter; with no search it is sent empty.
        this.pageStr = MyPage.PageShow(this.pageSize, this.RecordCount, PageIndex, this.PageIndex, "realname=" + this.realname, "", "", "个代理商信息");
        return recordinfo;
    }
    

}
