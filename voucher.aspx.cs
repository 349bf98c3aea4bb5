/*
 * Shows one page of voucher records on first load, after checking the session and access right 33,
 * and keeps the rendered table rows in ViewState["voucherList"]. getList turns request parameters
 * into a SQL WHERE string and fetches one page of Voucher rows through VoucherBLL. It maps user
 * ids to account names from a full user list and renders each row as HTML. It writes the filter
 * values back into the page properties and into pageStr, so the pager links repeat the same query.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using Model;
using System.Collections.Generic;
using BLL;
using System.Text;

public partial class _voucher : Base ,System.Web.SessionState.IRequiresSessionState
{
    public user u;
    /// <summary>
    /// Passed both to GetPageList and to the pager, so page count and rows per page stay
    /// consistent, e.g. 95 records give 4 pages.
    /// </summary>
    private int pageSize = 30; //每页大小
    private int pageIndex = 1;//当前页码
    private int recordCount;//记录数
    private string _starttime;
    private string _pageStr = "";
    private string _endtime;
    private string _ismms = "";
    private string _company;
    private string _account = "";
    private string _vouchertype = "";

    /// <summary>
    /// All work happens only on the first request; on postback ViewState still holds the previously
    /// built rows.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                // Sends requests without a logged-in user to session.aspx; the next line stops
                // this page from running further.
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Without right 33 the response is a script that shows an alert and redirects to
            // Default.aspx, then the request ends.
            if (!base.checkright(33))
            {
                StringBuilder finalScript = new StringBuilder();
                finalScript.Append("<script language='javascript' defer>");
                finalScript.AppendFormat("alert('{0}');", "无访问权限");
                finalScript.AppendFormat("location.href='{0}'", "Default.aspx");
                finalScript.Append("</script>");
                Response.Write(finalScript.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            // Must run before getList, which reads userid from this value when building the
            // filter.
            u = (Model.user)(Session["userinfo"]);
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            ViewState["voucherList"] = getList();
            
        }

    }

    /// <summary>
    /// Doubles single quotes so a value stays inside its quoted SQL literal, e.g. O'Neil becomes
    /// O''Neil; null is returned unchanged.
    /// </summary>
    private static string SqlEscape(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    public string getList()
    {
        string result = "";
        // Base filter drops rows with a zero voucher amount and rows whose userid matches the
        // current user's id.
        string strWhere =" 1=1 and voucher<>0 and userid<>"+u.userid;
        int totalCount;

       
       
        strWhere += " and (optuserid=" + u.userid + ")";
       
        // Each filter value is stored in its property as well as used in the filter, so the pager
        // query string can carry it to the next page.
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            strWhere += " and userid in (select userid from tbl_user where account like '%" + SqlEscape(account) + "%')";
        }
        ismms = Request["ismms"];
        if (!string.IsNullOrEmpty(ismms))
        {
            strWhere += " and ismms='" + SqlEscape(ismms) + "'";
        }
        
        vouchertype = Request["vouchertype"];
        if (!string.IsNullOrEmpty(vouchertype))
        {
            strWhere += " and vouchertype like '%" + SqlEscape(vouchertype) + "%'";
        }
        // vtype 0 keeps only the two exact types, vtype 1 keeps refund and deduction style types
        // by substring, and any other value adds no type condition.
        if (!string.IsNullOrEmpty(Request["vtype"]) && Request["vtype"].Equals("0"))
        {
            strWhere += " and vouchertype in('消费','短信充值')";
        }
        else if (!string.IsNullOrEmpty(Request["vtype"]) && Request["vtype"].Equals("1"))
        {
            strWhere += " and (vouchertype like '%退还%' or vouchertype like '%短信返还%' or vouchertype like '%扣除%' or vouchertype like '%扣费%' or vouchertype like '%删除返还%' or vouchertype like '%失败返还%')";
        }
        starttime =Request["starttime"];
        endtime =Request["endtime"];
        
        // Without a start time the range begins today at 00:00:00, and that value is stored so
        // later page links use it explicitly.
        if (!string.IsNullOrEmpty(starttime))
        {
            strWhere += " and createTime>='" + SqlEscape(starttime) + "'";
        }
        else {
            starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
            strWhere += " and createTime>='" + starttime + "'";
        }
        // Without an end time the range ends at the current second, fixed in endtime for the pager
        // links.
        if (!string.IsNullOrEmpty(endtime))
        {
            strWhere += " and createTime<='" + SqlEscape(endtime) + "'";
        }
        else
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            strWhere += " and createTime<='" + endtime + "'";
        }
        string fileds = "*";
        string orderby = "order by id desc";
        VoucherBLL vbll = new VoucherBLL();
        // Missing or non-numeric page values fall back to page 1.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        // totalCount receives the number of rows that match the whole filter, not just this page.
        List<Voucher> list = vbll.GetPageList(pageSize, PageIndex, strWhere, fileds, out totalCount, orderby);
        if (list != null && list.Count > 0)
        {
            // Every user is loaded to resolve ids to account names; an id with no match shows as
            // an empty cell.
            List<user> ulist = new UserBLL().GetModelList(" 1=1 ");
            Dictionary< int, string> udic=getuseraccountdic(ulist);
            foreach (Voucher v in list)
            {
                string typeName = "短信";
                // ismms 1 is shown as MMS, 2 as voice, and any other value as SMS.
                if (v.ismms == 1)
                {
                    typeName = "彩信";
                }
                else if (v.ismms == 2)
                {
                    typeName = "语音";
                }
                string userstr = "";
                string optstr = "";
                if (udic.ContainsKey(v.userid))
                {
                    userstr = udic[v.userid];
                }
                if (udic.ContainsKey(v.optuserid))
                {
                    optstr = udic[v.optuserid];
                }
                // Account names and voucher type text are HTML-encoded, while amount, remaining
                // points and time are appended as they are.
                result += "<TR><td style='padding-left:5px;'>"
                    + HttpUtility.HtmlEncode(userstr) + "</td><td>" + HttpUtility.HtmlEncode(optstr) + "</td><td>" + v.voucher + "</td><td>" + v.remainpoint + "</td><td>" + v.createtime + "</td><td>" + typeName + "</td><td>" + HttpUtility.HtmlEncode(v.vouchertype) + "</td></TR>";
            }
        }
        else
        {
            // An empty page produces one message row instead of data rows.
            result = result + "<TR><td colspan='6' style='padding-left:5px;'>暂无消费记录</td></TR>";
        }
        this.RecordCount = totalCount;
        // requestedPage and PageIndex both come from the "page" parameter and default to 1 when it is missing
        // or not a number.
        int requestedPage = DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        int PageSize = pageSize;
        int RecordCount = this.RecordCount;
        int CurrPageIndex = requestedPage;
        int pageNumber = this.PageIndex;
        // Filter values are URL-encoded into the pager's query string so every page link keeps the
        // same filters and time range.
        pageStr = MyPage.PageShow(PageSize, RecordCount, CurrPageIndex, pageNumber, "starttime=" + HttpUtility.UrlEncode(starttime) + "&endtime=" + HttpUtility.UrlEncode(endtime) + "&account=" + HttpUtility.UrlEncode(account) + "&ismms=" + HttpUtility.UrlEncode(ismms) + "&vouchertype=" + HttpUtility.UrlEncode(vouchertype) + "&vtype=" + HttpUtility.UrlEncode(Request["vtype"]), "", "", "条充值记录");
        return result;
    }
    /// <summary>
    /// Maps user id to real name; a later user with the same id overwrites an earlier one, and a
    /// null or empty list gives an empty dictionary.
    /// </summary>
    public Dictionary<int, string> getUserdic(List<user> ulist)
    {
        Dictionary<int, string> result = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user u in ulist)
            {
                result[u.userid] = u.realname;
            }
        }
        return result;
 
    }
    /// <summary>
    /// Same mapping as getUserdic but to account names; getList uses it to fill the user and
    /// operator columns.
    /// </summary>
    public Dictionary<int, string> getuseraccountdic(List<user> ulist)
    {
        Dictionary<int, string> result = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user u in ulist)
            {
                result[u.userid] = u.account;
            }
        }
        return result;
 
    }
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    /// <summary>
    /// 记录数
    /// </summary>
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    /// <summary>
    /// 开始时间
    /// </summary>
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    /// <summary>
    /// 分页字符串
    /// </summary>
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    /// <summary>
    /// 截至时间
    /// </summary>
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    /// <summary>
    /// 是否短信
    /// </summary>
    public string ismms
    {
        get { return _ismms; }
        set { _ismms = value; }
    }
    /// <summary>
    /// 所属公司
    /// </summary>
    public string company
    {
        get { return _company; }
        set { _company = value; }
    }
    /// <summary>
    /// 账户名称
    /// </summary>
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    /// <summary>
    /// 充值方式
    /// </summary>
    public string vouchertype
    {
        get { return _vouchertype; }
        set { _vouchertype = value; }
    }
}
