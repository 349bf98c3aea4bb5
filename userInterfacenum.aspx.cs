/*
 * Serves a page that sets the SMS length (smslong) for a filtered batch of users. Page_Load
 * requires a session user and right 4118, then acts on the action parameter: "tranto" runs inits
 * to build the interface-group dropdowns and the list of matching accounts, and "edit" runs edit
 * to apply the update. Both paths share getusers, which turns the caller's role and the request's
 * filter fields into one SQL WHERE clause and copies those fields into the page's properties. u
 * must be set from the session before either path runs, because getusers reads it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Model;

public partial class userInterfacenum : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    #region 分页声明
    /// <summary>
    /// Paging state, with PageIndex starting at 1, RecordCount at 0, and an empty string-to-string
    /// dictionary behind ParmMap.
    /// </summary>
    private int pageIndex = 1;
    public int PageIndex { get { return pageIndex; } set { pageIndex = value; } }
    private System.Collections.IDictionary map = new System.Collections.Generic.Dictionary<string, string>();
    public System.Collections.IDictionary ParmMap { get { return map; } set { map = value; } }
    private string _pageStr = "";
    public string pageStr { get { return _pageStr; } set { _pageStr = value; } }
    public int RecordCount { set { recordCount = value; } get { return recordCount; } }
    private int recordCount = 0;
        #endregion
    /// <summary>
    /// getusers fills this and the next three filter values from the request only when the
    /// parameter is non-empty, so otherwise they stay empty strings.
    /// </summary>
    private string _mobile = "";
    public string mobile { get { return _mobile; } set { _mobile = value; } }
    private string _account = "";
    public string account { get { return _account; } set { _account = value; } }
    private string _company = "";
    public string company { get { return _company; } set { _company = value; } }
    private string _realname = "";
    public string realname { get { return _realname; } set { _realname = value; } }
    private string _suisuse = "";
    public string suisuse { get { return _suisuse; } set { _suisuse = value; } }
    /// <summary>
    /// getusers assigns this and the following filter values, through usergroupses, straight from
    /// Request, so each becomes null when its parameter is absent.
    /// </summary>
    private string _suserid = "";
    public string suserid
    {
        get { return _suserid; }
        set { _suserid = value; }
    }
    private string _sleavepoint = "";
    public string sleavepoint
    {
        get { return _sleavepoint; }
        set { _sleavepoint = value; }
    }
    private string _sleavemmspoint = "";
    public string sleavemmspoint
    {
        get { return _sleavemmspoint; }
        set { _sleavemmspoint = value; }
    }
    private string _businessaccount = "";
    public string businessaccount
    {
        get { return _businessaccount; }
        set { _businessaccount = value; }
    }
    private string _smsinterfacegroup = "";
    public string smsinterfacegroup
    {
        get { return _smsinterfacegroup; }
        set { _smsinterfacegroup = value; }
    }
    private string _mmsinterfacegroup = "";
    public string mmsinterfacegroup
    {
        get { return _mmsinterfacegroup; }
        set { _mmsinterfacegroup = value; }
    }
    private string _usergroupses = "";
    public string usergroupses
    {
        get { return _usergroupses; }
        set { _usergroupses = value; }
    }
    private string _smsinterfaceGroupIds = "";
    public string smsinterfaceGroupIds
    {
        get { return _smsinterfaceGroupIds; }
        set { _smsinterfaceGroupIds = value; }
    }
    private string _mmsinterfaceGroupIds = "";
    public string mmsinterfaceGroupIds
    {
        get { return _mmsinterfaceGroupIds; }
        set { _mmsinterfaceGroupIds = value; }
    }
    private string _onlysms = "";
    public string onlysms
    {
        get { return _onlysms; }
        set { _onlysms = value; }
    }
    /// <summary>
    /// Signed-in user taken from the session; getusers and the log entry in edit both read it.
    /// </summary>
    public Model.user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        object oInfo = Session["userinfo"];
        // Without a session user the request is handed to session.aspx, and Server.Transfer ends
        // the current response, so the cast below is never reached with null.
        if (oInfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Right 4118 gates the page. Callers without it get an alert, the top window is sent to
        // Default.aspx, and Response.End stops the rest of Page_Load.
        if (!checkright(4118))
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            str.Append("<script language='javascript' defer>");
            str.AppendFormat("alert('{0}');", "无访问权限");
            str.AppendFormat("top.location.href='{0}'", "Default.aspx");
            str.Append("</script>");
            Response.Write(str.ToString());
            Response.End();
        }

        Common.DataSecurity.ProcessRequest();

        u = (Model.user)oInfo;
        string action = Request["action"];
        // edit writes its own script and ends the response, so a single request never runs both
        // actions.
        if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
        {
            edit();

        }
        if (!string.IsNullOrEmpty(action) && action.Equals("tranto"))
        {
            inits();
        }
    }
    public void inits()
    {
       // Administrators see every interface group. Other users are limited to the groups granted
       // to them in tbl_right only when the config's setuseagents flag is 1; a null config leaves
       // them unrestricted.
       string strwhere = " 1=1 ";
        BLL.InterfaceGroupBLL ingbll = new BLL.InterfaceGroupBLL();
        Model.config c = getConfigInfo();
        if (u.userid != Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS)
        {
            if (c != null && c.setuseagents == 1)
            {
                strwhere += " and interfaceGroupID in (select interfacegroupid from tbl_right where userid=" + u.userid + ") ";
            }
        }
        List<InterfaceGroup> ilist = ingbll.GetModelList(strwhere);
        string interfaceGroupIdssms = "<select name='smsinterfaceGroupIds'><option value=''>--请选择--</option>";
        string interfaceGroupIdsmms = "<select name='mmsinterfaceGroupIds'><option value=''>--请选择--</option>";
        // Groups with IsMms 0 go to the SMS dropdown and all others to the MMS one. With no
        // groups, each dropdown holds only the empty placeholder option.
        if (ilist != null && ilist.Count > 0)
        {
            foreach (InterfaceGroup ig in ilist)
            {
                if (ig.IsMms == 0)
                {
                    interfaceGroupIdssms += "<option value='" + ig.interfaceGroupID + "'>" + ig.interfaceGroupName + "</option>";
                }
                else
                {
                    interfaceGroupIdsmms += "<option value='" + ig.interfaceGroupID + "'>" + ig.interfaceGroupName + "</option>";
                }
            }
        }
        interfaceGroupIdssms += "</select>";
        interfaceGroupIdsmms += "</select>";
        ViewState["smsinterface"] = interfaceGroupIdssms;
        ViewState["mmsinterface"] = interfaceGroupIdsmms;
        // Lists the accounts the same filter would update, each followed by CRLF, so accounts ab
        // and cd give "ab\r\ncd\r\n". An empty match leaves an empty string.
        string strwhere2 = getusers();
        List<user> ulist = new BLL.UserBLL().GetModelList(strwhere2);
        StringBuilder sb = new StringBuilder();
        sb.Append("");
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user ul in ulist)
            {
                sb.Append(ul.account).Append("\r\n");
            }
        }
        ViewState["userlist"] = sb.ToString();
    }
    public void edit()
    {
        // The same text is shown in the alert and appended to the caller's real name in the log
        // entry.
        string operate = ("批量设置用户短信字数");
        string swhere = getusers();
        BLL.UserBLL ubll = new BLL.UserBLL();
        List<user> ulist = ubll.GetModelList(swhere);
        // The user list only decides whether the update runs. The UPDATE reuses swhere, so it
        // touches the same rows the query returned. smslong must be non-empty and pass IsDecimal,
        // otherwise nothing changes.
        if (ulist != null && ulist.Count > 0)
        {
            string smslong = Request["smslong"];
            if (!string.IsNullOrEmpty(smslong)&&Common.DataValidate.IsDecimal(smslong))
            {
                string sql = "update tbl_user set smslong=" + smslong + "  where "+swhere;
                Common.DbHelperSQL.ExecuteSql(sql);
            }
        }
        // The log entry is written even when no user matched or smslong was rejected.
        BLL.LogBLL logbll = new BLL.LogBLL();
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = u.realname+operate;
        log.userid = u.userid;
        logbll.Add(log);
        StringBuilder str = new StringBuilder();
        str.Append("<script language='javascript' defer>");
        str.AppendFormat("alert('{0}');", operate);
        // cylaniastr carries the list page's query string with "rw10" for "=" and "lornenix" for
        // "&". For example, "pagerw101lornenixaccountrw10ab" becomes "page=1&account=ab".
        // JavaScriptStringEncode keeps the result inside the quoted script string.
        str.Append("parent.locationframehref('user.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10","=").Replace("lornenix","&")) + "');");
        str.Append("</script>");
        Response.Write(str.ToString());
        Response.End();
    }
    //获取可查看用户条件
    public string getusers()
    {
        // Base filter: undeleted users of type 4 or 5. Business, finance, service and manager
        // staff are each narrowed to users whose matching owner column holds their own userid; any
        // other user type keeps only the base filter.
        string strWhere = " 1=1 and isdelete=0 and usertype in(4, 5) ";
        BLL.UserBLL bll = new BLL.UserBLL();
        if (u.usertype == Common.UserType.business)
        {
            //市场人员，到自己名下的用户
            strWhere += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.finance)
        {
            //财务人员，到自己名下的用户
            strWhere += " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.service)
        {
            //客服人员，到自己名下的用户
            strWhere += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.manager)
        {
            //上级代理，可以查看所有下级用户
            strWhere += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        // Text filters match substrings through LIKE after SqlText doubles quotes, so account
        // O'Neil becomes '%O''Neil%'.
        if (!string.IsNullOrEmpty(Request["mobile"]))
        {
            mobile = Request["mobile"];
            strWhere += " and ( mobile like '%" + SqlText(Request["mobile"]) + "%' )";
        }
        if (!string.IsNullOrEmpty(Request["account"]))
        {
            account = Request["account"];
            strWhere += " and ( account like '%" + SqlText(Request["account"]) + "%' )";
        }
        if (!string.IsNullOrEmpty(Request["company"]))
        {
            company = Request["company"];
            strWhere += " and ( company like '%" + SqlText(Request["company"]) + "%' )";
        }
        if (!string.IsNullOrEmpty(Request["realname"]))
        {
            realname = Request["realname"];
            strWhere += " and ( realname like '%" + SqlText(Request["realname"]) + "%' )";
        }
        suserid = Request["suserid"];
        if (!string.IsNullOrEmpty(suserid))
        {
            // userid is matched as a substring, so suserid 12 also matches 112 and 1203.
            strWhere += " and ( userid like '%" + SqlText(suserid) + "%' )";
        }
        suisuse = Request["suisuse"];
        if (!string.IsNullOrEmpty(suisuse))
        {
            strWhere += " and ( isuse =" + SqlNumber(suisuse) + " )";
        }
        sleavepoint = Request["sleavepoint"];
        if (!string.IsNullOrEmpty(sleavepoint))
        {
            // Keeps users whose remaining points reach the threshold: sleavepoint 100 keeps a user
            // with point 500 and isusedpoint 350, since 150 >= 100.
            strWhere += " and (point - isusedpoint)>=" + SqlNumber(sleavepoint);
        }
        sleavemmspoint = Request["sleavemmspoint"];
        if (!string.IsNullOrEmpty(sleavemmspoint))
        {
            strWhere += " and (mmspoint - mmsisusedpoint) >=" + SqlNumber(sleavemmspoint);
        }
        businessaccount = Request["businessaccount"];
        if (!string.IsNullOrEmpty(businessaccount))
        {
            // Selects users whose business owner's account contains the given text.
            strWhere += " and userid in(select userid from tbl_user where businessuserid in (select userid from tbl_user where account like '%" + SqlText(businessaccount) + "%'))";
        }
        smsinterfacegroup = Request["smsinterfacegroup"];
        if (!string.IsNullOrEmpty(smsinterfacegroup))
        {
            // The SMS and MMS group filters and the customer group filter compare exact numeric
            // ids.
            strWhere += " and interfaceGroupId=" + SqlNumber(smsinterfacegroup);
        }
        mmsinterfacegroup = Request["mmsinterfacegroup"];
        if (!string.IsNullOrEmpty(mmsinterfacegroup))
        {
            strWhere += " and interfaceMMSGroupId=" + SqlNumber(mmsinterfacegroup);
        }
        usergroupses = Request["usergroupses"];
        if (!string.IsNullOrEmpty(usergroupses))
        {
            strWhere += " and custgroupid=" + SqlNumber(usergroupses);
        }
        return strWhere;
    }
    /// <summary>
    /// Doubles single quotes so the value stays inside one SQL string literal; null yields an empty
    /// string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
    /// <summary>
    /// Returns the number in invariant form, or the literal NULL. NumberStyles.Number accepts
    /// signs, decimals and group separators, so "1,000" becomes "1000". "abc" becomes NULL, and a
    /// comparison with NULL matches no row, so that filter empties the result and edit then updates
    /// nothing.
    /// </summary>
    private static string SqlNumber(string value)
    {
        decimal d;
        if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out d))
        {
            return d.ToString(CultureInfo.InvariantCulture);
        }
        return "NULL";
    }
}
