/*
 * Lists user records flagged isdelete=1 as HTML table rows, with paging and optional filters taken
 * from the request, and can remove or restore selected records before listing. Page_Load runs only
 * on the first request, not on postbacks. It requires a session user and a passing right check,
 * stores that user in u, and runs deleteUser or resetUser when action is del or reset. It then
 * calls getList and keeps the markup in ViewState. Business, finance, service and manager users
 * may only read and change records linked to them in the matching column, while other user types
 * get no such limit.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using BLL;
using Common;
using Model;
using System.Text;

public class _hisuser : Common.Base
{
    /// <summary>
    /// The signed-in user, copied from the session in Page_Load. deleteUser, resetUser, ScopeWhere
    /// and getList all read it, so they must run after that assignment.
    /// </summary>
    public user u;
    #region 自动属性：页面大小，页码，记录数
    /// <summary>
    /// Fixed at 30 rows per page. pageIndex starts at 1 and is replaced from the page request value
    /// in getList.
    /// </summary>
    private int pageSize = 30, pageIndex = 1;
    private IDictionary map = new Dictionary<string, string>();

    public int PageIndex
    {
        get
        {
            return pageIndex;

        }
        set
        {
            pageIndex = value;
        }
    }
    /// <summary>
    /// Filled directly as the out argument of GetPageList in getList, so it holds the total number
    /// of matching rows, not just this page's count.
    /// </summary>
    private int recordCount;
    public int RecordCount
    {
        get
        {
            return recordCount;
        }
        set
        {
            recordCount = value;
        }
    }

    private string _pageStr = "";
    /// <summary>
    /// Pager markup built by MyPage.PageShow at the end of getList; it stays empty until then.
    /// </summary>
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    //对象集合
    public IDictionary ParmMap
    {
        get { return map; }
        set { map = value; }
    }
    #endregion

    #region 查询参数
    /// <summary>
    /// Each filter below holds the raw request value seen by getList, so it can be shown again. The
    /// first four stay empty strings when not supplied; the later ones become null when the request
    /// lacks that key.
    /// </summary>
    private string _mobile = "";
    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }
    private string _account = "";
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    private string _company = "";
    public string company
    {
        get { return _company; }
        set { _company = value; }
    }
    private string _realname = "";
    public string realname
    {
        get { return _realname; }
        set { _realname = value; }
    }
    private string _suisuse;
    public string suisuse
    {
        get { return _suisuse; }
        set { _suisuse = value; }
    }
    private string _suserid;
    public string suserid
    {
        get { return _suserid; }
        set { _suserid = value; }
    }
    private string _sleavepoint;
    public string sleavepoint
    {
        get { return _sleavepoint; }
        set { _sleavepoint = value; }
    }
    private string _sleavemmspoint;
    public string sleavemmspoint
    {
        get { return _sleavemmspoint; }
        set { _sleavemmspoint = value; }
    }
    private string _businessaccount;
    public string businessaccount
    {
        get { return _businessaccount; }
        set { _businessaccount = value; }
    }
    private string _smsinterfacegroup;
    public string smsinterfacegroup
    {
        get { return _smsinterfacegroup; }
        set { _smsinterfacegroup = value; }
    }
    private string _mmsinterfacegroup;
    public string mmsinterfacegroup
    {
        get { return _mmsinterfacegroup; }
        set { _mmsinterfacegroup = value; }
    }
    private string _usergroupses;
    public string usergroupses
    {
        get { return _usergroupses; }
        set { _usergroupses = value; }
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object objUser = Session["userinfo"];
            // Without a session user nothing below can work, since u would be null.
            if (objUser == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            // When the right check fails, an alert script is written and the response ends, so the
            // browser shows the message and goes to Default.aspx instead of the list.
            if (!checkright(42))
            {
                StringBuilder strb = new StringBuilder();
                strb.Append("<script language='javascript' defer>");
                strb.AppendFormat("alert('{0}');", "无访问权限");
                strb.AppendFormat("location.href='{0}'", "Default.aspx");
                strb.Append("</script>");
                Response.Write(strb.ToString());
                Response.End();
            }

            //跨站验证
            DataSecurity.ProcessRequest();
            // Assigned before any action handler, because the handlers log u.userid and build
            // scope conditions from it.
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // Actions run before getList, so the list in this same response already reflects
            // deleted or restored records.
            if (!action.Equals(""))
            {
                if (action.Equals("del"))
                {
                    deleteUser();
                }
            }
            if (!action.Equals(""))
            {
                if (action.Equals("reset"))
                {
                    resetUser();
                }
            }

            // The HTML rows are kept in ViewState under userList rather than returned to the
            // caller.
            this.ViewState["userList"] = getList();

        }
    }
    /// <summary>
    /// 删除用户
    /// </summary>
    public void deleteUser()
    {
        //多个编号
        string userid = Request["userid"];
        // userid may hold several ids separated by commas, e.g. "12,abc,15". Here abc fails
        // IsNumber and is skipped, while 12 and 15 are handled only if InScope confirms each lies
        // within the current user's range.
        if (!string.IsNullOrEmpty(userid))
        {
            LogBLL lbll = new LogBLL();
            Log l = new Log();
            l.ip = Utils.GetIp();
            l.userid = u.userid;
            string[] strs = userid.Split(",".ToCharArray());
            if (strs != null && strs.Length > 0)
            {
                foreach (string str in strs)
                {
                    if (DataValidate.IsNumber(str) && InScope(str))
                    {

                        // Ids reach SQL by concatenation, so the IsNumber check must stay in front
                        // of them. For each id, the user row and its white list, notice-range and
                        // client-menu rows are removed, one statement each.
                        string strsql = "delete from tbl_user where userid=" + str + " ";//删除配置信息
                        DbHelperSQL.ExecuteSql(strsql);
                        strsql = "delete from tbl_white where userid=" + str + " ";//删除白名单
                        DbHelperSQL.ExecuteSql(strsql);
                        strsql = "delete from tbl_news_relation  where userid=" + str + " ";//删除所属客户通知范围
                        DbHelperSQL.ExecuteSql(strsql);
                        strsql = "delete from tbl_usermenu_client  where userid=" + str + " ";//删除客户所属的客户菜单
                        DbHelperSQL.ExecuteSql(strsql);
                        // The same Log object is reused and only its content changes, so one log
                        // entry is added for each id actually deleted.
                        l.content = "删除帐号：" + str;
                        new LogBLL().Add(l);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 重置用户
    /// </summary>
    private void resetUser()
    {
        //多个编号
        string userid = Request["userid"];
        // Same comma-separated id handling and checks as deleteUser.
        if (!string.IsNullOrEmpty(userid))
        {
            LogBLL lbll = new LogBLL();
            Log l = new Log();
            l.ip = Utils.GetIp();
            l.userid = u.userid;
            string[] strs = userid.Split(",".ToCharArray());
            if (strs != null && strs.Length > 0)
            {
                foreach (string str in strs)
                {
                    if (DataValidate.IsNumber(str) && InScope(str))
                    {
                        // Setting isdelete to 0 takes the record out of this page's list, which
                        // shows only isdelete=1.
                        string strsql = "update tbl_user set isdelete=0 where userid=" + str + " ";
                        DbHelperSQL.ExecuteSql(strsql);
                        l.content = "恢复帐号：" + str;
                        new LogBLL().Add(l);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 按账户类型返回可管理范围条件
    /// </summary>
    private string ScopeWhere()
    {
        // For example, a business user with userid 7 gets " and businessuserid=7". Types not
        // matched here get an empty string, meaning no extra limit.
        if (u.usertype == UserType.business) return " and businessuserid=" + u.userid;
        if (u.usertype == UserType.finance) return " and financialuserid=" + u.userid;
        if (u.usertype == UserType.service) return " and serviceuserid=" + u.userid;
        if (u.usertype == UserType.manager) return " and manageruserid=" + u.userid;
        return "";
    }

    /// <summary>
    /// 判断用户是否在可管理范围内
    /// </summary>
    private bool InScope(string str)
    {
        int count = 0;
        // Asks for one row on page 1 only to get the match count. For id 12 and that business user
        // the condition is " userid=12 and businessuserid=7"; the returned list itself is ignored.
        new UserBLL().GetPageList(1, 1, " userid=" + str + ScopeWhere(), "*", out count, "order by userid desc");
        return count > 0;
    }

    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    private static string EscapeSql(string value)
    {
        // Doubling quotes keeps the value inside the quoted LIKE literal, e.g. O'Neil becomes
        // O''Neil. Percent and underscore are not changed, so they still act as LIKE wildcards.
        return value.Replace("'", "''");
    }

    /// <summary>
    /// 将字段值编码为HTML文本
    /// </summary>
    private static string HtmlText(object value)
    {
        // Convert.ToString turns null into an empty string, so a missing field gives an empty
        // cell.
        return HttpUtility.HtmlEncode(Convert.ToString(value));
    }

    /// <summary>
    /// Builds the WHERE clause from request filters, fetches one page through UserBLL.GetPageList,
    /// and returns the table rows as an HTML string. It also sets RecordCount, PageIndex and
    /// pageStr along the way.
    /// </summary>
    public string getList()
    {
        string strb = string.Empty;

        /****************** 按条件查询代码部分开始 **************************/
        // 精确查询条件
        string strWhere = " 1=1 and isdelete=1 ";
        //检查账户类型，分级查看                           
        if (u.usertype == UserType.business) //业务员
        {
            // Starting from 1=1 lets every filter append with a leading and. Each user type here
            // sees only records linked to it by the matching column, the same rule ScopeWhere
            // applies to delete and restore.
            strWhere += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance) //财务
        {
            strWhere += " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.service) //客服
        {
            strWhere += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager) //客户经理
        {
            strWhere += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        //模糊查询条件
        if (!string.IsNullOrEmpty(Request["mobile"]))
        {
            // Text filters match anywhere in the field. The raw value is kept for display, while
            // only the escaped copy goes into SQL.
            mobile = Request["mobile"];
            strWhere += " and ( mobile like '%" + EscapeSql(Request["mobile"]) + "%' )";
        }
        if (!string.IsNullOrEmpty(Request["account"]))
        {
            account = Request["account"];
            strWhere += " and ( account like '%" + EscapeSql(Request["account"]) + "%' )";
        }
        if (!string.IsNullOrEmpty(Request["company"]))
        {
            company = Request["company"];
            strWhere += " and ( company like '%" + EscapeSql(Request["company"]) + "%' )";
        }
        if (!string.IsNullOrEmpty(Request["realname"]))
        {
            realname = Request["realname"];
            strWhere += " and ( realname like '%" + EscapeSql(Request["realname"]) + "%' )";
        }
        //用户编号
        suserid = Request["suserid"];
        if (!string.IsNullOrEmpty(suserid))
        {
            // userid is matched with LIKE, so suserid 12 also finds 112 and 120.
            strWhere += " and ( userid like '%" + EscapeSql(suserid) + "%' )";
        }
        //用户状态
        suisuse = Request["suisuse"];
        int isuse;
        // A value that does not parse as an integer is dropped without any message, leaving the
        // list unfiltered on that field.
        if (!string.IsNullOrEmpty(suisuse) && int.TryParse(suisuse, out isuse))
        {
            strWhere += " and ( isuse =" + isuse + " )";
        }

        //短信余量大于
        sleavepoint = Request["sleavepoint"];
        decimal leavepoint;
        // Parsed with the invariant culture and written back the same way, so SQL always gets a
        // dot as decimal point. For example, 100 adds (point - isusedpoint)>=100, keeping users
        // with at least 100 remaining.
        if (!string.IsNullOrEmpty(sleavepoint) && decimal.TryParse(sleavepoint, NumberStyles.Number, CultureInfo.InvariantCulture, out leavepoint))
        {
            strWhere += " and (point - isusedpoint)>=" + leavepoint.ToString(CultureInfo.InvariantCulture);
        }
        //彩信余量大于
        sleavemmspoint = Request["sleavemmspoint"];
        decimal leavemmspoint;
        if (!string.IsNullOrEmpty(sleavemmspoint) && decimal.TryParse(sleavemmspoint, NumberStyles.Number, CultureInfo.InvariantCulture, out leavemmspoint))
        {
            strWhere += " and (mmspoint - mmsisusedpoint) >=" + leavemmspoint.ToString(CultureInfo.InvariantCulture);
        }

        //归属业务员
        businessaccount = Request["businessaccount"];
        if (!string.IsNullOrEmpty(businessaccount))
        {
            // Matches users whose business owner has an account containing the text, so one search
            // term may cover several owners.
            strWhere += " and userid in(select userid from tbl_user where businessuserid in (select userid from tbl_user where account like '%" + EscapeSql(businessaccount) + "%'))";
        }
        //归属短信接口
        smsinterfacegroup = Request["smsinterfacegroup"];
        int smsGroupId;
        if (!string.IsNullOrEmpty(smsinterfacegroup) && int.TryParse(smsinterfacegroup, out smsGroupId))
        {
            // Group ids go into SQL only as parsed integers.
            strWhere += " and interfaceGroupId=" + smsGroupId;
        }
        //归属彩信接口
        mmsinterfacegroup = Request["mmsinterfacegroup"];
        int mmsGroupId;
        if (!string.IsNullOrEmpty(mmsinterfacegroup) && int.TryParse(mmsinterfacegroup, out mmsGroupId))
        {
            strWhere += " and interfaceMMSGroupId=" + mmsGroupId;
        }
        //客户分组
        usergroupses = Request["usergroupses"];
        int custGroupId;
        if (!string.IsNullOrEmpty(usergroupses) && int.TryParse(usergroupses, out custGroupId))
        {
            strWhere += " and custgroupid=" + custGroupId;
        }

        /****************** 按条件查询代码部分结束 **************************/


        // 精确排序
        string filedOrder = "order by userid desc";

        //查询数据列
        string strFld = "*";
        UserBLL bll = new UserBLL();
        // Missing or non-numeric page values fall back to page 1.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);

        // 分页查询 strWhere 为查询条件
        List<Model.user> listDevie;

        // recordCount receives the total of matching rows across all pages, which the pager below
        // needs.
        listDevie = bll.GetPageList(pageSize, PageIndex, strWhere, strFld, out recordCount, filedOrder);

        if (listDevie != null && listDevie.Count > 0)
        {
            string strpayinfo = "";
            string strcharge = "";
            foreach (Model.user d in listDevie)
            {
                // Reset per row so a label from the previous user never carries into a row whose
                // payinfo or charge is neither 0 nor 1; such rows get empty cells.
                strpayinfo = "";
                strcharge = "";
                //0为预付费，1为后付费
                if (d.payinfo == 0)
                {
                    strpayinfo = "预付费";
                }
                else if (d.payinfo == 1)
                {
                    strpayinfo = "后付费";
                }
                //0提交量，1成功量
                if (d.charge == 0)
                {
                    strcharge = "提交量";
                }
                else if (d.charge == 1)
                {
                    strcharge = "成功量";
                }

                // One extra lookup per row for the parent user. Its company fills the fourth
                // column and is blank when no such user is found.
                user user1 = bll.GetModel(d.parentuserid);
                string businessName = "";
                if (user1 != null)
                {
                    businessName = user1.company;
                }

                // Fourteen cells per row, matching colspan 14 in the empty case. Text fields go
                // through HtmlText, while ids and point figures are written as numbers. Remaining
                // balance is point minus isusedpoint, e.g. 500 - 120 shows 380.
                strb
                    += "<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + d.userid + "' />" + d.userid + "</td>"
                    + "<td>" + HtmlText(d.account) + "</td>"
                    + "<td>" + HtmlText(d.company) + "</td>"
                     + "<td>" + HtmlText(businessName) + "</td>"
                    + "<td>" + HtmlText(d.realname) + "</td>"
                    + "<td>" + strpayinfo + "</td>"
                    + "<td>" + strcharge + "</td>"
                    + "<td>" + d.point + "</td>"
                    + "<td>" + (d.point - d.isusedpoint) + "</td>"
                    + "<td>" + HtmlText(d.telephone) + "</td>"
                    + "<td>" + HtmlText(d.mobile) + "</td>"
                    + "<td>" + HtmlText(d.qq) + "</td>"
                    + "<td>" + HtmlText(d.email) + "</td>"
                    + "<td>";

                strb += "<a href='usershow.aspx?userid=" + d.userid + "'>查看</a>";

                strb += "</td></TR>";

            }
        }
        else
        {
            // Single placeholder row used when this page returns no records.
            strb += "<TR><td colspan='14' style='padding-left:5px;'>暂无客户</td></TR>";
        }
        // Copies the count into the property read by the page.
        RecordCount = recordCount;
        // The page number is read again for PageShow, with the same fallback of 1.
        int pageIndexTemp = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        pageStr = MyPage.PageShow(pageSize, RecordCount, pageIndexTemp, PageIndex, "", "", "", "个客户信息");

        return strb.ToString();
    }

}
