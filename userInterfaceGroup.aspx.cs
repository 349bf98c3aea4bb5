/*
 * Lets a staff user reassign SMS, MMS and voice channel groups in bulk for the customers matched
 * by a filter form. Page_Load checks the session and a permission, then dispatches on the action
 * parameter: "tranto" runs inits, which builds the three group drop-downs and the list of matched
 * accounts into ViewState, and "edit" runs edit, which applies the chosen groups. getusers turns
 * the request filters plus the caller's role into a SQL WHERE clause. edit freezes that clause
 * into a userid list in matchedUsers before changing anything, so delInterface and addinterface,
 * which call getusers again, act on the same customers. Each change clears a customer's channel
 * rows of one type, writes new rows from the group's relations and updates the matching group
 * column; the page then logs the result and redirects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Common;
using Model;
using BLL;
using System.Security.Cryptography;

public partial class userInterfaceGroup : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// The logged-in user taken from Session["userinfo"] in Page_Load; inits, edit and getusers
    /// read its userid, usertype and account, so they must only run after Page_Load has set it.
    /// </summary>
    public Model.user u;
    private int pageIndex = 1;
    private int recordCount = 0;
    /// <summary>
    /// Backing store for ParmMap, starting as an empty string-to-string dictionary.
    /// </summary>
    private IDictionary map = new Dictionary<string, string>();

    private string _pageStr = "";
    private string _mobile = "";
    private string _account = "";
    private string _company = "";
    private string _realname = "";
    private string _suisuse;
    private string _suserid;
    private string _sleavepoint;
    private string _sleavemmspoint;
    private string _businessaccount;
    private string _smsinterfacegroup;
    private string _mmsinterfacegroup;
    private string _usergroupses;
    private string _smsinterfaceGroupIds;
    private string _mmsinterfaceGroupIds;
    private string _vmsinterfaceGroupIds;
    private string _onlysms;
    /// <summary>
    /// Null until edit sets it to an explicit " userid in (...)" clause; from then on getusers
    /// returns it unchanged instead of rebuilding the filter from the request.
    /// </summary>
    private string matchedUsers;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing session means nobody is logged in, so the request is handed to session.aspx
        // and the response is ended.
        object obj = Session["userinfo"];
        if (obj == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Without right 4118 the page writes a script that alerts "no access permission" and sends
        // the top window to Default.aspx, then ends the response so no action runs.
        if (!checkright(4118))
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript' defer>");
            sb.AppendFormat("alert('{0}');", "无访问权限");
            sb.AppendFormat("top.location.href='{0}'", "Default.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        u = (user)obj;
        // The three session flags are copied as strings onto IsSms, IsMms and IsVms for the page
        // to use; ToString is called directly, so each key must be present in the session.
        IsSms = this.Session["isSms"].ToString();
        IsMms = this.Session["isMms"].ToString();
        IsVms = this.Session["isVms"].ToString();
        // The action is compared case-sensitively, and only "edit" and "tranto" do anything; with
        // any other value or none, the page loads without running either method.
        string action = this.Request["action"];
        if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
        {
            edit();
        }
        if (!string.IsNullOrEmpty(action) && action.Equals("tranto"))
        {
            inits();
        }
    }

    public String IsSms { get; set; }
    public String IsMms { get; set; }
    public String IsVms { get; set; }

    /// <summary>
    /// Fills ViewState with the markup for the three channel group selects and a newline-separated
    /// list of the accounts that getusers currently matches.
    /// </summary>
    public void inits()
    {
        InterfaceGroupBLL groupBll = new InterfaceGroupBLL();

        String strWhere = " 1=1 ";
        config cf = getConfigInfo();
        // Unless the user is the system admin constant, a config with setuseagents == 1 limits the
        // offered groups to those granted to the user in tbl_right; with no config, or any other
        // setting, every group is listed.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && cf != null && cf.setuseagents == 1)
        {
            strWhere = strWhere + " and interfaceGroupID in (select interfacegroupid from tbl_right where userid=" + u.userid + ") ";
        }
        List<InterfaceGroup> glist = groupBll.GetModelList(strWhere);
        // The first two options carry the values edit looks for: an empty value leaves the type
        // unchanged, and 'x' clears it.
        string smsinterfaceGroupIds = "<select name='smsinterfaceGroupIds'><option value=''>--保持不变--</option><option value='x'>--置空--</option>";
        string mmsinterfaceGroupIds = "<select name='mmsinterfaceGroupIds'><option value=''>--保持不变--</option><option value='x'>--置空--</option>";
        string vmsinterfaceGroupIds = "<select name='vmsinterfaceGroupIds'><option value=''>--保持不变--</option><option value='x'>--置空--</option>";
        if (glist != null && glist.Count > 0)
        {
            foreach (InterfaceGroup ig in glist)
            {
                // Groups are sorted into a select by IsMms, 0, 1 or 2; a group with any other
                // IsMms value appears in none of them.
                if (ig.IsMms == 0)
                {
                    smsinterfaceGroupIds = smsinterfaceGroupIds + "<option value='" + ig.interfaceGroupID + "'>" + HttpUtility.HtmlEncode(ig.interfaceGroupName) + "</option>";
                }
                else if (ig.IsMms == 1)
                {
                    mmsinterfaceGroupIds = mmsinterfaceGroupIds + "<option value='" + ig.interfaceGroupID + "'>" + HttpUtility.HtmlEncode(ig.interfaceGroupName) + "</option>";
                }
                else if (ig.IsMms == 2)
                {
                    vmsinterfaceGroupIds = vmsinterfaceGroupIds + "<option value='" + ig.interfaceGroupID + "'>" + HttpUtility.HtmlEncode(ig.interfaceGroupName) + "</option>";
                }
            }
        }
        smsinterfaceGroupIds = smsinterfaceGroupIds + "</select>";
        mmsinterfaceGroupIds = mmsinterfaceGroupIds + "</select>";
        vmsinterfaceGroupIds = vmsinterfaceGroupIds + "</select>";
        ViewState["smsinterface"] = smsinterfaceGroupIds;
        ViewState["mmsinterface"] = mmsinterfaceGroupIds;
        ViewState["vmsinterface"] = vmsinterfaceGroupIds;

        // matchedUsers is still null here, so getusers builds the filter from the request; each
        // account is HTML-encoded and followed by "\r\n", and an empty or null list leaves an
        // empty string.
        List<Model.user> list = new UserBLL().GetModelList(getusers());
        StringBuilder sb = new StringBuilder();
        sb.Append("");
        if (list != null && list.Count > 0)
        {
            foreach (user smmu in list)
            {
                sb.Append(HttpUtility.HtmlEncode(smmu.account)).Append("\r\n");
            }
        }
        ViewState["userlist"] = sb.ToString();
    }

    /// <summary>
    /// Applies the chosen groups to every customer the filter matches, writes one log entry and
    /// answers with a script that alerts and sends the parent frame back to user.aspx; the response
    /// is always ended.
    /// </summary>
    public void edit()
    {
        String str = "未设置客户通道组";
        string users = getusers();
        UserBLL userbll = new UserBLL();
        List<Model.user> list = userbll.GetModelList(users);
        // A missing onlysms becomes "", which matches no branch, so nothing is changed.
        onlysms = this.Request["onlysms"] ?? "";//0短信通道替换 1彩信通道替换 2语音通道替换 9三个通道同时替换
        if (list != null && list.Count > 0)
        {
            // The message first records the raw filter; for example, matched users 7 and 9 then
            // give matchedUsers " userid in (7,9)".
            str = "客户条件：" + users + "的客户";
            // The updates below change the group columns the filter may test, so every statement
            // (and getusers() in delInterface/addinterface) works on the customers matched now.
            matchedUsers = users = " userid in (" + string.Join(",", list.ConvertAll(m => m.userid.ToString())) + ")";

            InterfaceGroupBLL groupbll = new InterfaceGroupBLL();
            if (onlysms.Equals("0"))
            {
                // For each type an empty selection does nothing, 'x' zeroes the group column and
                // deletes that type's channel rows, and any other value must parse as an int group
                // id.
                if (!string.IsNullOrEmpty(this.Request["smsinterfaceGroupIds"]) && !this.Request["smsinterfaceGroupIds"].Equals("x"))
                {
                    smsinterfaceGroupIds = this.Request["smsinterfaceGroupIds"];

                    //删除原来组的通道
                    delInterface(smsinterfaceGroupIds, 0);

                    //添加新组
                    addinterface(smsinterfaceGroupIds, 0);

                    // In the SMS branches addinterface runs before this update, while the MMS and
                    // voice branches update first; either order works because all of them filter
                    // on the frozen userid list, not on the group columns.
                    string sql = "update tbl_user set interfaceGroupId=" + int.Parse(smsinterfaceGroupIds) + " where " + users;
                    DbHelperSQL.ExecuteSql(sql);
                    str = str + "短信通道组设置为" + this.Request["smsinterfaceGroupIds"] + "成功";
                }
                else if (!string.IsNullOrEmpty(this.Request["smsinterfaceGroupIds"]) && this.Request["smsinterfaceGroupIds"].Equals("x"))
                {
                    // Clearing needs no group relations: the column is set to 0 and the ismms=0
                    // rows are removed for the same customers.
                    string sql = "update tbl_user set interfaceGroupId=0  where " + users;
                    DbHelperSQL.ExecuteSql(sql);

                    String delsql = "delete from tbl_userinterface where userid in (select userid from tbl_user where " + users + ") and ismms=0";
                    DbHelperSQL.ExecuteSql(delsql);

                    str = str + "短信通道组清理成功";
                }
            }
            else if (onlysms.Equals("1"))
            {
                // The MMS branch mirrors the SMS one, using interfaceMMSGroupId and ismms=1.
                if (!string.IsNullOrEmpty(this.Request["mmsinterfaceGroupIds"]) && !this.Request["mmsinterfaceGroupIds"].Equals("x"))
                {
                    mmsinterfaceGroupIds = this.Request["mmsinterfaceGroupIds"];
                    //删除原来组的通道
                    delInterface(mmsinterfaceGroupIds, 1);

                    string sql = "update tbl_user set interfaceMMSGroupId=" + int.Parse(mmsinterfaceGroupIds) + " where " + users;
                    DbHelperSQL.ExecuteSql(sql);
                    //添加新组
                    addinterface(mmsinterfaceGroupIds, 1);
                    str = str + "彩信通道组设置为" + this.Request["mmsinterfaceGroupIds"] + "成功";
                }
                else if (!string.IsNullOrEmpty(this.Request["mmsinterfaceGroupIds"]) && this.Request["mmsinterfaceGroupIds"].Equals("x"))
                {
                    string sql = "update tbl_user set interfaceMMSGroupId=0  where " + users;
                    DbHelperSQL.ExecuteSql(sql);

                    String delsql = "delete from tbl_userinterface where userid in (select userid from tbl_user where " + users + ") and ismms=1";
                    DbHelperSQL.ExecuteSql(delsql);
                    str = str + "彩信通道组清理成功";
                }
            }
            else if (onlysms.Equals("2"))
            {
                // The voice branch mirrors the SMS one, using interfaceVmsGroupId and ismms=2.
                if (!string.IsNullOrEmpty(this.Request["vmsinterfaceGroupIds"]) && !this.Request["vmsinterfaceGroupIds"].Equals("x"))
                {
                    vmsinterfaceGroupIds = this.Request["vmsinterfaceGroupIds"];
                    //删除原来组的通道
                    delInterface(vmsinterfaceGroupIds, 2);

                    string sql = "update tbl_user set interfaceVmsGroupId=" + int.Parse(vmsinterfaceGroupIds) + " where " + users;
                    DbHelperSQL.ExecuteSql(sql);
                    //添加新组
                    addinterface(vmsinterfaceGroupIds, 2);
                    str = str + "语音通道组设置为" + this.Request["vmsinterfaceGroupIds"] + "成功";
                }
                else if (!string.IsNullOrEmpty(this.Request["vmsinterfaceGroupIds"]) && this.Request["vmsinterfaceGroupIds"].Equals("x"))
                {
                    string sql = "update tbl_user set interfaceVmsGroupId=0  where " + users;
                    DbHelperSQL.ExecuteSql(sql);

                    String delsql = "delete from tbl_userinterface where userid in (select userid from tbl_user where " + users + ") and ismms=2";
                    DbHelperSQL.ExecuteSql(delsql);
                    str = str + "语音通道组清理成功";
                }
            }
            else if (onlysms.Equals("9"))
            {
                //短信
                if (!string.IsNullOrEmpty(this.Request["smsinterfaceGroupIds"]) && !this.Request["smsinterfaceGroupIds"].Equals("x"))
                {
                    smsinterfaceGroupIds = this.Request["smsinterfaceGroupIds"];

                    //删除原来组的通道
                    delInterface(smsinterfaceGroupIds, 0);

                    //添加新组
                    addinterface(smsinterfaceGroupIds, 0);

                    string sql = "update tbl_user set interfaceGroupId=" + int.Parse(smsinterfaceGroupIds) + " where " + users;
                    DbHelperSQL.ExecuteSql(sql);
                    str = str + "短信通道组设置为" + this.Request["smsinterfaceGroupIds"] + "成功";
                }
                else if (!string.IsNullOrEmpty(this.Request["smsinterfaceGroupIds"]) && this.Request["smsinterfaceGroupIds"].Equals("x"))
                {
                    string sql = "update tbl_user set interfaceGroupId=0  where " + users;
                    DbHelperSQL.ExecuteSql(sql);

                    String delsql = "delete from tbl_userinterface where userid in (select userid from tbl_user where " + users + ") and ismms=0";
                    DbHelperSQL.ExecuteSql(delsql);

                    str = str + "短信通道组清理成功";
                }

                //彩信
                if (!string.IsNullOrEmpty(this.Request["mmsinterfaceGroupIds"]) && !this.Request["mmsinterfaceGroupIds"].Equals("x"))
                {
                    mmsinterfaceGroupIds = this.Request["mmsinterfaceGroupIds"];
                    //删除原来组的通道
                    delInterface(mmsinterfaceGroupIds, 1);

                    string sql = "update tbl_user set interfaceMMSGroupId=" + int.Parse(mmsinterfaceGroupIds) + " where " + users;
                    DbHelperSQL.ExecuteSql(sql);
                    //添加新组
                    addinterface(mmsinterfaceGroupIds, 1);
                    str = str + "彩信通道组设置为" + this.Request["mmsinterfaceGroupIds"] + "成功";
                }
                else if (!string.IsNullOrEmpty(this.Request["mmsinterfaceGroupIds"]) && this.Request["mmsinterfaceGroupIds"].Equals("x"))
                {
                    string sql = "update tbl_user set interfaceMMSGroupId=0  where " + users;
                    DbHelperSQL.ExecuteSql(sql);

                    String delsql = "delete from tbl_userinterface where userid in (select userid from tbl_user where " + users + ") and ismms=1";
                    DbHelperSQL.ExecuteSql(delsql);
                    str = str + "彩信通道组清理成功";
                }

                //语音
                if (!string.IsNullOrEmpty(this.Request["vmsinterfaceGroupIds"]) && !this.Request["vmsinterfaceGroupIds"].Equals("x"))
                {
                    vmsinterfaceGroupIds = this.Request["vmsinterfaceGroupIds"];
                    //删除原来组的通道
                    delInterface(vmsinterfaceGroupIds, 2);

                    string sql = "update tbl_user set interfaceVmsGroupId=" + int.Parse(vmsinterfaceGroupIds) + " where " + users;
                    DbHelperSQL.ExecuteSql(sql);
                    //添加新组
                    addinterface(vmsinterfaceGroupIds, 2);
                    str = str + "语音通道组设置为" + this.Request["vmsinterfaceGroupIds"] + "成功";
                }
                else if (!string.IsNullOrEmpty(this.Request["vmsinterfaceGroupIds"]) && this.Request["vmsinterfaceGroupIds"].Equals("x"))
                {
                    string sql = "update tbl_user set interfaceVmsGroupId=0  where " + users;
                    DbHelperSQL.ExecuteSql(sql);

                    String delsql = "delete from tbl_userinterface where userid in (select userid from tbl_user where " + users + ") and ismms=2";
                    DbHelperSQL.ExecuteSql(delsql);
                    str = str + "语音通道组清理成功";
                }
            }
        }
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        // The message still ends with "的客户" when customers matched but no step appended anything
        // (an unknown onlysms, or every select left unchanged), so the log falls back to the
        // default text.
        if (str.EndsWith("的客户"))
        {
            str = "未设置客户通道组";
        }
        // One log row is written per edit, whether or not anything changed, tagged with the
        // caller's account, userid and IP.
        log.content = u.account + "设置" + str;
        log.userid = u.userid;
        new LogBLL().Add(log);
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' defer>");
        sb.AppendFormat("alert('{0}');", "设置完成！");
        // cylaniastr holds the list page's query string with "rw10" standing for "=" and
        // "lornenix" for "&", so "arw10blornenixcrw10d" becomes "a=b&c=d" before it is
        // JavaScript-encoded into the redirect; the parameter must be present, since Replace is
        // called on it directly.
        sb.AppendFormat("parent.locationframehref('user.aspx?{0}');", HttpUtility.JavaScriptStringEncode(this.Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")));
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }

    /// <summary>
    /// 删除现有组里的通道
    /// </summary>
    private void delInterface(string interfaceGroupIds, int ismms)
    {
        // Inside edit, getusers returns matchedUsers, so only rows of the frozen customers are
        // deleted; an ismms value other than 0, 1 or 2 deletes nothing.
        string users = getusers();
        UserBLL bll = new UserBLL();
        if (ismms == 0)
        {
            bll.DeleteInterface("delete from tbl_userinterface where userid in (select userid from tbl_user where " + users + ") and ismms=0");
        }
        else if (ismms == 1)
        {
            bll.DeleteInterface("delete from tbl_userinterface where userid in (select userid from tbl_user where " + users + ") and ismms=1");
        }
        else if (ismms == 2)
        {
            bll.DeleteInterface("delete from tbl_userinterface where userid in (select userid from tbl_user where " + users + ") and ismms=2");
        }
    }


    /// <summary>
    /// 将通道添加某客户上
    /// </summary>
    public void addinterface(string interfaceGroupIds, int ismms)
    {
        UserBLL userbll = new UserBLL();
        InterfaceGroupBLL groupbll = new InterfaceGroupBLL();
        // The group id is parsed here, so a value that is not an int throws before any relation is
        // added.
        List<InterfaceRelation> relist = groupbll.GetRelationModelList(int.Parse(interfaceGroupIds));//要添加的组的关系
        List<user> users = new List<user>();
        if (ismms == 0)
        {
            users = userbll.GetModelList(getusers());
        }
        else
        {
            users = userbll.GetModelList(getusers());
        }
        // Each relation is added for each matched customer, so 3 channels in the group and 4
        // customers give 12 AddInterface calls; nothing is added when the group has no relations
        // or no customer matches.
        if (relist != null && relist.Count > 0 && users != null && users.Count > 0)
        {
            foreach (InterfaceRelation rel in relist)
            {
                foreach (user santiu in users)
                {
                    userbll.AddInterface(santiu.userid + "", rel.interfaceID + "", ismms + "");
                }
            }
        }
    }

    /// <summary>
    /// 根据选择构造客户的语句
    /// </summary>
    public string getusers()
    {
        // Returns the userid list frozen by edit when there is one, so later calls in the same
        // request cannot select a different set after the group columns change.
        if (matchedUsers != null) return matchedUsers;
        // Every clause starts with these fixed conditions, and each filter below appends " and
        // ..." to it, so the result is always a full WHERE condition without the keyword.
        string strsql = " 1=1 and isdelete=0 and usertype in(4, 5) ";
        UserBLL userbll = new UserBLL();
        // Business, finance, service and manager users only reach customers whose matching owner
        // column equals their own userid; any other user type gets no owner restriction.
        if (u.usertype == UserType.business)
        {
            strsql = strsql + " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
            strsql = strsql + " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.service)
        {
            strsql = strsql + " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            strsql = strsql + " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        // Text filters become LIKE '%value%' with single quotes doubled; for example, mobile "138"
        // appends " and ( mobile like '%138%' )". The raw value is also kept on the matching
        // property.
        if (!string.IsNullOrEmpty(this.Request["mobile"]))
        {
            mobile = this.Request["mobile"];
            strsql = strsql + " and ( mobile like '%" + this.Request["mobile"].Replace("'", "''") + "%' )";
        }
        if (!string.IsNullOrEmpty(this.Request["account"]))
        {
            account = this.Request["account"];
            strsql = strsql + " and ( account like '%" + this.Request["account"].Replace("'", "''") + "%' )";
        }
        if (!string.IsNullOrEmpty(this.Request["company"]))
        {
            company = this.Request["company"];
            strsql = strsql + " and ( company like '%" + this.Request["company"].Replace("'", "''") + "%' )";
        }
        if (!string.IsNullOrEmpty(this.Request["realname"]))
        {
            realname = this.Request["realname"];
            strsql = strsql + " and ( realname like '%" + this.Request["realname"].Replace("'", "''") + "%' )";
        }
        // From here on each request value is copied to its property even when it is empty or null,
        // and a condition is added only when it is non-empty.
        suserid = this.Request["suserid"];
        if (!string.IsNullOrEmpty(suserid))
        {
            strsql = strsql + " and ( userid like '%" + suserid.Replace("'", "''") + "%' )";
        }
        suisuse = this.Request["suisuse"];
        if (!string.IsNullOrEmpty(suisuse))
        {
            // suisuse must parse as an int or int.Parse throws; the parsed number is written into
            // the clause, not the raw text.
            strsql = strsql + " and ( isuse =" + int.Parse(suisuse) + " )";
        }
        sleavepoint = this.Request["sleavepoint"];
        if (!string.IsNullOrEmpty(sleavepoint))
        {
            // The balance is parsed and re-formatted with the invariant culture, so "12.5" always
            // appends ">=12.5" with a dot whatever the server culture.
            strsql = strsql + " and (point - isusedpoint)>=" + decimal.Parse(sleavepoint, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
        sleavemmspoint = this.Request["sleavemmspoint"];
        if (!string.IsNullOrEmpty(sleavemmspoint))
        {
            strsql = strsql + " and (mmspoint - mmsisusedpoint) >=" + decimal.Parse(sleavemmspoint, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
        businessaccount = this.Request["businessaccount"];
        if (!string.IsNullOrEmpty(businessaccount))
        {
            // Matches customers whose business user has an account containing the given text,
            // using the same quote doubling as the other LIKE filters.
            strsql = strsql + " and userid in(select userid from tbl_user where businessuserid in (select userid from tbl_user where account like '%" + businessaccount.Replace("'", "''") + "%'))";
        }
        smsinterfacegroup = this.Request["smsinterfacegroup"];
        if (!string.IsNullOrEmpty(smsinterfacegroup))
        {
            // The SMS and MMS group filters and the customer group filter are parsed as ints; a
            // value that does not parse throws before any SQL runs.
            strsql = strsql + " and interfaceGroupId=" + int.Parse(smsinterfacegroup);
        }
        mmsinterfacegroup = this.Request["mmsinterfacegroup"];
        if (!string.IsNullOrEmpty(mmsinterfacegroup))
        {
            strsql = strsql + " and interfaceMMSGroupId=" + int.Parse(mmsinterfacegroup);
        }
        usergroupses = this.Request["usergroupses"];
        if (!string.IsNullOrEmpty(usergroupses))
        {
            strsql = strsql + " and custgroupid=" + int.Parse(usergroupses);
        }

        return strsql;
    }

    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    public IDictionary ParmMap
    {
        get { return map; }
        set { map = value; }
    }
    /// <summary>
    /// The filter properties below are filled by getusers as it reads the request; mobile, account,
    /// company and realname keep their "" default when their filter is left empty.
    /// </summary>
    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    public string company
    {
        get { return _company; }
        set { _company = value; }
    }
    public string realname
    {
        get { return _realname; }
        set { _realname = value; }
    }
    public string suisuse
    {
        get { return _suisuse; }
        set { _suisuse = value; }
    }
    public string suserid
    {
        get { return _suserid; }
        set { _suserid = value; }
    }
    public string sleavepoint
    {
        get { return _sleavepoint; }
        set { _sleavepoint = value; }
    }
    public string sleavemmspoint
    {
        get { return _sleavemmspoint; }
        set { _sleavemmspoint = value; }
    }
    public string businessaccount
    {
        get { return _businessaccount; }
        set { _businessaccount = value; }
    }
    public string smsinterfacegroup
    {
        get { return _smsinterfacegroup; }
        set { _smsinterfacegroup = value; }
    }
    public string mmsinterfacegroup
    {
        get { return _mmsinterfacegroup; }
        set { _mmsinterfacegroup = value; }
    }
    public string usergroupses
    {
        get { return _usergroupses; }
        set { _usergroupses = value; }
    }
    /// <summary>
    /// Set by edit from the submitted selects before the relations are rewritten; each stays null
    /// when its type is not being set in the request.
    /// </summary>
    public string smsinterfaceGroupIds
    {
        get { return _smsinterfaceGroupIds; }
        set { _smsinterfaceGroupIds = value; }
    }
    public string mmsinterfaceGroupIds
    {
        get { return _mmsinterfaceGroupIds; }
        set { _mmsinterfaceGroupIds = value; }
    }
    public string vmsinterfaceGroupIds
    {
        get { return _vmsinterfaceGroupIds; }
        set { _vmsinterfaceGroupIds = value; }
    }
    /// <summary>
    /// Holds the edit mode read from the request: "0", "1", "2" or "9", or "" when absent.
    /// </summary>
    public string onlysms
    {
        get { return _onlysms; }
        set { _onlysms = value; }
    }
}
