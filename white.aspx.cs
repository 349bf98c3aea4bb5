/*
 * Lists whitelist records as HTML table rows for a logged-in user who holds the Supersms right,
 * and can delete checked records first. On a first request, Page_Load checks the session and the
 * right, deletes ids when action is del, and then calls getList, which stores its rows in
 * ViewState. getList builds a where clause from the account and company request values and the
 * viewer's user type, fetches one page through WhiteBLL, and fills pageStr for the pager.
 * Page_Load sets the field u, and both getList and deleteSms read it, so it must be assigned
 * before either runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model;
using BLL;
using Common;
using System.Text;
using System.Web.UI.HtmlControls;

public partial class _white : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Used both as the page size for GetPageList and as the page size for the pager.
    /// </summary>
    int pageSize = 30;//每頁放30條數據
    int pageIndex = 1;
    private string _pageStr = "";
    private string _account="";
    public Model.user u;
    int recordCount;
    public int PageIndex
    {
        set { pageIndex = value; }
        get { return pageIndex; }
    }
    public int RecordCount
    {
        set { recordCount = value; }
        get { return recordCount; }
    }
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    public string account
    {
        get { return this._account; }
        set { this._account = value; }
    }
    public string Company { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                // Without a session user, u cannot be read later, so the request is sent to
                // session.aspx.
                Server.Transfer("session.aspx");
                Response.End();
            }
            // The emitted script shows an alert and sends the browser to Default.aspx, and
            // Response.End stops the rest of the page from rendering.
            if (!checkright((int)EnumPromissions.Supersms))
            {
                StringBuilder strTemp = new StringBuilder();
                strTemp.Append("<script language='javascript' defer>");
                strTemp.AppendFormat("alert('{0}');", "无访问权限");
                strTemp.AppendFormat("location.href='{0}'", "Default.aspx");
                strTemp.Append("</script>");
                Response.Write(strTemp.ToString());
                Response.End();
            }
            //安全中间处理
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
			// Deletion runs before getList, so the list that is rendered no longer shows the
			// removed rows.
			if (action.Equals("del"))
			{
				deleteSms(Request["ids"]);
			}
			ViewState["smsList"] = getList();
        }
    }
    public string getList()
    {
        string str = "";
        string strWhere = " 1=1 ";
        int recordCnt;
        string fields = "*";

        string orderby = "order by id desc";
        BLL.WhiteBLL bll = new BLL.WhiteBLL();
        // A missing or unconvertible page value falls back to page 1.
        this.PageIndex = DataConverter.StrToInt(Request["page"], 1);
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            // Single quotes are doubled so the value stays inside the SQL literal, for example
            // O'Neil becomes O''Neil.
            strWhere = strWhere + " and userid in (select userid from tbl_user where account = '" + account.Replace("'", "''") + "')";
        }
        Company = Request["company"];
        if (!string.IsNullOrEmpty(Company))
        {
            strWhere = strWhere + " and userid in (select userid from tbl_user where company = '" + Company.Replace("'", "''") + "')";
        }
        // Business, service and manager users only see records of users linked to them through the
        // matching column, while finance and any other type add no condition.
        if (u.usertype == UserType.business)
        {
            strWhere = strWhere + " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {

        }
        else if (u.usertype == UserType.service)
        {
            strWhere = strWhere + " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            strWhere = strWhere + " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        List<Model.white> list = bll.GetPageList(pageSize, PageIndex, strWhere, fields, out recordCnt, orderby);
        if (list != null && list.Count > 0)
        {
            foreach (var sms in list)
            {
                string mobile = sms.mobile;
                int mobilecount = 0;
                // Counts comma-separated numbers, so "a,b,c" gives 3, and an empty string keeps
                // the count at 0.
                if (mobile != "")
                {
                    string[] mobileArr = mobile.Split(",".ToCharArray());
                    mobilecount = mobileArr.Length;
                }
                // Only the first 107 characters are shown, and "......" is appended in every row
                // whatever the length.
                if (sms.mobile.Length > 107)
                {
                    mobile = sms.mobile.Substring(0, 107);
                }
                str += "<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + sms.id + "' />" + HttpUtility.HtmlEncode(sms.account) + "</div></td><td>" + HttpUtility.HtmlEncode(sms.Company) + "</td><td style='width:780px;padding-left:10px;'><div style='width:780px;word-break:break-all;line-height:20px;word-wrap:break-word;' title='" + HttpUtility.HtmlEncode(mobile) + "'>" + HttpUtility.HtmlEncode(mobile) + "......</td><td style='width:60px;padding-left:10px;'>" + mobilecount + "</td><td style='width:60px;padding-left:10px;'><a href='whiteedit.aspx?id=" + sms.id + "'>编辑</a></td></TR>";
            }
        }
        else
        {
            str += "<TR><td colspan='5' style='padding-left:5px;'>暂无白名单</td></TR>";
        }
        RecordCount = recordCnt;//总数量
        // Reads the page value again from the current request, with the same default of 1.
        int pageidx = DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        // Account and company are URL-encoded into the pager links, so the filters carry over when
        // the user changes page.
        this.pageStr = MyPage.PageShow(pageSize, this.RecordCount, pageidx, PageIndex, "account=" + HttpUtility.UrlEncode(account) + "&company=" + HttpUtility.UrlEncode(Company), "", "", "个信息");
        return str;
    }

    /// <summary>
    /// 删除白名单
    /// </summary>
    /// <param name="id">id</param>
    public void deleteSms(string id)
    {
		// The log entry is written with the raw ids string before any parsing, even when none of
		// the ids turns out to be valid.
		Model.Log log = new Model.Log();
		log.ip = Common.Utils.GetIp();
		log.content = "删除白名单" + id;
		log.userid = u.userid;
		new BLL.LogBLL().Add(log);
        List<string> idList = new List<string>();
        // A null input is treated as empty, and each part is trimmed and kept only if it parses as
        // a long, so "5, x,7" yields 5 and 7.
        foreach (string part in (id ?? "").Split(','))
        {
            long value;
            if (long.TryParse(part.Trim(), out value))
            {
                idList.Add(value.ToString());
            }
        }
        // No statement runs when no valid id remains, and the userScope() result is appended to
        // the id condition.
        if (idList.Count > 0)
        {
            string sqlstr = "delete from tbl_white where id in(" + string.Join(",", idList) + ")" + userScope();
            DbHelperSQL.ExecuteSql(sqlstr);
        }
    }
}
