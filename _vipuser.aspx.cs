/*
 * Lists customer accounts (usertype 4) as HTML table rows, limited to the customers tied to the
 * signed-in staff member's role, with optional mobile, company and name filters and 30-row paging.
 * It can also delete one customer and credit that customer's unused SMS and MMS points back to the
 * operator. On the first request Page_Load checks the session and access right, runs any requested
 * delete, then stores getList's HTML in ViewState. getList also fills the filter, page-index,
 * record-count and pager properties, so they hold values only after it has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Text;
using Model;
using BLL;

public partial class _vipuser : Common.Base, IRequiresSessionState
{
    public user u;
    /// <summary>
    /// Rows per page; passed both to the paged query and to the pager builder so that the two
    /// agree.
    /// </summary>
    int pageSize = 30;
    private int pageIndex = 1;
    private int recordCount;
    private IDictionary map = new Dictionary<string, string>();
    private string _pageStr = "";
    private string _mobile = "";
    private string _company = "";
    private string _realname = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing session object means no signed-in user, so the request is transferred away
            // before u is read below.
            Object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Lacking the list right writes an alert script that redirects to Default.aspx, and
            // ends the response before any data is loaded.
            if (!checkright(41))
            {
                StringBuilder builder1 = new StringBuilder();
                builder1.Append("<script language='javascript' defer>");
                builder1.AppendFormat("alert('{0}');", "无访问权限");
                builder1.AppendFormat("location.href='{0}'", "Default.aspx");
                builder1.Append("</script>");
                this.Response.Write(builder1.ToString());
                this.Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            // u must be set before deleteUser and getList, since both read the operator's type, id
            // and points from it.
            u = (user)Session["userinfo"];
            
            String action = Request["action"];
            if (String.IsNullOrEmpty(action))
            {
                action = "";
            }
            // Deletion needs both the "del" action and its own right; the id comes from the userid
            // parameter and int.Parse throws if it is missing or not numeric.
            if (action.Equals("del") && checkright(412))
            {
                deleteUser(int.Parse(Request["userid"]));
            }
            // The delete runs before the list is built, so a removed customer no longer appears in
            // the rendered rows.
            ViewState["userList"] = getList();
        }
    }

    /// <summary>
    /// 当前页
    /// </summary>
    public int PageIndex
    {
        set
        {
            pageIndex = value;
        }
        get
        {
            return pageIndex;
        }
    }
    /// <summary>
    /// 总数
    /// </summary>
    public int RecordCount
    {
        set
        {
            recordCount = value;
        }
        get
        {
            return recordCount;
        }
    }
    public string pageStr
    {
        set
        {
            _pageStr = value;
        }
        get
        {
            return _pageStr;
        }
    }
    public IDictionary ParmMap
    {
        set
        {
            map = value;
        }
        get
        {
            return map;
        }
    }
    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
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
    /// <summary>
    /// 删除客户
    /// </summary>
    public void deleteUser(int userid)
    {
        string scope = "";
        // Restricts the target to customers whose matching owner column equals the operator; other
        // user types get no extra condition and can reach any userid.
        if (u.usertype == Common.UserType.business) scope = " and businessuserid=@myuserid";
        else if (u.usertype == Common.UserType.finance) scope = " and financialuserid=@myuserid";
        else if (u.usertype == Common.UserType.service) scope = " and serviceuserid=@myuserid";
        else if (u.usertype == Common.UserType.manager) scope = " and manageruserid=@myuserid";
        if (!Common.DbHelperSQL.Exists("select count(1) from tbl_user where userid=@userid" + scope, new SqlParameter("@userid", userid), new SqlParameter("@myuserid", u.userid)))
        {
            // A customer outside the operator's scope is ignored silently, with no message.
            return;
        }
        user uTemp = new SQLServerDAL.UserDao().GetModel(userid);
        if (!new UserBLL().IsSubExists(userid))
        {
            // Unused balance, e.g. point 100 and isusedpoint 30 gives 70; Math.Abs below means a
            // negative difference is still credited as a positive amount.
            int disPoint = uTemp.point - uTemp.isusedpoint;
            int disMmsPoint = uTemp.mmspoint - uTemp.mmsisusedpoint;
            int optuserid = u.userid;
            // The operator's balance is reread from the database rather than taken from the
            // session copy, so remainpoint reflects current stored values.
            user self = new SQLServerDAL.UserDao().GetModel(optuserid);
            string safeCompany = (u.company ?? "").Replace("'", "''");
            //财务归还短信条数给上级
            String v_sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(" + disPoint + "," + optuserid + "," + optuserid + ",'" + safeCompany + "','删除返还短信','0'," + (self.point - self.isusedpoint + System.Math.Abs(disPoint)) + "," + u.userid + ")";
            // The voucher row records the operator's balance after the return: with 300 left and
            // 70 returned, remainpoint is 370.
            Common.DbHelperSQL.ExecuteSql(v_sql);
            //财务归还彩信条数给上级
            v_sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(" + disMmsPoint + "," + optuserid + "," + optuserid + ",'" + safeCompany + "','删除返还彩信','1'," + (self.mmspoint - self.mmsisusedpoint + System.Math.Abs(disMmsPoint)) + "," + u.userid + ")";
            Common.DbHelperSQL.ExecuteSql(v_sql);
            String sql = "update tbl_user set remainpoint=remainpoint+" + System.Math.Abs(disPoint) + ",mmsremainpoint=mmsremainpoint+" + System.Math.Abs(disMmsPoint) + ",isusedpoint=isusedpoint-" + System.Math.Abs(disPoint) + ",mmsisusedpoint=mmsisusedpoint-" + System.Math.Abs(disMmsPoint) + "  where userid=" + optuserid + " ";
            // Gives the operator back the same absolute amounts logged in the two vouchers,
            // lowering isusedpoint by the amount added to remainpoint; these statements are not
            // wrapped in a transaction.
            Common.DbHelperSQL.ExecuteSql(sql);
            new BLL.UserBLL().Delete(userid);
                Log log = new Log();
                log.ip = Common.Utils.GetIp();
                log.content = u.realname + "删除客户" + uTemp.realname + "信息成功";
                log.userid = u.userid;
                new LogBLL().Add(log);

        }
        else
        {
            // Accounts with sub-accounts are refused, and the response ends so no list is
            // rendered.
            Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('该账号有下级子账户，不能直接删除！');location='user.aspx'</script>");
            Response.End();
        }


    }
    /// <summary>
    /// 获取列表
    /// </summary>
    public String getList()
    {
        String str = "";
        // Base filter of non-deleted customers; each later clause is appended with "and".
        String where = " 1=1 and isdelete=0 and usertype=4 ";
        int n1 = 0;
        if (u.usertype == Common.UserType.business)
        {
            where = where + " and userid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.finance)
        {
            where = where + " and userid in (select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.service)
        {
            where = where + " and userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.manager)
        {
            where = where + " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        // Each filter value is kept in a property for the pager links and has its single quotes
        // doubled before being placed inside the LIKE pattern.
        if (!String.IsNullOrEmpty(Request["mobile"]))
        {
            mobile = Request["mobile"];
            where = where + " and ( mobile like '%" + Request["mobile"].Replace("'", "''") + "%' )";
        }

        if (!String.IsNullOrEmpty(Request["company"]))
        {
            company = Request["company"];
            where = where + " and ( company like '%" + Request["company"].Replace("'", "''") + "%' )";
        }

        if (!String.IsNullOrEmpty(Request["realname"]))
        {
            realname = Request["realname"];
            where = where + " and ( realname like '%" + Request["realname"].Replace("'", "''") + "%' )";
        }
        String field = "*";

        String order = "order by userid desc";
        UserBLL ub = new UserBLL();
        // A missing or non-numeric page parameter falls back to page 1.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        // n1 receives the total number of matching rows, not just the count on this page.
        List<Model.user> lu = ub.GetPageList(pageSize, PageIndex, where, field, out n1, order);
        if (lu != null && lu.Count > 0)
        {
            foreach (Model.user ue in lu)
            {
               
                String company_ = ue.company;
                // Long company names are cut to 8 characters for display, e.g. a 12-character name
                // shows its first 8, while the title attribute keeps the full name.
                if (company_.Length > 8)
                {
                    company_ = ue.company.Substring(0, 8);
                }
                // Point columns show total/remaining, e.g. 100/70.
                str = str + "<TR><td style='padding-left:5px;'>" + ue.userid + "</td><td title='" + HttpUtility.HtmlAttributeEncode(ue.company) + "'>" + HttpUtility.HtmlEncode(company_) + "</td><td>" + HttpUtility.HtmlEncode(ue.account) + "</td><td>" + HttpUtility.HtmlEncode(ue.realname) + "</td><td>" + ue.point + "/" + (ue.point - ue.isusedpoint) + "</td><td>" + ue.mmspoint + "/" + (ue.mmspoint - ue.mmsisusedpoint) + "</td><td>" + HttpUtility.HtmlEncode(ue.mobile) + "</td><td>";
                if (checkright(412))
                {
                    str = str + "<a href='user.aspx?action=del&ids=" + ue.userid + "'>删除</a> | ";
                }
                if (checkright(413))
                {
                    str = str + "<a href='useredit.aspx?userid=" + ue.userid + "'>编辑</a> | ";
                }
                str = str + "<a href='usershow.aspx?userid=" + ue.userid + "'>查看</a>";
                if (checkright(415))
                {
                    str = str + "|<a href='#' onclick=\"send('为" + JsAttr(ue.realname) + "短信充值','" + JsAttr(ue.payinfo) + "','" + JsAttr(u.payinfo) + "','" + (u.point - u.isusedpoint) + "','" + (ue.point - ue.isusedpoint) + "','" + ue.userid + "','" + u.userid + "','recharge.aspx');return false;\">短信充值</a>";
                }
                // The MMS top-up link appears when the customer has MMS enabled or the operator
                // holds the extra right.
                if (ue.ismms == 1 || checkright(414))
                {
                    str = str + "|<a href='#' onclick=\"send('为" + JsAttr(ue.realname) + "彩信充值','" + JsAttr(ue.payinfo) + "','" + JsAttr(u.payinfo) + "','" + (u.mmspoint - u.mmsisusedpoint) + "','" + (ue.mmspoint - ue.mmsisusedpoint) + "','" + ue.userid + "','" + u.userid + "','mmsrecharge.aspx');return false;\">彩信充值</a>";
                }                
                str = str + "</td></TR>";
                
            }
        }
        else
        {
            // The colspan keeps the empty-state row spanning the whole table.
            str = str + "<TR><td colspan='11' style='padding-left:5px;'>暂无客户</td></TR>";
        }
        RecordCount = n1;
        int pages = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // The filter values go into the pager query string so page links keep the current search.
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, pages, PageIndex, "company=" + company + "&mobile=" + mobile + "&realname=" + realname, "", "", "个客户信息");
        return str;
    }

    private static string JsAttr(object value)
    {
        // Values are JavaScript-string encoded first and then attribute encoded, because they sit
        // inside quoted JS arguments within an onclick attribute.
        return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Convert.ToString(value)));
    }
}
