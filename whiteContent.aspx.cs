/*
 * Code-behind for a paged list of white-content records. On first load it checks the session and
 * access right, then runs an optional delete, then builds the table rows and pager. Both deleteSms
 * and getList read the session user in u, so u must be set before either runs. getList sends
 * filter text from the request into a WHERE clause, loads one page through the BLL, and maps user
 * ids to account and company names from a full user list.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Text;
using Common;
using System.Collections.Generic;


public partial class _whiteContent : Base, IRequiresSessionState
{
    /// <summary>
    /// Rows per page; also passed to MyPage.PageShow so the pager math matches the query.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    private string _pageStr = "";
    private string _account = "";
    public Model.user u;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (this.IsPostBack)
        {
        }
        else
        {
            Object obj = Session["userinfo"];
            if (obj == null)
            {
                // Without a session user, every later step that reads u.userid would fail, so the
                // request is handed off before going further.
                Server.Transfer("session.aspx");
                Response.End();
            }
            if (!checkright(237))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }

            // Runs before u is read and before any delete, so every action on this page passes
            // through it first.
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];


            string action = Request["action"];
            if (String.IsNullOrEmpty(action))
            {
                action = "";
            }
            // The delete runs before getList, so the list rendered in the same request already
            // leaves out the removed rows.
            if (action.Equals("del"))
            {
                deleteSms(Request["ids"]);
            }
            ViewState["smsList"] = getList();
        }
    }

    public string getList()
    {

        string tmpStr = "";

        // Starts as an always-true condition so that each filter below can simply append an " and
        // ..." clause.
        string WhereSql = " 1=1 ";
        int total;
        string strFields = "*";
        string orderby = "order by id desc";

        BLL.WhiteContentBLL bll = new BLL.WhiteContentBLL();
        //分页参数
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            // Quotes are doubled so the account text stays inside the SQL string literal.
            WhereSql = WhereSql + " and userid in (select userid from tbl_user where account = '"
                    + account.Replace("'", "''") + "')";
        }
        Company = Request["company"];
        if (!string.IsNullOrEmpty(Company))
        {
            WhereSql = WhereSql + " and userid in (select userid from tbl_user where company = '"
                    + Company.Replace("'", "''") + "')";
        }

        // Business, service and manager users only see records of users linked to them by the
        // matching column. Finance users, and any type not listed, get no extra limit.
        if (u.usertype == UserType.business)
        {//业务
            WhereSql = WhereSql + " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {//管理员	
        }
        else if (u.usertype == UserType.service)
        {//客服组
            WhereSql = WhereSql + " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager) // 客服主管
        {//客服组
            WhereSql = WhereSql + " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }

        List<Model.whiteContent> list = bll.GetPageList(pageSize, PageIndex, WhereSql, strFields, out total, orderby);


        if (list != null && list.Count > 0)
        {
            // Loads every user once and looks names up in memory, so each row needs no query of
            // its own.
            List<Model.user> ulist = new BLL.UserBLL().GetModelList(" 1=1 ");
            Dictionary<int, string> userDic = this.getUserDic(ulist);
            Dictionary<int, string> userComp = this.getUserComp(ulist);
            foreach (Model.whiteContent model in list)
            {
                string content = model.WhiteContent;
                int length = 0;
                // Line count is the number of '\r'-separated parts. For example, "a\r\nb" gives 2
                // and an empty string gives 0.
                if (content != "")
                {
                    string[] split = content.Split('\r');
                    length = split.Length;
                }



                // The preview keeps at most 140 characters. The "......" in the row is added
                // whether or not the text was cut.
                if (model.WhiteContent.Length > 140)
                {
                    content = model.WhiteContent.Substring(0, 140);
                }

                // Encoding runs before the "\r\n" replacement, so only the inserted <br> tags
                // reach the page as markup.
                content = HttpUtility.HtmlEncode(content).Replace("\r\n", "<br>");
                // These locals hide the account and Company properties only inside the loop. The
                // pager link below still reads the properties.
                string account = "";
                if (userDic.ContainsKey(model.UserId))
                {
                    account = userDic[model.UserId];
                }
                string Company = "";
                if (userComp.ContainsKey(model.UserId))
                {
                    Company = userComp[model.UserId];
                }
                tmpStr += "<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + model.Id + "' />" + HttpUtility.HtmlEncode(account) + "</div></td><td>" + HttpUtility.HtmlEncode(Company) + "</td><td style='width:780px;padding-left:10px;' align='left'>" + content + "......</td><td style='width:60px;padding-left:10px;'>"
                            + length + "</td><td style='width:60px;padding-left:10px;'><a href='whiteContentedit.aspx?id="
                            + model.Id + "'>编辑</a></td></TR>";
            }
        }
        else
        {
            tmpStr += "<TR><td colspan='5' style='padding-left:5px;'>暂无报备客户</td></TR>";
        }
        this.RecordCount = total;
        int page = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // The filter values are carried in the pager links so that moving between pages keeps the
        // same WHERE clause.
        pageStr = MyPage.PageShow(pageSize, RecordCount, page, PageIndex, "account=" + HttpUtility.UrlEncode(account) + "&company=" + HttpUtility.UrlEncode(Company), "", "", "个信息");
        return tmpStr;
    }


    /// <summary>
    /// 删除指定短信内容
    /// </summary>
    /// <param name="id">id不为空可逗号分隔实现删除批量信息</param>
    public void deleteSms(string id)
    {
        // The log entry is written with the raw id text before any parsing, even when no id turns
        // out to be valid.
        Model.Log model = new Model.Log();
        model.ip = Utils.GetIp();
        model.content = "删除报备客户" + id;
        model.userid = u.userid;
        new BLL.LogBLL().Add(model);
        List<string> idList = new List<string>();
        if (!string.IsNullOrEmpty(id))
        {
            foreach (string part in id.Split(','))
            {
                int value;
                // Any part that is not an integer is dropped. For example, "3, x,5" deletes ids 3
                // and 5. This keeps only numbers in the IN list.
                if (int.TryParse(part.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
        }
        // With no valid ids, no SQL is run, but the notification below is still added.
        if (idList.Count > 0)
        {
            DbHelperSQL.ExecuteSql("delete from tbl_white_content where id in(" + string.Join(",", idList) + ")" + userScope());
        }
        BLL.NotifyBLL bll = new BLL.NotifyBLL();
        bll.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_CONTENTSORT);
    }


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
    /// <summary>
    /// Set from the total output of GetPageList and read by the pager.
    /// </summary>
    private int recordCount;
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    public string Company
    {
        get;
        set;
    }

    private Dictionary<int, String> getUserDic(List<Model.user> ulist)
    {
        Dictionary<int, string> pairs = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user u in ulist)
            {
                // The indexer assignment means a repeated userid keeps the last account in the
                // list instead of throwing.
                pairs[u.userid] = u.account;
            }
        }
        return pairs;
    }

    private Dictionary<int, String> getUserComp(List<Model.user> ulist)
    {
        Dictionary<int, string> pairs = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user u in ulist)
            {
                // Same pattern as getUserDic, but mapping each user to company.
                pairs[u.userid] = u.company;
            }
        }
        return pairs;
    }
}
