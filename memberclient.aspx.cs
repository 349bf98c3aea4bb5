/*
 * Shows a paged, filterable HTML table of member clients and deletes selected clients, for
 * signed-in users who pass a rights check. On first load, Page_Load checks the session and right
 * 50102, and may run the delete action. It then calls getList, which builds a SQL filter from the
 * name, mobile and QQ query parameters and fetches one page of 30 rows. getList renders the rows
 * into ViewState["newsList"] and the pager markup into pageStr. deleteCustgroup always ends the
 * response with an alert script that reloads this page, so a delete request never reaches getList.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Model;
using Common;

public partial class memberclient : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Loaded from Session["userinfo"] in Page_Load; deleteCustgroup reads u.userid for its log
    /// entry, so u must be assigned before any delete.
    /// </summary>
    public user u;
    /// <summary>
    /// Rows per page, passed both to the paged query and to the pager so the two agree.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    private int recordCount = 0;
    private IDictionary map = new Dictionary<string, string>();


    /// <summary>
    /// Holds the pager HTML that getList builds after the rows.
    /// </summary>
    private string _pageStr = "";
    private string _account = "";
    private string _custgroupname = ""; 
    private string _phones = "";
    private string _qqs = "";

    #region 属性声明

    public int PageIndex
    {
        get { return this.pageIndex; }
        set { this.pageIndex = value; }
    }

    public int RecordCount
    {
        get { return this.recordCount; }
        set { this.recordCount = value; }
    }

    public string pageStr
    {
        get { return this._pageStr; }

        set { this._pageStr = value; }
    }

    public IDictionary ParmMap
    {
        get { return this.map; }
        set { this.map = value; }
    }

    public string account
    {
        get { return this._account; }
        set { this._account = value; }
    }

    public string custgroupname
    {
        get { return this._custgroupname; }
        set { this._custgroupname = value; }
    }

    public string phones
    {
        get { return this._phones; }
        set { this._phones = value; }
    }

    public string qqs
    {
        get { return this._qqs; }
        set { this._qqs = value; }
    }

    #endregion 属性声明


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            // With no user in the session, the request goes to session.aspx and goes no further.
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Without right 50102, an alert script redirecting to Default.aspx is written and the
            // response ends before any data is read.
            if (!checkright(50102))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            string console = Request["action"];
            // A missing action becomes empty so the Equals call below cannot run on null.
            if (string.IsNullOrEmpty(console))
            {
                console = "";
            }
            if (console.Equals("dels"))
            {
                deleteCustgroup(Request["custgroupid"]);
            }
            // The table rows are kept in ViewState for the page markup to render.
            ViewState["newsList"] = getList();
        }
    }

    public string getList()
    {
        // The filter starts as a true condition so each optional clause can be appended with " and
        // ".
        string strwhere = " 1=1  ";
        StringBuilder sb = new StringBuilder();
        custgroupname = Request["custgroupname"];
        if (!string.IsNullOrEmpty(custgroupname))
        {
            // Quotes are doubled inside the LIKE text, e.g. O'Neil becomes '%O''Neil%'.
            strwhere += " and clientname like '%" + custgroupname.Trim().Replace("'", "''") + "%' ";
        }
        phones = Request["phones"];
        if (!string.IsNullOrEmpty(phones))
        {
            strwhere += " and mobile like '%" + phones.Trim().Replace("'", "''") + "%' ";
        }

        qqs = Request["qqs"];
        if (!string.IsNullOrEmpty(qqs))
        {
            strwhere += " and qq like '%" + qqs.Trim().Replace("'", "''") + "%' ";
        }

        // This local shadows the RecordCount property; the out parameter fills it, and it is
        // copied to the property after the rows are built.
        int RecordCount = 0;
        string columns = "*";
        string orderstr = "order by clientid desc";
        BLL.TblMemberClientBLL bll = new BLL.TblMemberClientBLL();

        // The page number comes from the page parameter, with 1 passed as the default.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<TblMemberClient> clist = bll.GetPageList(pageSize, PageIndex, strwhere, columns, out RecordCount, orderstr);


        if (clist != null && clist.Count > 0)
        {
            BLL.UserBLL ubll = new BLL.UserBLL();
            // Builds a userid-to-account map of all users and a per-custgroupid count of users of
            // type 4 or 5.
            List<Model.user> ulist = ubll.GetModelList(" 1=1 ");
            getUserDic(ulist);
            List<Model.user> ulist2 = ubll.GetModelList(" usertype in (4,5) ");
            getUserGroupDic(ulist2);

            foreach (TblMemberClient cg in clist)
            {
                sb.Append("<TR>");
                // Text fields are HTML-encoded; the numeric clientid is written as is, as the
                // checkbox value and the link parameter.
                sb.Append("<td style='padding-left:5px;width:50px'><input type='checkbox' name='checkbox' value='" + cg.clientid + "' />" + cg.clientid + "</td>");
                sb.Append("<td>" + HttpUtility.HtmlEncode(cg.groupname) + "</td>");
                sb.Append("<td>" + HttpUtility.HtmlEncode(cg.clientname) + "</td>");
                sb.Append("<td>" + HttpUtility.HtmlEncode(cg.birthday) + "</td>");
                sb.Append("<td>" + HttpUtility.HtmlEncode(cg.mobile) + "</td>");
                sb.Append("<td>" + HttpUtility.HtmlEncode(cg.qq) + "</td>");
                sb.Append("<td>" + HttpUtility.HtmlEncode(cg.email) + "</td>");
                sb.Append("<td>" + HttpUtility.HtmlEncode(cg.address) + "</td>");
                sb.Append("<td>" + HttpUtility.HtmlEncode(cg.userloadsname) + "</td>");
                sb.Append("<td><a href='memberclientedit.aspx?action=init&clientid=" + cg.clientid + "' >编辑</a>"
                + "|<a href='memberclientshow.aspx?action=init&clientid=" + cg.clientid + "' >查看</a>");

                sb.Append("</TR>");
            }
        }
        else
        {
            sb.Append("<TR>");
            // Shown when the query returns null or no rows.
            sb.Append("<td colspan='12' style='padding-left:5px;'>暂无会员</td>");
            sb.Append("</TR>");
        }
        this.RecordCount = RecordCount;
        // Reads the same page parameter again; both this value and PageIndex go to the pager.
        int CurrentPage = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // The raw filter values are appended to the pager's query string so the other pages keep
        // the same filter.
        this.pageStr = MyPage.PageShow(pageSize, this.RecordCount, CurrentPage, this.PageIndex,
            "custgroupname=" + custgroupname + "&phones=" + phones + "&qqs=" + qqs,
            "", "", "个公告信息");

        return sb.ToString();




    }

    public void deleteCustgroup(string custgroupid)
    {
        string ss = "";
        if (!string.IsNullOrEmpty(custgroupid))
        {
            // Takes a comma-separated id list; each item is trimmed and parsed with int.Parse, so
            // a non-numeric item throws a FormatException.
            string[] arr = custgroupid.Split(",".ToCharArray());
            foreach (string a in arr)
            {
                int count = new BLL.TblMemberClientBLL().Delete(int.Parse(a.Trim()));
                if (count > 0)
                {
                    // Records each delete that affected rows, e.g. ids "3,5" each deleting one row
                    // give "--1--1"; an empty ss means nothing was deleted.
                    ss += "--" + count;
                }
            }
        }

        // A log entry is written only when at least one delete succeeded; both branches end the
        // response.
        if (!string.IsNullOrEmpty(ss))
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "删除客户群组(ID：" + custgroupid + ")成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('删除客户群组成功');location.href='memberclient.aspx';</script>");
            Response.End();

        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('删除客户群组失败');location.href='memberclient.aspx';</script>");
            Response.End();
        }



    }


    /// 获取数据字典  用户 饿中文对应
    private Dictionary<int, string> getUserDic(List<Model.user> ulist)
    {
        // Maps userid to account; if a userid appears twice, the later account wins. A null or
        // empty list gives an empty map.
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user u in ulist)
            {
                dic[u.userid] = u.account;
            }
        }
        return dic;
    }

    /// 获取数据字典  用户组 跟用户数目对应
    private Dictionary<int, int> getUserGroupDic(List<Model.user> ulist)
    {
        // Counts users per custgroupid, e.g. three users in group 7 give {7: 3}. A null or empty
        // list gives an empty map.
        Dictionary<int, int> dic = new Dictionary<int, int>();
        if (ulist != null && ulist.Count > 0)
        {
            int groupUserCount = 0;
            foreach (user u in ulist)
            {
                if (dic.ContainsKey(u.custgroupid))
                {
                    groupUserCount = dic[u.custgroupid] + 1;
                    dic[u.custgroupid] = groupUserCount;
                }
                else
                {
                    dic[u.custgroupid] = 1;
                }
            }
        }
        return dic;
    }
}
