/*
 * Renders a paged HTML table of loop-SMS tasks for the signed-in user and can delete one task
 * before the listing. Page_Load runs only on the first request. It checks the session and right
 * 24, stores the session user in u, and may delete a task. It then calls getList, whose rows land
 * in ViewState and whose pager markup lands in pageStr. getList filters by u, so u must be set
 * before it runs.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using Common;
using Model;

public partial class _looptask : Base
{
    /// <summary>
    /// Session user, set in Page_Load. getList and getUser read its userid and usertype to scope
    /// their queries.
    /// </summary>
    public user u;
    /// <summary>
    /// Rows per page, passed both to the paged query and to the pager.
    /// </summary>
    int pageSize = 30;
    int pageIndex = 1;
    private int recordCount;
    /// <summary>
    /// Backing fields for the month, company, mobile and pageStr properties. company is echoed into
    /// the pager's query string.
    /// </summary>
    string _month = "",_company="", _mobile = "", _pageStr = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                // A missing session sends the request to session.aspx before any right check or
                // data access.
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Without right 24, the browser gets a script that shows an alert and redirects to
            // Default.aspx, and the response ends.
            if (!checkright(24))
            {
                StringBuilder str = new StringBuilder();
                str.Append("<script language='javascript' defer>");
                str.AppendFormat("alert('{0}');", "无访问权限");
                str.AppendFormat("location.href='{0}'", "Default.aspx");
                str.Append("</script>");
                Response.Write(str.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // A delete runs only with action=del, a non-empty id and right 241. It runs before
            // getList, so the rendered list already leaves out the removed task.
            if (action.Equals("del") && !string.IsNullOrEmpty(Request["id"]) && checkright(241))
            {
                delete(int.Parse(Request["id"]));
            }
            // The finished table rows are kept in ViewState under "taskList".
            this.ViewState["taskList"] = getList();
        }
    }
    public void delete(int taskid)
    {
        new BLL.CycBLL().Delete(taskid);
    }
    /// <summary>
    /// 查询用户列表
    /// </summary>
    private string getUser()
    {
        string userid = Request["userid"];
        if (string.IsNullOrEmpty(userid))
        {
            userid = "";
        }
        // Lists the user and the users whose parentuserid is this user. The one matching the
        // userid request value is marked selected, after a leading "all" option.
        string where = " (userid=" + u.userid + " or parentuserid=" + u.userid + ")";
        BLL.UserBLL bll = new BLL.UserBLL();
        string options = "<option value=''>全部</option>";
        DataSet ds = bll.GetList(where);
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (userid.Equals(dr["userid"].ToString()))
            {
                options = options + "<option value=\"" + dr["userid"].ToString() + "\" selected='selected'>" + dr["realname"].ToString() + "</option>";
            }
            else
            {
                options = options + "<option value=\"" + dr["userid"].ToString() + "\">" + dr["realname"].ToString() + "</option>";
            }
        }
        return options;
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
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }

    /// <summary>
    /// 总记录数
    /// </summary>
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }



    /// <summary>
    /// 分页控件
    /// </summary>
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    public string getList()
    {
        string retdata = "";

        string where = " 1=1 ";
        int totalCount = 0;
        // Business, service and manager users see only tasks of users whose matching
        // businessuserid, serviceuserid or manageruserid is their own id. Finance users get no
        // extra condition.
        if (u.usertype == UserType.business)
        {
            where += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
            //代理
        }
        else if (u.usertype == UserType.service)
        {
            where += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            where += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        string fileds = "*";
        string orderby = "order by id desc";
        BLL.CycBLL bll = new BLL.CycBLL();
        // The page number comes from the "page" request value and falls back to 1 when it is
        // absent or not a number.
        this.PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model.Cyc> list = bll.GetPageList(pageSize, PageIndex, where, fileds, ref totalCount, orderby, "tbl_cyc");
        if (list != null && list.Count > 0)
        {
            foreach (Model.Cyc temp in list)
            {
                // The full user list is fetched and turned into an id-to-account map on each row.
                // A task whose userid has no match shows an empty account.
                List<Model.user> ulist = new BLL.UserBLL().GetModelList(" 1=1 ");
                Dictionary<int, string> users = getUserDic(ulist);
                string account = "";
                if (users.ContainsKey(temp.userid))
                {
                    account = users[temp.userid];
                }
                
                string starttime = temp.starttime.ToString();
                // The time is blanked when it prints as 1900-1-1 00:00:00, which the list treats
                // as "not set".
                if (starttime == "1900-1-1 00:00:00")
                {
                    starttime = "";
                }
                string endtime = temp.endtime.ToString();
                if (endtime == "1900-1-1 00:00:00")
                {
                    endtime = "";
                }
                string sendmobile = temp.mobile;
                // Long recipient lists are cut. A 200-character list shows its first 119
                // characters followed by "……".
                if (sendmobile.Length > 120)
                {
                    sendmobile = sendmobile.Substring(0, 119) + "……";
                }
                retdata += "<TR><td style='padding-left:5px;'>" + account + "</td><td>" + temp.cyctype + "</td><td>" + temp.sendtime + "</td><td>" + starttime + "</td><td>" + endtime + "</td><td><div style='width:230px;line-height:20px;word-break:break-all;word-wrap:break-word;'>" + sendmobile + "</div></td><td><div style='width:230px;word-break:break-all;line-height:20px;word-wrap:break-word;'>" + HttpUtility.HtmlEncode(temp.content) + "</div></td>";
                // The delete link column appears only for users with right 241.
                if (checkright(241))
                {
                    retdata += "<td><div style='width:40px;'><a href='looptask.aspx?action=del&id=" + temp.id + "'>删除</a></div></td></TR>";
                }
            }
        }
        else
        {
            // With no tasks, a single row spanning all 8 columns shows the empty message.
            retdata += "<TR><td colspan='8' style='padding-left:5px;'>暂无循环短信</td></TR>";
        }

        this.RecordCount = totalCount;
        int pageIndex = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // The pager gets the total count from the paged query. A null result from PageShow becomes
        // an empty string.
        pageStr = MyPage.PageShow(pageSize, RecordCount, pageIndex, PageIndex, "company=" + company, "", "", "个循环短信") ?? "";
        return retdata;
    }
    private Dictionary<int, string> getUserDic(List<Model.user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {            
            foreach (Model.user u in ulist)
            {
                // Assigning by index means a repeated userid keeps the last account. A null or
                // empty list yields an empty map.
                dic[u.userid] = u.account;
            }
        }
        
        return dic;
    }
}
