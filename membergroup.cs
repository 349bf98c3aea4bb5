/*
 * Renders one page of member groups as HTML table rows with delete and edit links. On the first
 * request only, Page_Load sends the visitor away unless a session user exists and checkright
 * passes. It then deletes a group when action is "dels" and stores getList's markup in
 * ViewState["newsList"]. getList filters by the custgroupname request value and fetches a page
 * through TblMemberGroupBLL. It fills each row from two lookups built from all users (account by
 * user id, customer count by group) and sets RecordCount and pageStr for the pager.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
public class membergroup : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Set from the session in Page_Load before any delete runs; deleteCustgroup reads u.userid for
    /// its log entry, so it depends on that order.
    /// </summary>
    public Model.user u;
    protected DefaultProfile Profile
    {
        get { return ((DefaultProfile)(this.Context.Profile)); }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // All work happens on the initial request; a postback leaves the stored list in ViewState
        // as it was.
        if (!IsPostBack)
        {
            Object obj = Session["userinfo"];
            if (obj == null)
            {
                this.Server.Transfer("session.aspx");
                Response.End();
            }
            // checkright comes from Common.Base; when it fails, the page writes a script that
            // shows an alert and redirects to Default.aspx, then ends the response.
            if (!checkright(50101))
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("<script language='javascript' defer>");
                builder.AppendFormat("alert('{0}');", "无访问权限");
                builder.AppendFormat("location.href='{0}'", "Default.aspx");
                builder.Append("</script>");
                Response.Write(builder.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // int.Parse throws when custgroupid is missing or not numeric.
            if (action.Equals("dels"))
            {
                // deleteCustgroup ends the response in both of its branches, so after a delete the
                // list below is not built.
                deleteCustgroup(int.Parse(Request["custgroupid"]));
            }
            ViewState["newsList"] = getList();
        }
    }
    public string getList()
    {
        string strNewsList = "";
        // The always-true " 1=1 " lets each optional filter be appended with " and ...". Single
        // quotes in the search text are doubled, so O'Neil becomes O''Neil inside the like
        // pattern.
        string conditions = " 1=1  ";
        // Storing the value in the property also lets the pager call below carry it in its query
        // string.
        custgroupname = Request["custgroupname"];
        if (!string.IsNullOrEmpty(custgroupname))
        {
            conditions += " and groupname like '%" + custgroupname.Trim().Replace("'", "''") + "%' ";
        }

        int totalCount = 0;
        string fieldList = "*";
        string order = "order by groupid desc";
        BLL.TblMemberGroupBLL bll = new BLL.TblMemberGroupBLL();
        // The page number comes from the request, with 1 passed as the default.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        List<Model.TblMemberGroup> Logs = bll.GetPageList(pageSize, PageIndex, conditions, fieldList, out totalCount, order);
        if (Logs != null && Logs.Count > 0)
        {
            BLL.UserBLL usebll = new BLL.UserBLL();
            // All users are loaded once per request, so each row is a dictionary lookup rather
            // than another query.
            List<Model.user> luser = usebll.GetModelList(" 1=1 ");
            Dictionary<int,string> userdic = getUserDic(luser);
            // Only users of type 4 or 5 are counted as customers of a group.
            List<Model.user> customers = usebll.GetModelList(" usertype in (4,5) ");
            Dictionary<int, int> cusnum = getUserGroupDic(customers);
            int uid = 0;
            foreach (Model.TblMemberGroup log in Logs)
            {
                // A null creator maps to id 0, which normally finds no account, so the creator
                // cell is left empty.
                if (log.userid != null)
                {
                    uid = Convert.ToInt32(log.userid);
                }
                else
                {
                    uid = 0;
                }
                strNewsList += "<TR><td style='padding-left:5px;width:50px'><input type='checkbox' name='checkbox' value='" + log.groupid + "' />" + log.groupid + "</td><td>";
                strNewsList += HttpUtility.HtmlEncode(log.groupname) + "</td><td>";
                // A group that no customer belongs to shows a count of 0.
                if (!cusnum.ContainsKey(log.groupid))
                {
                    strNewsList += "0|查看客户</td><td>";
                }
                else
                {
                    strNewsList += cusnum[log.groupid] + "|查看客户</td><td>";
                }
                if (userdic.ContainsKey(uid))
                {
                    strNewsList += HttpUtility.HtmlEncode(userdic[uid]) + "</td><td>";
                }
                else
                {
                    strNewsList += "</td><td>";
                }
                if (log.groupid == 1)
                {
                    strNewsList += "<a href='#' onclick='delcusgroup(" + log.groupid + ")'>删除</a>|";
                }
                else
                {
                    strNewsList += "<a href='#' onclick='delcusgroup(" + log.groupid + ")'>删除</a>|";
                }
                strNewsList += "<a href='#' onclick='toeditgroups(" + log.groupid + ")'>编辑</a>";
                strNewsList += "</td></TR>";
            }
        }
        else
        {
            strNewsList += "<TR><td colspan='12' style='padding-left:5px;'>暂无群组</td></TR>";
        }
        // totalCount is filled by GetPageList through its out parameter and drives the page count.
        RecordCount = totalCount;
        int intPageIndex = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        // The search term is URL-encoded so the pager links keep the current filter.
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, intPageIndex, PageIndex, "custgroupname=" + HttpUtility.UrlEncode(custgroupname), "", "", "个群组信息");
        return strNewsList;
    }
    public void deleteCustgroup(int custgroupid)
    {
        // Any positive return from Delete counts as success, and only then is a log entry written
        // with the caller's IP and user id.
        int i = new BLL.TblMemberGroupBLL().Delete(custgroupid);
        if (i > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "删除会员群组(ID：" + custgroupid + ")成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('删除会员群组成功');location.href='membergroup.aspx';</script>");
            Response.End();
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('删除会员群组失败');location.href='membergroup.aspx';</script>");
            Response.End();
        }
    }

    /// <summary>
    /// Rows per page, passed both to GetPageList and to the pager.
    /// </summary>
    private int pageSize = 30;
    private IDictionary map = new Dictionary<string, string>();
    private int pageIndex = 1;
    /// <summary>
    /// 页数
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    private int recordCount = 0;
    /// <summary>
    /// 总条数
    /// </summary>
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    private string _pageStr = "";
    /// <summary>
    /// 页符
    /// </summary>
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    /// <summary>
    /// 参数表
    /// </summary>
    public IDictionary ParmMap
    {
        get { return map; }
        set { map = value; }
    }

    private string _account = "";
    ///<summary> 
    ///帐号
    ///</summary> 
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    private string _custgroupname = "";
    ///<summary> 
    ///会员群组名
    ///</summary> 
    public string custgroupname
    {
        get { return _custgroupname; }
        set { _custgroupname = value; }
    }
    /// <summary>
    /// Maps user id to account name. If two users share an id, the later one in the list wins.
    /// </summary>
    private Dictionary<int, string> getUserDic(List<Model.user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user user in ulist)
            {
                dic[user.userid] = user.account;
            }
        }
        return dic;
    }
    /// <summary>
    /// Counts users per custgroupid. For example, customers in groups 7, 7, 2 and 7 give {7:3,
    /// 2:1}. Groups that no user belongs to get no key.
    /// </summary>
    private Dictionary<int, int> getUserGroupDic(List<Model.user> ulist)
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        if (ulist != null && ulist.Count > 0)
        {
            int groupUserCount = 0;
            foreach (Model.user user in ulist)
            {
                if (dic.ContainsKey(user.custgroupid))
                {
                    groupUserCount = dic[user.custgroupid] + 1;
                    dic[user.custgroupid] = groupUserCount;
                }
                else
                {
                    dic[user.custgroupid] =1;
                }
            }
        }
        return dic;
    }
}
