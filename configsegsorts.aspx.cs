/*
 * Builds and deletes rows of the segsorts configuration table for a paged admin list. On a first
 * request, Page_Load checks the session and an access right, then sets the user field u. It
 * deletes the ids passed in the request when the action is del, then stores the table-row HTML
 * from getList in ViewState. getList builds a SQL filter from the query-string values and the
 * current user's type, fetches one page, and turns user and interface ids into names through
 * lookup dictionaries. deleteSms logs the request, keeps only integer ids, limits the delete to
 * the same user scope, and adds a notify entry.
 */
using System;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using Model;
using System.Collections.Generic;
using System.Text;

public partial class _configsegsorts : Base
{
    /// <summary>
    /// Rows per page, passed to both GetPageList and PageShow so the table and the pager agree.
    /// </summary>
    protected int pageSize = 30;
    protected int recordCount;
    protected int pageIndex = 1;
    protected string _whiteContent;
    protected int _id;
    protected int _userid;
    protected DateTime _UpdateTime;
    protected int _forceInterfaceYD;
    protected int _forceInterfaceLT;
    protected int _forceInterfaceDX;
    protected int _createuserid;
    protected DateTime _createtime;
    /// <summary>
    /// Set from the session in Page_Load; getList and deleteSms read its usertype and userid, so
    /// calling them before it is set throws a NullReferenceException.
    /// </summary>
    public user u;
    /// <summary>
    /// Pager HTML, assigned at the end of getList.
    /// </summary>
    protected string _pageStr = "";
    protected string _account = "";
    public int PageIndex
    {
        get
        {
            return this.pageIndex;
        }
        set
        {
            this.pageIndex = value;
        }
    }
    public int RecordCount
    {
        get
        {
            return this.recordCount;
        }
        set
        {
            this.recordCount = value;
        }
    }
    public string pageStr
    {
        get
        {
            return this._pageStr;
        }
        set
        {
            this._pageStr = value;
        }
    }
    public string account
    {
        get
        {
            return this._account;
        }
        set
        {
            this._account = value;
        }
    }
    public string Company { get; set; }
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Everything runs only on the first request; postbacks reuse the table HTML already kept
        // in ViewState.
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                // Without user info in the session the request is moved to session.aspx; the cast
                // to user further down reads the same session entry.
                Server.Transfer("session.aspx");
                Response.End();
            }
            // A user lacking right 6018 gets a script that alerts and then sends the browser to
            // Default.aspx, and the response ends there.
            if (!checkright(6018))
            {
                StringBuilder StrScript = new StringBuilder();
                StrScript.Append("<script language='javascript' defer>");
                StrScript.AppendFormat("alert('{0}');", "无访问权限");
                StrScript.AppendFormat("location.href='{0}'", "Default.aspx");
                StrScript.Append("</script>");
                Response.Write(StrScript.ToString()); Response.End();
            }

            DataSecurity.ProcessRequest();
            u = (user)(Session["userinfo"]);
            string action = Request["action"];
            // A missing action becomes an empty string so the Equals call below cannot throw.
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // Deletion runs before getList, so the page that is listed already leaves out the
            // removed rows.
            if (action.Equals("del"))
            {
                this.deleteSms(Request["ids"]);
            }

            this.ViewState["smsList"] = getList();
        }
    }

    /// <summary>
    /// Returns the tr rows for one page and, as side effects, sets PageIndex, the filter
    /// properties, RecordCount and pageStr.
    /// </summary>
    public string getList()
    {

        StringBuilder strtubleHTML = new StringBuilder();
        strtubleHTML.Append("");
        // Starting with 1=1 lets each filter be appended with a leading and.
        string strWhere = " 1=1 ";
        int Count;
        string fld = "*";
        string od = "order by id desc";
        BLL.TblConfigSegsortsBLL bll = new BLL.TblConfigSegsortsBLL();
        // A missing page value gives page 1.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        this.whiteContent = Request["whiteContent"];
        if (!string.IsNullOrEmpty(this.whiteContent))
        {
            // SqlText doubles single quotes before the text goes inside the LIKE literal, e.g.
            // ab'c becomes ab''c.
            strWhere = strWhere + " and whiteContent like '%" + SqlText(this.whiteContent) + "%' ";

        }

        this.account = Request["account"];
        if (!string.IsNullOrEmpty(this.account))
        {
            strWhere = strWhere + " and userid in (select userid from tbl_user where account = '" + SqlText(this.account) + "')";
        }

        this.Company = Request["company"];
        if (!string.IsNullOrEmpty(Company))
        {
            strWhere = strWhere + " and userid in (select userid from tbl_user where company = '" + SqlText(this.Company) + "')";

        }
        // Business, service and manager users see only rows of users linked to them by the
        // matching column; finance users and any type not listed get no such filter.
        if (this.u.usertype == UserType.business)
        {
            strWhere += " and userid in(select userid from tbl_user where businessuserid=" + this.u.userid + ")";

        }
        else if (this.u.usertype == UserType.finance)
        {
        }
        else if (this.u.usertype == UserType.service)
        {
            strWhere += " and userid in(select userid from tbl_user where serviceuserid=" + this.u.userid + ")";
        }
        else if (this.u.usertype == UserType.manager)
        {
            strWhere += " and userid in(select userid from tbl_user where manageruserid=" + this.u.userid + ")";
        }

        // Count receives the total number of matching rows, not just the rows on this page.
        List<TblConfigSegsorts> ConfigSegsortsList = bll.GetPageList(pageSize, PageIndex, strWhere, fld, out Count, od);

        if (ConfigSegsortsList != null && ConfigSegsortsList.Count > 0)
        {
            // The full user and interface lists are loaded only when the page has rows and become
            // id-keyed lookups, so each row needs dictionary reads rather than queries.
            List<user> userlist = new BLL.UserBLL().GetModelList(" 1=1 ");
            List<Interface> interfacelist = new BLL.InterfaceBLL().GetModelList(" 1=1 ");
            Dictionary<int, string> dicUser = this.getUserDic(userlist);
            Dictionary<int, string> dicUserComp = this.getUserComp(userlist);
            Dictionary<int, string> dicInterfaceComp = this.getInterfaceComp(interfacelist);
            string forceinterfaceYD = "";
            foreach (TblConfigSegsorts value in ConfigSegsortsList)
            {

                // Reset on every row because the variable is declared outside the loop; otherwise
                // a previous row's name could carry over.
                forceinterfaceYD = "";

                // An id with no matching interface leaves the name empty.
                if (dicInterfaceComp.ContainsKey(value.forceInterfaceYD))
                {
                    forceinterfaceYD = dicInterfaceComp[value.forceInterfaceYD];
                }
                string forceInterfaceLT = "";
                if (dicInterfaceComp.ContainsKey(value.forceInterfaceLT))
                {
                    forceInterfaceLT = dicInterfaceComp[value.forceInterfaceLT];
                }
                string forceInterfaceDX = "";
                if (dicInterfaceComp.ContainsKey(value.forceInterfaceDX))
                {
                    forceInterfaceDX = dicInterfaceComp[value.forceInterfaceDX];
                }

                string white = value.whiteContent;
                if (string.IsNullOrEmpty(white))
                {
                    white = "";
                }

                int wcount = 0;
                // Empty content counts as 0 rather than the single element Split would return;
                // "a,b,c" counts 3.
                if (!string.IsNullOrEmpty(white))
                {
                    string[] strss = white.Split(",".ToCharArray());
                    wcount = strss.Length;
                }
                // Long lists are cut for display: 100 characters show the first 80 followed by
                // seven dots.
                if (white.Length > 80)
                {
                    white = white.Substring(0, 80) + ".......";
                }

                string userAccount = "";
                if (dicUser.ContainsKey(value.userid))
                {
                    userAccount = dicUser[value.userid];
                }
                string company = "";
                if (dicUserComp.ContainsKey(value.userid))
                {
                    company = dicUserComp[value.userid];
                }
                strtubleHTML.Append("<TR>");


                // The checkbox value is the record id, followed by the YD interface id and its
                // name in parentheses, e.g. 12(name).
                strtubleHTML.Append("<td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + value.id + "' />" + value.forceInterfaceYD + "(" + forceinterfaceYD + ")</div></td>");

                strtubleHTML.Append("<td style='width:780px;padding-left:10px;' align='left'>" + white + "</td>");
                strtubleHTML.Append("<td style='width:60px;padding-left:10px;'>" + wcount + "</td>");
                strtubleHTML.Append("<td style='width:60px;padding-left:10px;'><a href='configsegsortsedit.aspx?id=" + value.id + "'>编辑</a></td>");
                strtubleHTML.Append("</TR>");

            }
        }
        else
        {
            // A single placeholder row spanning ten columns when the page has no records.
            strtubleHTML.Append("<TR><td colspan='10' style='padding-left:5px;'>暂无号段强制分流通道</td></TR>");
        }
        RecordCount = Count;
        // Parses the page parameter again, again defaulting to 1, and passes it to PageShow
        // alongside PageIndex.
        int reccount = DataConverter.StrToInt(StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        // The filters are URL-encoded into the pager query string so the page links keep the same
        // filters.
        pageStr = MyPage.PageShow(pageSize, RecordCount, reccount, PageIndex, "account=" + System.Web.HttpUtility.UrlEncode(account) + "&company=" + System.Web.HttpUtility.UrlEncode(Company) + "&whiteContent=" + System.Web.HttpUtility.UrlEncode(whiteContent), "", "", "个信息");

        return strtubleHTML.ToString();
    }

    /// <summary>
    /// The log entry is written first, with the raw ids text, even when no valid id remains to
    /// delete.
    /// </summary>
    public void deleteSms(string id)
    {
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "删除号段强制分流" + id;
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        // Only integer ids reach the SQL text.
        string safeIds = SafeIdList(id);
        string scope = "";
        // Uses the same user-type scope as getList, so a user can delete only rows they are able
        // to list.
        if (this.u.usertype == UserType.business)
        {
            scope = " and userid in(select userid from tbl_user where businessuserid=" + this.u.userid + ")";
        }
        else if (this.u.usertype == UserType.service)
        {
            scope = " and userid in(select userid from tbl_user where serviceuserid=" + this.u.userid + ")";
        }
        else if (this.u.usertype == UserType.manager)
        {
            scope = " and userid in(select userid from tbl_user where manageruserid=" + this.u.userid + ")";
        }
        // With no valid ids the delete is skipped, but the notify entry below is still added.
        if (!string.IsNullOrEmpty(safeIds))
        {
            DbHelperSQL.ExecuteSql("delete from tbl_config_segsorts where id in(" + safeIds + ")" + scope);
        }

        // A notify entry is added after every delete request.
        BLL.NotifyBLL bll = new BLL.NotifyBLL();
        bll.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_CONTENTSORT);
    }

    /// <summary>
    /// Null passes through unchanged; otherwise each single quote is doubled.
    /// </summary>
    private static string SqlText(string value)
    {
        if (value == null)
        {
            return value;
        }
        return value.Replace("'", "''");
    }

    /// <summary>
    /// Splits on commas, trims each part and keeps the parts that parse as int, e.g. "3, x,7" gives
    /// "3,7"; null, empty or all-invalid input gives "".
    /// </summary>
    private static string SafeIdList(string ids)
    {
        if (string.IsNullOrEmpty(ids))
        {
            return "";
        }
        List<string> list = new List<string>();
        foreach (string part in ids.Split(','))
        {
            int n;
            if (int.TryParse(part.Trim(), out n))
            {
                list.Add(n.ToString());
            }
        }
        return string.Join(",", list.ToArray());
    }

    /// <summary>
    /// Maps userid to account; a repeated userid keeps the last value, and a null or empty list
    /// gives an empty dictionary.
    /// </summary>
    private Dictionary<int, string> getUserDic(List<user> ulist)
    {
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

    /// <summary>
    /// Maps userid to company, with the same handling of duplicates and null lists.
    /// </summary>
    private Dictionary<int, string> getUserComp(List<user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user u in ulist)
            {
                dic[u.userid] = u.company;
            }
        }
        return dic;
    }

    /// <summary>
    /// Maps interfaceID to interfaceName; a later duplicate id overwrites an earlier one.
    /// </summary>
    private Dictionary<int, string> getInterfaceComp(List<Interface> idic)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (idic != null && idic.Count > 0)
        {
            foreach (Interface inter in idic)
            {
                dic[inter.interfaceID] = inter.interfaceName;
            }
        }
        return dic;
    }

    #region Property
    /// <summary>
    /// whiteContent is set from the request in getList and is reused when the pager link is built.
    /// </summary>
    public string whiteContent
    {
        get
        {
            return this._whiteContent;
        }
        set
        {
            this._whiteContent = value;
        }
    }
    public int id
    {
        get
        {
            return this._id;
        }
        set
        {
            this._id = value;
        }
    }
    public int userid
    {
        get
        {
            return this._userid;
        }
        set
        {
            this._userid = value;
        }
    }
    public DateTime UpdateTime
    {
        get
        {
            return this._UpdateTime;
        }
        set
        {
            this._UpdateTime = value;
        }
    }
    public int forceInterfaceYD
    {
        get
        {
            return this._forceInterfaceYD;
        }
        set
        {
            this._forceInterfaceYD = value;
        }
    }
    public int forceInterfaceLT
    {
        get
        {
            return this._forceInterfaceLT;
        }
        set
        {
            this._forceInterfaceLT = value;
        }
    }
    public int forceInterfaceDX
    {
        get
        {
            return this._forceInterfaceDX;
        }
        set
        {
            this._forceInterfaceDX = value;
        }
    }
    public int createuserid
    {
        get
        {
            return this._createuserid;
        }
        set
        {
            this._createuserid = value;
        }
    }
    public DateTime createtime
    {
        get
        {
            return this._createtime;
        }
        set
        {
            this._createtime = value;
        }
    }
    #endregion
}
