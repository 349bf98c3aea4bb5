/*
 * Moves every user of one interface group to another group of the same IsMms kind and rebuilds
 * those users' interface rows. Page_Load requires a session user and right 884, and parses IsMms
 * and interfaceGroupId. It then either runs edit for action=edit, or for action=tranto fills
 * interfacename and puts a select of the other groups and a list of account names into ViewState
 * for the page markup. The properties carry state between Page_Load and the helpers, so Page_Load
 * must set u, IsMms and interfaceGroupId before any helper runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections.Generic;
using Common;
using Model;
using BLL;

public partial class interfacegrouptransRelation : Base
{
    /// <summary>
    /// Set from the session in Page_Load; getothers and edit read it.
    /// </summary>
    private user _user;
    public user u
    {
        get { return _user; }
        set { _user = value; }
    }
    private InterfaceGroup _interfaceGroup;
    public InterfaceGroup interfaceGroup
    {
        get { return _interfaceGroup; }
        set { _interfaceGroup = value; }
    }
    private int _IsMms = 0;
    public int IsMms
    {
        get { return _IsMms; }
        set { _IsMms = value; }
    }
    private int _interfaceGroupId = 0;
    public int interfaceGroupId
    {
        get { return _interfaceGroupId; }
        set { _interfaceGroupId = value; }
    }
    /// <summary>
    /// Target group id as text, filled by edit only after it parses as an int.
    /// </summary>
    private string _interfaceGroupIds;
    public string interfaceGroupIds
    {
        get { return _interfaceGroupIds; }
        set { _interfaceGroupIds = value; }
    }
    private string _interfacename;
    public string interfacename
    {
        get { return _interfacename; }
        set { _interfacename = value; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        object userinfo = Session["userinfo"];
        if (userinfo == null)
        {
            // Server.Transfer and Response.End both end this request, so nothing below runs
            // without a session user.
            Server.Transfer("session.aspx");
            Response.End();
        }

        // Without the right, a script alerts and sends the top window to Default.aspx, and
        // Response.End stops the page.
        if (!checkright(884))
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript' defer>");
            sb.AppendFormat("alert('{0}');", "无访问权限");
            sb.AppendFormat("top.location.href='{0}'", "Default.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
        DataSecurity.ProcessRequest();
        u = (user)userinfo;
        string action = Request["action"];
        // Both parses run for every action, so a missing or non-numeric value throws before action
        // is checked.
        IsMms = int.Parse(Request["IsMms"]);
        interfaceGroupId = int.Parse(Request["interfaceGroupId"]);
        if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
        {
            // edit always ends the response, so the tranto branch is not reached after it.
            edit();
        }
        if (!string.IsNullOrEmpty(action) && action.Equals("tranto"))
        {

            inits(interfaceGroupId);
            ViewState["otherinter"] = getothers(interfaceGroupId);
            ViewState["userlist"] = getusers(interfaceGroupId);

        }
    }
    /// <summary>
    /// 初始化通道信息
    /// </summary>
    public void inits(int interfaceGroupId)
    {
        InterfaceGroupBLL bll = new InterfaceGroupBLL();
        InterfaceGroup model = bll.GetModel(interfaceGroupId);
        interfacename = model.interfaceGroupName;
    }
    /// <summary>
    /// 获取下拉列表的通道信息
    /// </summary>
    public string getothers(int interfaceGroupId)
    {
        InterfaceGroupBLL bll = new InterfaceGroupBLL();
        // For example, IsMms=0 and group 5 give " IsMms=0 and interfaceGroupId<>5", which leaves
        // out the source group.
        string where = " IsMms=" + IsMms + " and interfaceGroupId<>" + interfaceGroupId;
        config cigi = getConfigInfo();
        // A non-admin is limited to groups granted in tbl_right, but only when the config exists
        // and setuseagents is 1.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && cigi != null && cigi.setuseagents == 1)
        {
            where += " and interfaceGroupID in (select interfacegroupid from tbl_right where userid=" + u.userid + ") ";
        }
        List<InterfaceGroup> models = bll.GetModelList(where);
        // The first option has an empty value, so TryParse in edit fails when nothing is chosen
        // and the default message stays.
        string strshow = "<select name='interfaceGroupIds'><option value=''>--请选择--</option>";
        if (models != null && models.Count > 0)
        {
            foreach (InterfaceGroup imi in models)
            {
                strshow += "<option value='" + imi.interfaceGroupID + "'>" + imi.interfaceGroupName + "</option>";
            }
        }
        strshow += "</select>";
        return strshow;
    }
    /// <summary>
    /// 获取所有使用此通道组的用户
    /// </summary>
    public string getusers(int interfaceGroupId)
    {
        UserBLL ubll = new UserBLL();
        List<user> userlist = ubll.GetModelList(" interfaceGroupId=" + interfaceGroupId);
        StringBuilder sb = new StringBuilder();
        sb.Append("");
        if (userlist != null && userlist.Count > 0)
        {
            // In this loop, u is each listed user and not the page's logged-in user.
            foreach (user u in userlist)
            {
                sb.Append(u.account).Append("\r\n");
            }

        }

        // The result is empty when the group has no users, and edit treats that as nothing to
        // move.
        return sb.ToString();
    }
    /// <summary>
    /// 通道转移操作
    /// </summary>
    public void edit()
    {
        String str = "未设置客户通道组";
        // Proceeds only when the source group has at least one user.
        if (!string.IsNullOrEmpty(Request["interfaceGroupId"]) && !string.IsNullOrEmpty(getusers(int.Parse(Request["interfaceGroupId"]))))
        {
            interfaceGroupId = int.Parse(Request["interfaceGroupId"]);
            int targetGroupId;
            if (!string.IsNullOrEmpty(Request["interfaceGroupIds"]) && int.TryParse(Request["interfaceGroupIds"], out targetGroupId))
            {
                interfaceGroupIds = targetGroupId.ToString();
                // After this update the source group has no users left.
                string sql = "update tbl_user set interfaceGroupId=" + interfaceGroupIds + " where interfaceGroupId=" + interfaceGroupId;
                DbHelperSQL.ExecuteSql(sql);
                // Delete must run before add. Both select users by the new group id, so users who
                // were already in the target group also get their rows for this IsMms replaced.
                delInterface(interfaceGroupIds, IsMms);//更改需要替换的通道
                addinterface(interfaceGroupIds, IsMms);
                str = "客户通道组设置通道信息成功";
            }
        }
        // The log is written whether or not the move happened.
        Log log = new Log();
        log.ip = Utils.GetIp();
        log.content = u.realname + str;
        log.userid = u.userid;
        new LogBLL().Add(log);
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' defer>");
        sb.AppendFormat("alert('{0}');", str);
        // Rebuilds the list page query from cylaniastr by turning "rw10" into "=" and "lornenix"
        // into "&", so "pagerw102" becomes "page=2". The result is then encoded for use inside the
        // quoted script string.
        sb.Append("parent.locationframehref('" + HttpUtility.JavaScriptStringEncode("interfacegroup.aspx?IsMms=" + IsMms + "&" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "');");
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }
    #region 设置删除的用户的通道
    private void delInterface(string interfaceGroupIds, int IsMms)
    {
        UserBLL bll = new UserBLL();
        // Only rows whose ismms matches are removed, so rows of the other kind stay.
        bll.DeleteInterface("delete from tbl_userinterface where userid in (select userid from tbl_user where interfaceGroupId=" + interfaceGroupIds + ") and ismms=" + IsMms);
    }
    #endregion
    public void addinterface(string interfaceGroupIds, int IsMms)
    {
        UserBLL bll = new UserBLL();
        InterfaceGroupBLL ibll = new InterfaceGroupBLL();
        List<InterfaceRelation> interfacelist = ibll.GetRelationModelList(int.Parse(interfaceGroupIds));
        List<user> userlist = bll.GetModelList(" interfaceGroupId=" + interfaceGroupIds);
        // Nothing is added if the group has no relations or no users.
        if (interfacelist != null && interfacelist.Count > 0 && userlist != null && userlist.Count > 0)
        {
            foreach (InterfaceRelation interfaces in interfacelist)
            {
                foreach (user u in userlist)
                {
                    // Adds one row per user and interface pair, so 3 users and 2 interfaces give 6
                    // calls.
                    bll.AddInterface(u.userid + "", interfaces.interfaceID + "", IsMms + "");
                }
            }

        }
    }
}
