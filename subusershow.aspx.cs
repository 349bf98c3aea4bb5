/*
 * Builds the page that shows one sub-user's settings. On the first request, Page_Load checks the
 * session login and right 424, filters the request, and loads two users: the logged-in user into u
 * and the user named by the userid query value into userinfo. It rejects the request if that user
 * is missing or fails isSubUser. The markup then calls the public helpers, which return HTML
 * fragments: checkbox rows for interfaces and packages with the viewed user's current ones
 * pre-checked, and option lists for customer groups and interface groups. getInterface reads u,
 * which Page_Load assigns only when the request is not a postback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;
using System.Text;
using System.Collections.Generic;

public partial class _subusershow : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    user _user = null;//全局对象，登录人的信息
    user _userinfo = null;//全局对象，被查看用户的信息

    /****用于vs提示智能代码****/
    new protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Runs its checks in a fixed order: login, then the right, then request filtering, then the
    /// viewed user; each failing step ends the response before the next one runs.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object userinfo = this.Session["userinfo"];
            if (userinfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // base.checkright decides access to right 424; on failure the page writes a script
            // that alerts and sends the browser to login.aspx.
            if (!base.checkright(424))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");//非法请求
                sb.AppendFormat("location.href='{0}'", "login.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();//对表单脚本，关键词过滤，过滤特殊字符
            u = (user)userinfo;
            // These session entries must already exist, because ToString on a missing entry throws
            // NullReferenceException.
            this.IsSms = this.Session["isSms"].ToString();
            this.IsMms = this.Session["isMms"].ToString();
            this.IsVms = this.Session["isVms"].ToString();
            if (!string.IsNullOrEmpty(Request["userid"]))
            {
                // int.Parse throws FormatException on a non-numeric value such as "abc", so userid
                // must be a valid integer here.
                int userid = int.Parse(Request["userid"]);
                this.userinfo = new UserBLL().GetModel(userid);
                // A user that does not exist and a user that fails isSubUser get the same alert,
                // and history.go(-1) sends the browser back.
                if (this.userinfo == null || !isSubUser(userid))
                {
                    Response.Write(@"<script type='text/javascript'>alert('无访问权限');history.go(-1);</script>");
                    Response.End();
                    return;
                }
            }

            else
            {
                // Without a userid there is no user to show, so the request goes to user.aspx
                // instead.
                Response.Redirect("user.aspx");
                Response.End();
            }
        }

    }
    /// <summary>
    /// Hold the session's SMS, MMS and VMS flags as strings; they are set only on the first load.
    /// </summary>
    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }
    public string ImgUnfoHtml { get; set; }
    /// <summary>
    /// 显示某一接口类型的全部接口列表
    /// </summary>
    /// <param name="interfacetype"></param>
    /// <returns></returns>
    public string getInterface(int interfacetype, int IsMms)
    {
        InterfaceBLL bll = new InterfaceBLL();
        string html = " ";
        // Numbers are concatenated straight into the where clause, for example interfacetype 1 and
        // IsMms 0 give " interfacetype=1 and IsMms=0".
        string where = " interfacetype=" + interfacetype + " and IsMms=" + IsMms;
        //如果开启了代理商界面权限，则显示代理商配置了的接口列表，一般方法类型)
        Model.config config = getConfigInfo();
        // For anyone but the system admin, when the config has setuseagents equal to 1, the list
        // is limited to the interfaces granted to the logged-in user in tbl_right.
        if (u.userid != Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS && config != null && config.setuseagents == 1)
        {

            where += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }

        DataSet ds = bll.GetList(where);
        // Only a missing DataSet or one with no tables returns "暂无接口"; a table with zero rows
        // returns the initial single space.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "暂无接口";
        }
        int requestUserId;
        // If TryParse fails, requestUserId stays 0, so interfaces are looked up for userid 0.
        int.TryParse(Request["userid"], out requestUserId);
        List<userinterface> userint = (new UserBLL()).GetInterfaceList(" userid=" + requestUserId);

        int i = 1;
        //处理接口列表数据源
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // The inner loop compares ids as strings and marks the box checked if any of the
            // user's interfaces matches this row.
            bool isSel = false;
            foreach (userinterface t in userint)
            {
                if (t.interfaceid + "" == dr["interfaceid"].ToString())
                {
                    isSel = true;
                }
            }
            if (isSel)
            {
                html += "<input name='interfaceid' type='checkbox' checked='checked' value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "&nbsp;&nbsp;";
            }
            else 
            {
                html += "<input name='interfaceid' type='checkbox' value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "&nbsp;&nbsp;";
            }
            
            // Adds a line break after every fifth box, for example after the 5th and 10th of 12
            // interfaces.
            if (i % 5 == 0)
            {
                html += "<br />";
            }
            i++;
        }
        return html;
    }

    public string GetInterfaceGroupName(int interfaceGroupId)
    {
        UserBLL bll = new UserBLL();
        return bll.GetInterfaceGroupName(interfaceGroupId);
    }

    /// <summary>
    /// Loads the package group by id and returns its packageGroupName, reading the model without a
    /// null check.
    /// </summary>
    public string GetPackagesGroupName(int packageGroupId)
    {
        TblPackagegroupBLL bll = new TblPackagegroupBLL();
        Model.TblPackagegroup model = bll.GetModel(packageGroupId);
        return model.packageGroupName;
    }

    public string getPackage(int packagetype)
    {
        PackageBLL bll = new PackageBLL();
        TblPackagegroupBLL groupBll = new TblPackagegroupBLL();
        string html = " ";
        //根据套餐类型筛选出套餐列表
        List<package> packages = bll.GetModelList(" packagetype=" + packagetype);
        if (packages == null || packages.Count == 0)
        {
            return "暂无套餐";
        }
        int requestUserId;
        int.TryParse(Request["userid"], out requestUserId);
        // These are the packages the viewed user already has; they decide which boxes start
        // checked.
        List<Model.TblUserpackage> userPackage = (new UserBLL()).GetPackagesList(" userid=" + requestUserId);
        //将用户已购套餐封到字典,方便下面比较
        Dictionary<int, int> packagesDictionary = new Dictionary<int, int>();
        if (userPackage != null && userPackage.Count > 0)
        {
            foreach (Model.TblUserpackage t in userPackage)
            {
                // Assigning through the indexer, unlike Add, lets a duplicate packageid overwrite
                // its entry instead of throwing.
                packagesDictionary[t.packageid] = t.packageid;
            }
        }
        //处理套餐列表数据源
        int i = 1;
        if (packages != null && packages.Count > 0)
        {
            bool isSel = false;
            foreach (package t in packages)
            {
                // Reset for each package so that one checked box does not carry over to the next.
                isSel = false;
                if (packagesDictionary.ContainsKey(t.id))
                {
                    isSel = true;
                }
                if (isSel)
                {
                    html = html + "<input name='packageID' type='checkbox' checked='checked' value=\"" + t.id + "\">" + t.packageinfo + "&nbsp;&nbsp;";
                }
                else
                {
                    html = html + "<input name='packageID' type='checkbox' value=\"" + t.id + "\">" + t.packageinfo + "&nbsp;&nbsp;";
                }

                // Uses the same five-per-row break as the interface list.
                if (i % 5 == 0)
                {
                    html += "<br />";
                }
                i++;
            }
        }
        else
        {
            html = "暂无套餐";
        }
        return html;
    }
    /// <summary>
    /// The logged-in user, read by getInterface for the admin and rights filter.
    /// </summary>
    public user u
    {
        get { return _user; }
        set { _user = value; }
    }

    /// <summary>
    /// The viewed sub-user, loaded from the userid query value.
    /// </summary>
    public user userinfo
    {
        get { return _userinfo; }
        set { _userinfo = value; }
    }
    /// <summary>
    /// 客户所属组
    /// </summary>
    /// <param name="cusgroupid"></param>
    /// <returns></returns>
    public string getCustomGroup(int cusgroupid)
    {
        StringBuilder term = new StringBuilder();
        CustgroupBLL b = new CustgroupBLL();
        // Lists every customer group in ascending id order; an empty or null list gives an empty
        // string.
        List<Model.Custgroup> list = b.GetModelList(" 1=1 order by custgroupid asc");
        if (list != null && list.Count > 0)
        {
            foreach (Model.Custgroup t in list)
            {
                // Only the group whose id equals cusgroupid gets the selected attribute.
                if (t.custgroupid == cusgroupid)
                {
                    term.Append("<option value=\"").Append(t.custgroupid).Append("\" selected=\"selected\">").Append(t.custgroupname).Append("</option>");
                }
                else
                {
                    term.Append("<option value=\"").Append(t.custgroupid).Append("\">").Append(t.custgroupname).Append("</option>");
                }

            }
        }
        return term.ToString();
    }

    public string getInterfacesGroups(int IsMms, string selectids, int userinterface)
    {
        InterfaceGroupBLL bll = new InterfaceGroupBLL();
        List<InterfaceGroup> listinterface = bll.GetModelList(" IsMms=" + IsMms);
        StringBuilder html = new StringBuilder();
        // selectids becomes the select element's name, so the form posts the chosen group under
        // that field.
        html.Append("<select name='" + selectids + "'>");
        if (listinterface == null || listinterface.Count == 0)
        {
            // With no groups for this IsMms value, a single empty-valued prompt is the only
            // option.
            html.Append("<option value=''>--请先配置通道组--</option>");
        }
        else
        {
            html.Append("<option value=''>--请选择--</option>");
            foreach (Model.InterfaceGroup m in listinterface)
            {
                html.Append("<option ");
                // If no group matches userinterface, nothing is marked selected and the browser
                // shows the "--请选择--" option.
                if (m.interfaceGroupID == userinterface)
                {
                    html.Append(" selected='selected' ");
                }
                html.Append("value='" + m.interfaceGroupID + "'>" + m.interfaceGroupName + "</option>");

            }
        }
        html.Append("</select>");
        return html.ToString();
    }
}
