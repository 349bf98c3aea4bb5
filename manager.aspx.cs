/*
 * Builds the staff-account list page as HTML table rows, with paging, search filters and per-row
 * action links chosen by rights, and can delete one account when the page is first requested.
 * Page_Load runs its work only when the request is not a postback. It requires a session user and
 * right 60, then loads the session user and three feature flags into fields that getList,
 * canDeleteUser and deleteUser read, so those assignments must happen before any of them runs. An
 * action=del request passes through canDeleteUser and then deleteUser, and only afterwards does
 * getList build the rows and the paging markup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Common;
using BLL;
using Model;
using SQLServerDAL;

public partial class _manager : Base
{
    /// <summary>
    /// Rows per page; the same value goes to GetPageList for the query and to PageShow for the page
    /// links, so both agree on the page count.
    /// </summary>
    int pageSize = 30;
    int pageIndex = 1;
    /// <summary>
    /// Logged-in account taken from the session in Page_Load; in the other methods it is the actor,
    /// while the rows or the delete target are other accounts.
    /// </summary>
    public user u;
    /// <summary>
    /// 条件
    /// </summary>
    IDictionary map = new Dictionary<string, string>();
    /// <summary>
    /// Filled through the out parameter of GetPageList and then copied into RecordCount for the
    /// paging control.
    /// </summary>
    private int recordCount = 0;
    private string _pageStr = "";


    /// <summary>
    /// Holds the session flag for the feature; getList compares it with "E" to decide whether to
    /// emit that quota column and its recharge link.
    /// </summary>
    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }
    public string account { get; set; }
    public string realname { get; set; }

    /// <summary>
    /// 当前显示页
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    /// <summary>
    /// 记录总数
    /// </summary>
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    /// <summary>
    /// 分页页码
    /// </summary>
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    /// <summary>
    /// 分页参数
    /// </summary>
    public IDictionary ParmMap
    {
        get { return map; }
        set { map = value; }
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing session user sends the request to session.aspx before any rights check or
            // session cast is attempted.
            Object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            //权限
            if (!checkright(60))
            {
                // On denial the response carries only a script that alerts and redirects to
                // Default.aspx, and Response.End stops the rest of Page_Load from running.
                StringBuilder str = new StringBuilder();
                str.Append("<script language='javascript' defer>");
                str.AppendFormat("alert('{0}');", "无访问权限");
                str.AppendFormat("location.href='{0}'", "Default.aspx");
                str.Append("</script>");
                Response.Write(str.ToString());
                Response.End();
            }
            //防止登录失效
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            // These session keys are read with ToString, so they must have been stored at login
            // for the page to load.
            IsSms = Session["isSms"].ToString();
            IsMms = Session["isMms"].ToString();
            IsVms = Session["isVms"].ToString();
            String ActionType = Request["action"];
            if (string.IsNullOrEmpty(ActionType))
            {
                // Normalised to an empty string so the Equals call below works when no action
                // parameter is given.
                ActionType = "";
            }
            // Deletion needs both action=del and right 602; userid is read with int.Parse, so a
            // missing or non-numeric value throws here.
            if (ActionType.Equals("del") && checkright(602))
            {
                int delUserid = int.Parse(Request["userid"]);
                // The target is loaded before the check; a null from GetModel makes canDeleteUser
                // return false, so nothing is deleted.
                if (canDeleteUser(new UserDao().GetModel(delUserid)))
                {
                    deleteUser(delUserid);
                }
            }
            // The finished rows HTML is kept in ViewState for the page markup, after any deletion
            // so a removed account no longer appears.
            ViewState["userList"] = this.getList();
        }
    }

    public void deleteUser(int userid)
    {
        // This local target shadows the field; this.u is the actor and u is the deleted account,
        // and both names go into the log text.
        user u = new UserDao().GetModel(userid);
        // An account that still has sub-accounts is not deleted; the response alerts, returns to
        // manager.aspx and ends.
        bool exits = new UserBLL().IsSubExists(userid);
        if (!exits)
        {
            string sql = "delete from tbl_user where userid=" + userid;
            new UserBLL().DeleteInterface(sql);
            // The log entry is written only after the delete call, recording the client IP, the
            // actor's id and both real names.
            Log log = new Log();
            log.ip = Utils.GetIp();
            log.content =this.u.realname+ "删除员工" + u.realname + "信息成功";
            log.userid = this.u.userid;
            new LogBLL().Add(log);
        }
        else
        {
            Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('该员工有下级子账户，不能直接删除！');location='manager.aspx'</script>");
            Response.End();
        }
    }


    /// <summary>
    /// Returns true only if the actor may delete target. Example: a top-level actor (parentuserid
    /// 0) with a type-0 target whose parentuserid is 5 skips both guards and the last term gives
    /// true; a type-0 target with parentuserid 0 makes every term false.
    /// </summary>
    private bool canDeleteUser(user target)
    {
        if (target == null || target.userid == CommonsParamatersHelper.SMS_SYS_USER_ADMINS)
        {
            return false;
        }
        if (this.u.parentuserid != 0 && this.u.usertype != 0 && target.userid != this.u.userid && target.parentuserid != this.u.userid)
        {
            return false;
        }
        if (this.u.parentuserid != 0 && this.u.usertype == 0 && target.parentuserid == 0)
        {
            return false;
        }
        // Same three conditions getList uses to show the delete and edit-power links, so this
        // server-side check matches what the list offers.
        return target.usertype != 0
            || (target.parentuserid != 0 && this.u.parentuserid != 0 && this.u.userid != target.userid)
            || (target.parentuserid != 0 && this.u.parentuserid == 0);
    }

    #region 员工列表
    /// <summary>
    /// Returns the rows for the current page and, as a side effect, sets account, realname,
    /// PageIndex, RecordCount and pageStr.
    /// </summary>
    public string getList() {
        string innerHtml = "";
        //员工动态条件
        string where = " 1=1 and isdelete=0 and usertype in(1,2,3,0,6) and userid<>10 ";
        //非大管理员，则显示自己能看到的列表
        if (this.u.parentuserid != 0 && this.u.usertype != 0)
        {
            where += " and (userid=" + this.u.userid + " or parentuserid="+this.u.userid+")";
        }
        //只能看本账号+标准账号的管理员账号
        if (this.u.parentuserid != 0 && this.u.usertype == 0) {
            where += " and parentuserid<>0 ";
        }
        // The search text is kept in the field for the paging links, and single quotes are doubled
        // before it goes into the LIKE clause.
        if (!string.IsNullOrEmpty(Request["account"]))
        {
            this.account = Request["account"];
            where += " and ( account like '%" + Request["account"].Replace("'", "''") + "%' )";
        }
        if (!string.IsNullOrEmpty(Request["realname"]))
        {
            this.realname = Request["realname"];
            where += " and ( realname like '%" + Request["realname"].Replace("'", "''") + "%' )";

        }
        string fields = "*";
        string orderby = "order by userid desc";
        UserBLL userbll = new UserBLL();
        // Page number from the query string, with 1 passed as the fallback value.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        IList<user> userlist = userbll.GetPageList(pageSize, PageIndex, where, fields, out recordCount, orderby);
        if (userlist!=null &&  userlist.Count > 0)
        {
            foreach (user userinfo in userlist)
            {
                string type = "";
                // Type 0 is labelled system administrator when the account has no parent and
                // administrator otherwise; a type matching no branch leaves the label empty.
                if (userinfo.usertype == 0 && userinfo.parentuserid == 0)
                {
                    type = "<font color='red'>系统管理员</font>";
                }
                else if (userinfo.usertype == 0 && userinfo.parentuserid != 0) {
                    type = "<font color='red'>管理员</font>";//普通管理员，不能分配权限
                }
                else if (userinfo.usertype == UserType.business)
                {
                    type = "业务员";
                }
                else if (userinfo.usertype == UserType.service)
                {
                    type = "<font color='green'>客服</font>";
                }
                else if (userinfo.usertype == UserType.finance)
                {
                    type = "<font color='orange'>财务</font>";
                }
                else if (userinfo.usertype == UserType.manager)
                {
                    type = "<font color='blue'>客户经理</font>";
                }
                // Only payinfo 1 is shown as post-paid; every other value is shown as pre-paid.
                string payinfos = "预付费";
                if (userinfo.payinfo == 1)
                {
                    payinfos = "<font color='blue'>后付费</font>";
                }
                // Account and real name are HTML-encoded; the type cell uses the fixed markup
                // chosen above.
                innerHtml +="<TR><td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(userinfo.account) + "</td><td>" + HttpUtility.HtmlEncode(userinfo.realname) + "</td><td>" + type + "</td>";
                if (IsSms == "E")
                {
                    // Cell reads total/unused, e.g. point 1000 and isusedpoint 250 give
                    // "1000/750"; the MMS and voice columns follow the same pattern.
                    innerHtml += "<td>" + userinfo.point + "/" + (userinfo.point - userinfo.isusedpoint) + "</td>";//总数/未用
                }
                if (IsMms == "E")
                {
                    innerHtml += "<td>" + userinfo.mmspoint + "/" + (userinfo.mmspoint - userinfo.mmsisusedpoint) + "</td>";//总数/未用
                }
                if (IsVms == "E")
                {
                    innerHtml += "<td>" + userinfo.Vmspoint + "/" + (userinfo.Vmspoint - userinfo.Vmsisusedpoint) + "</td>";//总数/未用
                }
                innerHtml += "<td>" + payinfos + "</td><td>" + userinfo.mobile + "</td><td>";
                // These link conditions mirror canDeleteUser's final expression; the link points
                // to delmanager.aspx.
                if (checkright(602))
                {
                    if (userinfo.usertype!=0) {
                        innerHtml += "<a onclick='delManager(\"delmanager.aspx?action=del&usertype=" + userinfo.usertype + "&userid=" + userinfo.userid + "\");return false;' href='#'>删除</a>  ";
                    }
                    else if (userinfo.parentuserid != 0 && this.u.parentuserid != 0 && this.u.userid != userinfo.userid)
                    {//标准账户其下级标准账户来删除(管理员只能删除非其本身账户外的账户)
                        innerHtml += "<a onclick='delManager(\"delmanager.aspx?action=del&usertype=" + userinfo.usertype + "&userid=" + userinfo.userid + "\");return false;' href='#'>删除</a>  ";
                    }
                    else if (userinfo.parentuserid != 0 && this.u.parentuserid == 0)
                    {//大管理员账户对标准账户来删除.
                        innerHtml += "<a onclick='delManager(\"delmanager.aspx?action=del&usertype=" + userinfo.usertype + "&userid=" + userinfo.userid + "\");return false;' href='#'>删除</a>  ";
                    }
                }
                // The edit-power link uses the same three conditions, while the sync-power link is
                // added to every row whenever right 604 holds.
                if (checkright(604))
                {
                    if (userinfo.usertype != 0)
                    {
                        innerHtml += " | <a href='managerpower.aspx?userid=" + userinfo.userid + "'>编辑权限</a>  ";
                    }
                    else if (userinfo.parentuserid != 0 && this.u.parentuserid != 0 && this.u.userid != userinfo.userid)
                    {
                        innerHtml += " | <a href='managerpower.aspx?userid=" + userinfo.userid + "'>编辑权限</a>  ";
                    }
                    else if (userinfo.parentuserid != 0 && this.u.parentuserid == 0)
                    {
                        innerHtml += " | <a href='managerpower.aspx?userid=" + userinfo.userid + "'>编辑权限</a>  ";
                    }
                    innerHtml += " | <a href='managerpower.aspx?userid=" + userinfo.userid + "&action=snycPower' onclick='return confirm(\"你确定要同步该员工权限给其他所有同类型员工吗？\")'>(同步权限)</a>  ";
                }
                if (checkright(603))
                {
                    innerHtml += " | ";
                    innerHtml += " <a href='manageredit.aspx?userid=" + userinfo.userid+ "'>编辑</a>";
                }
                if (checkright((int)EN_Rights.客户管理_短信充值) && IsSms == "E")
                {
                    innerHtml += " | ";
                    // The account is JavaScript-string-encoded and then HTML-encoded because it
                    // sits in a JS string inside an HTML attribute; send() also receives both pay
                    // types, both remaining balances, both ids and the target page.
                    innerHtml += "<a href='#' onclick=\"send('为" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(userinfo.account)) + "短信充值','" + userinfo.payinfo + "','" + this.u.payinfo + "','" + (this.u.point - this.u.isusedpoint) + "','" + (userinfo.point - userinfo.isusedpoint) + "','" + userinfo.userid + "','" + this.u.userid + "','recharge.aspx');return false;\">短信充值</a>";
                }
                if (checkright((int)EN_Rights.客户管理_彩信充值) && IsMms == "E")
                {
                    innerHtml += " | ";
                    innerHtml += "<a href='#' onclick=\"send('为" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(userinfo.account)) + "彩信充值','" + userinfo.payinfo + "','" + this.u.payinfo + "','" + (this.u.mmspoint - this.u.mmsisusedpoint) + "','" + (userinfo.mmspoint - userinfo.mmsisusedpoint) + "','" + userinfo.userid + "','" + this.u.userid + "','mmsrecharge.aspx');return false;\">彩信充值</a>";
                }
                if (checkright(425) && IsVms == "E")
                {
                    innerHtml += " | ";
                    innerHtml += "<a href='#' onclick=\"send('为" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(userinfo.account)) + "语音充值','" + userinfo.payinfo + "','" + this.u.payinfo + "','" + (this.u.Vmspoint - this.u.Vmsisusedpoint) + "','" + (userinfo.Vmspoint - userinfo.Vmsisusedpoint) + "','" + userinfo.userid + "','" + this.u.userid + "','vmsrecharge.aspx');return false;\">语音充值</a>";
                }
                // Channel allocation is offered only to the account equal to SMS_SYS_USER_ADMINS,
                // holding right 608, and never on its own row.
                if (checkright(608) && this.u.userid == CommonsParamatersHelper.SMS_SYS_USER_ADMINS && this.u.userid != userinfo.userid)
                {
                    innerHtml += " | ";
                    innerHtml += " <a href='interfacegroupRightRelation.aspx?userid=" + userinfo.userid + "'>通道分配</a>";
                }
                innerHtml += "</td></TR>";
            }
        }
        else
        {
            // Placeholder row spans 11 columns.
            innerHtml += "<TR><td colspan='11' style='padding-left:5px;'>暂无员工</td></TR>";
        }
        RecordCount = recordCount;
        int page = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // account and realname are carried in the page links so the search filter stays applied on
        // other pages; when unset they concatenate as empty text.
        pageStr = MyPage.PageShow(pageSize, RecordCount, page, PageIndex, "account="+this.account+"&realname="+this.realname, "", "", "个员工信息");
        return innerHtml;
    }
    #endregion
}
