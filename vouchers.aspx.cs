/*
 * Lists voucher (balance change) records as HTML table rows with a pager, limited to what the
 * signed-in user may see. On first load, Page_Load checks the session and access right 32, then
 * calls getList. getList builds a SQL where clause from the request's filter parameters and
 * fetches one page through VoucherBLL. It then maps user ids to account names with
 * getuseraccountdic. The rows go into ViewState, while pageStr and RecordCount are filled as side
 * effects for the pager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using BLL;
using Model;

public partial class _vouchers : Common.Base {

    /// <summary>
    /// Set in Page_Load only after the session check; getList reads u.userid and u.usertype, so it
    /// must run after that assignment.
    /// </summary>
    public Model.user u;
    /// <summary>
    /// Rows per page, passed both to GetPageList and to PageShow so the query and the pager agree.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    /// <summary>
    /// Holds the total row count returned by GetPageList, which drives the pager's page count.
    /// </summary>
    private int recordCount;
    private string _starttime;
    private string _endtime;
    /// <summary>
    /// Filter fields start empty, but getList overwrites them with raw request values, which may be
    /// null.
    /// </summary>
    private string _vouchertype = "";
    private string _ismms = "";
    private string _company;
    private string _account = "";
    private string _pageStr = "";
    private string _operaccount;

    #region 属性的get、set区域

    public int PageIndex {
        set { pageIndex = value; }
        get { return pageIndex; }
    }

    public int RecordCount {
        set {
            recordCount = value;
        }
        get {
            return recordCount;
        }
    }
    /// <summary>
    /// 开始日期
    /// </summary>
    public string starttime {
        set { _starttime = value; }
        get { return _starttime; }
    }
    /// <summary>
    /// 结束日期
    /// </summary>
    public string endtime {
        set { _endtime = value; }
        get { return _endtime; }
    }

    public string vouchertype {
        set { _vouchertype = value; }
        get { return _vouchertype; }
    }
    public string ismms {
        set { _ismms = value; }
        get { return _ismms; }
    }
    public string company {
        set { _company = value; }
        get { return _company; }
    }

    public string account {
        set { _account = value; }
        get { return _account; }
    }
    public string pageStr {
        set { _pageStr = value; }
        get { return _pageStr; }
    }
    public string operaccount {
        set { _operaccount = value; }
        get { return _operaccount; }
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e) {
        
        if (!IsPostBack) {


            object userinfo = Session["userinfo"];
            if (userinfo == null) {
                // With no user in session the request is handed to session.aspx and this page
                // stops.
                Server.Transfer("session.aspx");
                Response.End();
            }

            // Without right 32 the response becomes a script that alerts and sends the browser to
            // Default.aspx, and Response.End stops further processing.
            if (!checkright(32)) {
                System.Text.StringBuilder strBuider = new System.Text.StringBuilder();
                strBuider.Append("<script language='javascript' defer>");
                strBuider.AppendFormat("alert('{0}');", "无访问权限");
                strBuider.AppendFormat("location.href='{0}'", "Default.aspx");
                strBuider.Append("</script>");
                Response.Write(strBuider.ToString());
                Response.End();
                
            }
            //调用sql注入防止类里的方法
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];

            string action = Request["action"];
            if (string.IsNullOrEmpty(action)) {
                action = "";
            }
                // The finished row HTML is kept in ViewState under voucherList; getList also sets
                // pageStr and RecordCount as it runs.
                ViewState["voucherList"] = getList();

        }
    }
    /// <summary>
    ///消费记录列表
    /// </summary>
    /// <returns></returns>
    public string getList() {

        string strhtml = "";
        #region 构造搜索条件


        int total = 0;

        // Base filter: only nonzero voucher amounts, and never the viewer's own records.
        string strwhere = " 1=1 and voucher<>0 and userid<>"+u.userid;

        //业务员只能查看本人的操作记录
        if (u.usertype == UserType.客户经理) {
            // Customer managers, service providers and product managers see only records operated
            // by users linked to them through the matching column; any other user type gets no
            // operator restriction.
            strwhere += " and optuserid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        } else if (u.usertype == UserType.服务商) {
            strwhere += " and optuserid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        } else if (u.usertype == UserType.产品经理) {
            strwhere += " and optuserid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        account = Request["account"];
        if (!string.IsNullOrEmpty(account)) {
            // SqlSafe doubles single quotes before the value is put into the LIKE pattern, so o'b
            // becomes '%o''b%'.
            strwhere += " and userid in (select userid from tbl_user where account like '%" + SqlSafe(account) + "%')";
        }

        operaccount = Request["operaccount"];
        if (!string.IsNullOrEmpty(operaccount)) {
            strwhere += " and optuserid in (select userid from tbl_user where account like '%" + SqlSafe(operaccount) + "%')";
        }

        company = Request["company"];
        if (!string.IsNullOrEmpty(company)) {
            strwhere += " and userid in (select userid from tbl_user where company like '%" + SqlSafe(company) + "%')";
        }

        vouchertype = Request["vouchertype"];
        if (!string.IsNullOrEmpty(vouchertype)) {
            strwhere += " and vouchertype like '%" + SqlSafe(vouchertype) + "%'";
        }
        // vtype=0 restricts to six fixed type names; this is ANDed with any vouchertype text
        // filter above.
        if (!string.IsNullOrEmpty(Request["vtype"])&& Request["vtype"].Equals("0"))
        {
            strwhere += " and vouchertype in('消费','短信充值','彩信消费','彩信充值','语音消费','语音充值')";
        }
        ismms = Request["ismms"];
        if (!string.IsNullOrEmpty(ismms)) {
            strwhere += " and ismms='" + SqlSafe(ismms) + "'";
        }

        starttime = Request["starttime"];
        endtime = Request["endtime"];

        // With no dates given, the range runs from midnight at the start of yesterday up to the
        // current second. The filled-in values are also echoed into the pager links.
        if (string.IsNullOrEmpty(starttime) )
        {
            starttime = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd")+ " 00:00:00";
        }
        strwhere += " and createTime>='" + SqlSafe(starttime) + "'";  
        if (string.IsNullOrEmpty(endtime))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
        strwhere += " and createTime<='" + SqlSafe(endtime) + "'";  

        
        string strfield = "*";
        string strorder = "order by id desc";
        VoucherBLL bll = new VoucherBLL();
       
         // A missing or non-numeric page parameter falls back to page 1.
         PageIndex = DataConverter.StrToInt(Request["page"], 1);

         // total receives the full match count, not just this page's rows.
         List<Voucher> ulist = bll.GetPageList(pageSize, PageIndex, strwhere, strfield, out total, strorder);
        #endregion
        #region 构造结果数据

        // Every user is loaded once so account names can be looked up per row without a query per
        // record.
        if (ulist != null && ulist.Count > 0) {
            //得到所有的用户
            List<Model.user> ui  = new UserBLL().GetModelList(" 1=1 ");
            //构造账号dictionary
            Dictionary<int, string> uaccountdic = getuseraccountdic(ui);

            foreach (Voucher  model in ulist) {

                // ismms 1 and 2 get their own labels; every other value falls back to the first
                // label.
                string ismmsname = "短信";
                if (model.ismms == 1) {
                    ismmsname = "彩信";
                }else if (model.ismms == 2)
                {
                    ismmsname = "语音";
                }

                string useraccount = "";
                string optuseraccount = "";
                string actoptuseraccount = "";
                // Ids not found in the dictionary render as empty cells rather than failing.
                if (uaccountdic.ContainsKey(model.userid)) {
                    useraccount = uaccountdic[model.userid];
                }
                if (uaccountdic.ContainsKey(model.optuserid)) {
                    optuseraccount = uaccountdic[model.optuserid];
                }
                if (uaccountdic.ContainsKey(model.actoptuserid)) {
                    actoptuseraccount = uaccountdic[model.actoptuserid];
                }
                strhtml += "<TR>";
                strhtml += "<td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(useraccount) + "</td>";
                strhtml += "<td>" + HttpUtility.HtmlEncode(optuseraccount) + "</td>";
                strhtml += "<td>" + HttpUtility.HtmlEncode(actoptuseraccount) + "</td>";
                // Numeric and date values are written directly, while the text fields below go
                // through HtmlEncode.
                strhtml += "<td>" + model.voucher + "</td>";
                strhtml += "<td>" + model.remainpoint + "</td>";
                strhtml += "<td>" + model.createtime + "</td>";
                strhtml += "<td>" + ismmsname + "</td>";
                strhtml += "<td>" + HttpUtility.HtmlEncode(Convert.ToString(model.vouchertype)) + "</td>";
                strhtml += "<td>" + HttpUtility.HtmlEncode(Convert.ToString(model.remark)) + "</td>";
                strhtml += "</TR>";
            }

        } else {
            // colspan 9 matches the nine cells written for each data row.
            strhtml += "<TR><td colspan='9' style='padding-left:5px;'>暂无消费记录</td></TR>";
        }
        RecordCount = total;
        #endregion
        //分页
        #region 分页
        int pageIndex = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        // Carries every filter, including the filled-in default dates, so pager links repeat the
        // same search.
        string pageurl = "vouchertype=" + Server.UrlEncode(vouchertype) + "&company=" + Server.UrlEncode(company) + "&account=" + Server.UrlEncode(account) + "&starttime=" + Server.UrlEncode(starttime) + "&endtime=" + Server.UrlEncode(endtime) + "&ismms=" + Server.UrlEncode(ismms) + "&operaccount=" + Server.UrlEncode(operaccount) + "&vtype=" + Server.UrlEncode(Request["vtype"]);
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, pageIndex, PageIndex, pageurl, "", "", "条充值记录");
        #endregion
        return strhtml;
    }

    private static string SqlSafe(string value) {
        // Null passes through unchanged; otherwise each single quote is doubled for use inside a
        // quoted SQL literal.
        return value == null ? value : value.Replace("'", "''");
    }

    
    /// <summary>
    /// 传入用户列表返回用户姓名字典  ，用户id，用户姓名，，。。
    /// </summary>
    /// <param name="ulist"></param>
    /// <returns></returns>
    public Dictionary<int, string> getUserdic(List<Model.user> ulist) {
        // A null or empty list yields an empty dictionary; if user ids repeat, the last user wins.
        Dictionary<int, string> udic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0) {
            foreach (user uu in ulist) {
                udic[uu.userid] = uu.realname;
            }
        }


        return udic;
    }
    /// <summary>
    /// 传入用户列表返回 账号字典  ，用户id，用户账号，，。。
    /// </summary>
    /// <param name="ulist"></param>
    /// <returns></returns>
    public Dictionary<int, string> getuseraccountdic(List<Model.user> ulist) {
        Dictionary<int, string> udic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0) {
            foreach (user uu in ulist) {
                // Same as getUserdic but maps to the account instead of the real name; getList
                // relies on it for three columns.
                udic[uu.userid] = uu.account;
            }
        }


        return udic;
    }
}
