/*
 * Renders a paged HTML table of customer groups and handles deleting a group. On the first load,
 * Page_Load checks the session user and a permission, deletes a group when action is "dels", and
 * stores the row markup from getList in ViewState. getList filters by the requested group name and
 * fetches one page through CustgroupBLL. It joins each row with two lookups built from UserBLL
 * lists: user id to account, and group id to the count of users with type 4 or 5. It also sets
 * RecordCount and pageStr for the pager, and deleteCustgroup needs u to have been set by
 * Page_Load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;//引用SQLCLIENT命名空间
using Common;
using Model;
using BLL;

public class customergroup : Common.Base
{

    /// <summary>
    /// The current session user, assigned in Page_Load. It stays null until then, and
    /// deleteCustgroup reads its userid for the log entry.
    /// </summary>
    public Model.user u;
    #region 属性
    public int PageIndex { get { return pageIndex; } set { pageIndex = value; } }
    private int recordCount;
    public int RecordCount { get { return recordCount; } set { recordCount = value; } }
    /// <summary>
    /// Rows per page, used both for the page query and for the pager.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    public string pageStr { get { return _pageStr; } set { _pageStr = value; } }
    private string _pageStr = "";
    public IDictionary ParmMap { get { return map; } set { map = value; } }
    private IDictionary map = new System.Collections.Generic.Dictionary<string, string>();

    public string account { get { return _account; } set { _account = value; } }
    private string _account = "";

    public string custgroupname { get { return _custgroupname; } set { _custgroupname = value; } }
    private string _custgroupname = "";
    #endregion



    protected void Page_Load(object sender, EventArgs e)
    {

        // All work runs only on the initial request, so a postback keeps whatever list is already
        // in ViewState.
        if (!IsPostBack)
        {
            //用户未登录
            object objuser = Session["userinfo"];
            if (objuser == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // A user without right 44 gets an alert script and a redirect to Default.aspx, and
            // Response.End stops the rest of the page.
            if (!this.checkright(44))
            {
                StringBuilder backscript = new StringBuilder();
                backscript.Append("<script language='javascript' defer>");
                backscript.AppendFormat("alert('{0}');", "无访问权限");
                backscript.AppendFormat("location.href='{0}'", "Default.aspx");
                backscript.Append("</script>");
                Response.Write(backscript.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action)) action = "";
            if (action.Equals("dels"))
            {
                // int.Parse throws if custgroupid is missing or not numeric. A delete always ends
                // the response, so getList below does not run on that request.
                deleteCustgroup(int.Parse(Request["custgroupid"]));
            }
            ViewState["newsList"] = getList();

        }
    }

    public string getList()
    {
        string rst = "";
        // The filter starts as an always-true condition so the optional name clause can be
        // appended with "and".
        string wherestr = " 1=1  ";
        custgroupname = Request["custgroupname"];
        if (!string.IsNullOrEmpty(custgroupname))
        {
            // The name is trimmed and its single quotes are doubled before it goes into the like
            // pattern, so a'b becomes a''b.
            wherestr += " and custgroupname like '%" + custgroupname.Trim().Replace("'", "''") + "%' ";
        }
        int pageCount_query = 0;
        string sqlfiled = "*";
        string orderfiled = "order by custgroupid desc";
        BLL.CustgroupBLL bll = new BLL.CustgroupBLL();
        // A missing or non-numeric page value falls back to page 1.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        List<Model.Custgroup> mlist = bll.GetPageList(pageSize, PageIndex, wherestr, sqlfiled, out pageCount_query, orderfiled);
        if (mlist != null && mlist.Count > 0)
        {
            BLL.UserBLL ubll = new BLL.UserBLL();
            // Every user is loaded for the account lookup, but only users of types 4 and 5 feed
            // the per-group counts.
            List<Model.user> ulist = ubll.GetModelList(" 1=1 ");
            Dictionary<int, string> userdic = getUserDic(ulist);
            List<Model.user> userlist = ubll.GetModelList(" usertype in (4,5) ");
            Dictionary<int, int> usergroupdic = getUserGroupDic(userlist);
            int userid = 0;
            foreach (Model.Custgroup m in mlist)
            {
                // A null userid becomes 0, and that id only finds an account if a user with id 0
                // exists.
                if (m.userid != null)
                {
                    userid = Convert.ToInt32(m.userid);
                }
                else
                {
                    userid = 0;
                }
                rst += "<TR><td style='padding-left:5px;width:50px'><input type='checkbox' name='checkbox' value='" + m.custgroupid + "' />" + m.custgroupid + "</td><td>";
                rst += HttpUtility.HtmlEncode(m.custgroupname) + "</td><td>";
                // A group with no counted users shows 0 and plain text, without the view and edit
                // links.
                if (usergroupdic.ContainsKey(m.custgroupid))
                {
                    rst += usergroupdic[m.custgroupid] + "|<a href='#' onclick='toshowgroupsusers(" + m.custgroupid + ")'>查看客户</a>|<a href='#' onclick='toeditgroupsusers(" + m.custgroupid + ")'>修改通道组</a></td><td>";
                }
                else
                {
                    rst += "0|查看客户</td><td>";
                }
                if (userdic.ContainsKey(userid))
                {
                    rst += HttpUtility.HtmlEncode(userdic[userid]) + "</td><td>";
                }
                else
                {
                    rst += "</td><td>";
                }
                // Group 1 never gets a delete link, though its edit and view links are still
                // shown.
                if (m.custgroupid != 1)
                {
                    rst += "<a href='#' onclick='delcusgroup(" + m.custgroupid + ")'>删除</a>|";
                }
                rst += "<a href='#' onclick='toeditgroups(" + m.custgroupid + ")'>编辑</a>|<a href='#' onclick='toshowgroups(" + m.custgroupid + ")'>查看</a>";
                rst += "</td></TR>";
            }

        }
        else
        {
            rst += "<TR><td colspan='12' style='padding-left:5px;'>暂无公告</td></TR>";
        }
        RecordCount = pageCount_query;
        // The page is read again from the current request with the same default of 1, so it
        // matches PageIndex.
        int page = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, page, PageIndex, "custgroupname=" + custgroupname, "", "", "个公告信息");
        return rst;
    }
    public void deleteCustgroup(int custgroupid)
    {
        // Only a positive return counts as success, and only then is a log row written with the
        // client IP and u.userid.
        int isdel = new BLL.CustgroupBLL().Delete(custgroupid);
        if (isdel > 0)
        {//增加操作日志
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "删除客户群组(ID：" + custgroupid + ")成功";
            log.userid = u.userid;
            BLL.LogBLL bll = new BLL.LogBLL();
            bll.Add(log);
            // Both outcomes show an alert, point the parent window at customergroup.aspx and end
            // the response.
            Response.Write("<script type='text/javascript'>alert('删除客户群组成功');parent.location.href='customergroup.aspx';</script>");
            Response.End();
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('删除客户群组失败');parent.location.href='customergroup.aspx';</script>");
            Response.End();
        }
    }
    private Dictionary<int, string> getUserDic(List<Model.user> ulist)
    {
        Dictionary<int, string> rst = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user m in ulist)
            {
                // Assigning by index keeps the last account when ids repeat, where Add would
                // throw.
                rst[m.userid] = m.account;
            }
        }

        return rst;
    }

    private Dictionary<int, int> getUserGroupDic(List<Model.user> ulist)
    {
        Dictionary<int, int> rst = new Dictionary<int, int>();
        if (ulist != null && ulist.Count > 0)
        {
            // Counts users per custgroupid. For example, users in groups 3, 3 and 7 give {3:2,
            // 7:1}.
            int usercount = 0;
            foreach (Model.user m in ulist)
            {
                if (rst.ContainsKey(m.custgroupid))
                {
                    usercount = rst[m.custgroupid] + 1;
                    rst[m.custgroupid] = usercount;
                }
                else
                {
                    rst[m.custgroupid] = 1;
                }
            }
        }

        return rst;
    }
}
