/*
 * Shows a paged, filterable list of blacklist records to a logged-in user, and can delete selected
 * records first when the request asks for it. On first load, Page_Load checks the session and
 * right 6017, stores the session user in u, runs any delete, and then calls getList. getList
 * builds a SQL filter from the query string and the user's type, fetches one page through
 * BlackuserBLL, and renders table rows into ViewState plus pager markup into pageStr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using Common;
using BLL;
using Model;
using System.Web.SessionState;

public partial class _blackuser : Base, IRequiresSessionState
{
    /// <summary>
    /// Session user set in Page_Load; getList and deleteSms both read its userid and usertype, so
    /// it must be assigned before either runs.
    /// </summary>
    public user u;
    #region Properties

    /// <summary>
    /// Rows per page, used both for the data query and for the pager.
    /// </summary>
    private int pageSize = 30;

    /// <summary>
    /// Holds the "page" query value, falling back to 1 when it is missing or not a number.
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set
        {
            this.pageIndex = value;
        }
    }
    private int pageIndex = 1;


    /// <summary>
    /// Total matching rows, filled from GetPageList's out count.
    /// </summary>
    private int recordCount = 0;

    public int RecordCount
    {
        get { return recordCount; }
        set
        {
            this.recordCount = value;
        }
    }


    private string _pageStr = "";

    public string pageStr
    {
        get { return _pageStr; }
        set
        {
            this._pageStr = value;
        }
    }

    /// <summary>
    /// Account filter, also written back into the pager links.
    /// </summary>
    private string _account = "";

    public string account
    {
        get { return _account; }
        set
        {
            this._account = value;
        }
    }

    /// <summary>
    /// 客户名称查询
    /// </summary>
    public string Company
    {
        get;
        set;
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object objUserInfo = Session["userinfo"];
            if (objUserInfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            // Anyone without right 6017 gets an alert and is sent to Default.aspx before any data
            // work is done.
            if (!checkright(6017))
            {
                StringBuilder strScript = new StringBuilder();
                strScript.Append("<script language='javascript' defer>");
                strScript.AppendFormat("alert('{0}');", "无访问权限");
                strScript.AppendFormat("location.href='{0}'", "Default.aspx");
                strScript.Append("</script>");
                Response.Write(strScript.ToString());
                Response.End();
            }

            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action)) { action = ""; }
            // The delete runs before getList, so the rendered page no longer shows the removed
            // rows.
            if (action.Equals("del"))
            {
                string ids = Request["ids"];
                deleteSms(ids);

            }
            ViewState["smsList"] = getList();
        }
    }

    public string getList()
    {
        string strHtml = "";
        // " 1=1 " lets every later filter start with " and ". For example, account ab gives " 1=1
        // and userid in (select userid from tbl_user where account = 'ab')".
        string strWhere = " 1=1 ";
        int count = 0;
        string fieldOrder = "*";
        string fieldSort = "order by id desc";
        var drawingManager = new BlackuserBLL();
        this.PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            // Single quotes are doubled, so O'Neil is matched as the literal 'O''Neil'.
            strWhere += " and userid in (select userid from tbl_user where account = '" + account.Replace("'", "''") + "')";
        }

        Company = Request["company"];
        if (!string.IsNullOrEmpty(Company))
        {
            strWhere += " and userid in (select userid from tbl_user where company = '" + Company.Replace("'", "''") + "')";
        }

        // Business, service and manager users only see users linked to them through
        // businessuserid, serviceuserid or manageruserid. Finance users and every other type get
        // no added restriction.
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
     
        List<Blackuser> lists = drawingManager.GetPageList(pageSize, this.PageIndex, strWhere, fieldOrder, out count, fieldSort);
        if (lists != null && lists.Count > 0)
        {
            foreach (Blackuser drawing in lists)
            {
                string content = drawing.mobile;
                // Counts the comma-separated numbers in the full mobile string: "a,b,c" gives 3,
                // and an empty string gives 0.
                int length = 0;
                if (content!="")
                {
                    string[] l = content.Split(',');
                    length = l.Length;
                }
              


                    // Only the first 107 characters are displayed, but the count above still uses
                    // the full string.
                    if (drawing.mobile.Length > 107)
                    {
                     content =   drawing.mobile.Substring(0, 107);
                    }
                
                
                string encodedContent = HttpUtility.HtmlEncode(content);
                // Every field is HTML-encoded before being placed in the markup. The checkbox
                // value carries the record id, and the edit link URL-encodes it.
                strHtml += "<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + HttpUtility.HtmlEncode(drawing.id) + "' />"+HttpUtility.HtmlEncode(drawing.account)+"</div></td><td>"+HttpUtility.HtmlEncode(drawing.Company)+"</td><td style='width:780px;padding-left:10px;'><div style='width:780px;word-break:break-all;line-height:20px;word-wrap:break-word;' title='"+encodedContent+"'>" + encodedContent + "......</td><td style='width:60px;padding-left:10px;'>" + length + "</td><td style='width:60px;padding-left:10px;'><a href='blackuseredit.aspx?id=" + HttpUtility.UrlEncode(Convert.ToString(drawing.id)) + "'>编辑</a></td></TR>";

            }
        }
        else
        {
            // With no rows, a single cell spanning all five columns is shown.
            strHtml += "<TR><td colspan='5' style='padding-left:5px;'>暂无黑名单</td></TR>";
        }

        this.RecordCount = count;
        int currentPageIndex = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);

        // The account and company filters are carried into the pager query string, so they stay in
        // effect across pages.
        this.pageStr = Common.MyPage.PageShow(pageSize, this.RecordCount, currentPageIndex, this.PageIndex, "account=" + this.account + "&company=" + this.Company, "", "", "个信息");
        return strHtml;
    }



    /// <summary>
    /// 删除黑名单
    /// </summary>
    public void deleteSms(string id)
    {

        // The log entry is written before the ids are checked, so a request with no valid ids is
        // still logged.
        Log log = new Log();
        log.ip = Common.Utils.GetIp();
        log.content = "删除黑名单" + id;
        log.userid = u.userid;
        var serviceLog = new LogBLL();

        serviceLog.Add(log);

        List<string> idList = new List<string>();
        if (!string.IsNullOrEmpty(id))
        {
            // Parts that don't parse as long are dropped: "3, x,5" becomes "3,5". A null or empty
            // list means nothing is deleted.
            foreach (string part in id.Split(','))
            {
                long value;
                if (long.TryParse(part.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
        }
        if (idList.Count > 0)
        {
            DbHelperSQL.ExecuteSql("delete from tbl_black_user where id in(" + string.Join(",", idList) + ")" + userScope());
        }



    }

}
