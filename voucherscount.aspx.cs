/*
 * On first load, this page checks that a user is logged in and holds right 313, then builds a SQL
 * WHERE clause from the query parameters and the user's type. It passes that clause to
 * VoucherBLL.getVouchersCount and renders the returned per-user voucher statistics as HTML table
 * rows in ViewState["voucherList"]. getList reads the user set by Page_Load, so it must run after
 * it. The filter-backing properties are filled by getList, so after load they hold the values that
 * were actually used, including the default times.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Text;
using Model;
using System.Security.Cryptography;
using Common;
using BLL;

/// <summary>
/// Statistics page for voucher counts; it also needs session state because the login check, the
/// user and the channel flags come from Session.
/// </summary>
public class _voucherscount :Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// The logged-in user, set in Page_Load from Session["userinfo"]; getList reads its usertype
    /// and userid to scope the query.
    /// </summary>
    public Model.user u;

    string _vouchertype = "";
    string _ismms = "";
    string _account = "";
    string _pageStr = "";
    /// <summary>
    /// These hold Session["isSms"], Session["isMms"] and Session["isVms"]; the value "E" turns on
    /// that channel's four columns in getList.
    /// </summary>
    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }

    /// <summary>
    /// Exposes the context's profile cast to the typed DefaultProfile.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    /// <summary>
    /// Exposes the context's application instance cast to the typed global_asax class.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Everything runs only on the first GET; on postback the rows kept in ViewState are reused and
    /// no query runs.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object UserInfo = Session["userinfo"];
            // With no user in session, the request goes to session.aspx and nothing else runs.
            if (UserInfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // When Base's checkright rejects right 313, a script shows "no access permission",
            // sends the browser to Default.aspx and ends the response.
            if (checkright(313) == false)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            // These session keys must be present; a missing one throws on ToString.
            this.IsSms = Session["isSms"].ToString();
            this.IsMms = Session["isMms"].ToString();
            this.IsVms = Session["isVms"].ToString();
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            this.ViewState["voucherList"] = getList();
        }
    }

    /// <summary>
    /// Doubles single quotes so that a value can sit inside a quoted SQL literal; null becomes the
    /// empty string.
    /// </summary>
    private static string SqlEscape(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Builds the filter as plain text and returns concatenated table-row HTML, or one message row
    /// when nothing matches.
    /// </summary>
    public string getList()
    {
        string retValue = "";
        // The "1=1" start lets each later clause begin with "and" no matter which filters are
        // present.
        string str = " 1=1 and voucher<>0 ";
        // Business, service and manager users see only records operated by users whose tbl_user
        // businessuserid, serviceuserid or manageruserid equals their own id; finance users get no
        // scoping clause.
        if (u.usertype == UserType.business)
        {

            str = str + " and optuserid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {

        }
        else if (u.usertype == UserType.service)
        {

            str = str + " and optuserid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            str = str + " and optuserid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            // charindex(...)>0 matches accounts that contain the given text anywhere, the same way
            // the LIKE '%...%' on operaccount does.
            str = str + " and userid in (select userid from tbl_user where charindex('" + SqlEscape(account) + "',account)>0)";

        }

        operaccount = Request["operaccount"];
        if (!string.IsNullOrEmpty(operaccount))
        {
            str = str + " and optuserid in (select userid from tbl_user where account like '%" + SqlEscape(operaccount) + "%')";
        }

        company = Request["company"];

        if (!string.IsNullOrEmpty(company))
        {
            str = str + " and userid in (select userid from tbl_user where charindex('" + SqlEscape(company) + "',company)>0)";

        }
        vouchertype = Request["vouchertype"];
        if (!string.IsNullOrEmpty(vouchertype))
        {

            str = str + " and vouchertype='" + SqlEscape(vouchertype) + "'";
        }
        ismms = Request["ismms"];
        if (!string.IsNullOrEmpty(ismms))
        {

            str = str + " and ismms='" + SqlEscape(ismms) + "'";
        }
        starttime = Request["starttime"];
        endtime = Request["endtime"];
       
        // With no starttime given, the range starts at today's 00:00:00; with no endtime, it ends
        // at the current time, so a bare request shows today's records so far.
        if (string.IsNullOrEmpty(starttime))
        {

            starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
        }
        str = str + " and createTime>='" + SqlEscape(starttime) + "'";
        if (string.IsNullOrEmpty(endtime))
        {

            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
        str = str + " and createTime<='" + SqlEscape(endtime) + "'";
 
        // In SQL, AND binds tighter than OR, so the whole chain above forms one branch. This
        // parenthesised branch adds the current user's own operated records under the same filters
        // apart from the user-type scope. For a business user with id 7, rows match when their
        // operator belongs to user 7, or when the operator is user 7.
        str += "  or (optuserid=" + u.userid + " and voucher<>0";

        if (!string.IsNullOrEmpty(vouchertype))
        {

            str = str + " and vouchertype='" + SqlEscape(vouchertype) + "'";
        }
        if (!string.IsNullOrEmpty(company))
        {
            str = str + " and userid in (select userid from tbl_user where charindex('" + SqlEscape(company) + "',company)>0)";
        }
        if (!string.IsNullOrEmpty(ismms))
        {

            str = str + " and ismms='" + SqlEscape(ismms) + "'";
        }
        if (!string.IsNullOrEmpty(account))
        {
            str = str + " and userid in (select userid from tbl_user where charindex('" + SqlEscape(account) + "',account)>0)";

        }

        if (!string.IsNullOrEmpty(operaccount))
        {
            str = str + " and optuserid in (select userid from tbl_user where account like '%" + SqlEscape(operaccount) + "%')";
        }
        str = str + " and createTime>='" + SqlEscape(starttime) + "'";
        str = str + " and createTime<='" + SqlEscape(endtime) + "')";
        string strField = "";
        string strOrder = "userid";
        VoucherBLL bll = new VoucherBLL();



        // Reads the page number with 1 passed as the fallback; the query call below takes no page
        // argument.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        List<Model.vouchersstatis> statisList = bll.getVouchersCount(str, strField, strOrder);
        if (statisList != null && statisList.Count > 0)
        {
            // Loads every user so that statistic rows can show account names instead of ids.
            List<Model.user> Ulists = new BLL.UserBLL().GetModelList("");

            Dictionary<int, string> dictUser = getuseraccountdic(Ulists);
            foreach (Model.vouchersstatis v in statisList)
            {
                string vuser = "";
                // A statistic whose userid has no matching user gets no row at all.
                if (dictUser.ContainsKey(v.userid))
                {
                    vuser = dictUser[v.userid];
                    retValue += "<TR><td style='padding-left:5px;'>" + vuser + "</td>";
                    if (IsSms == "E")
                    {
                        // Math.Abs shows each amount as a magnitude, so a stored -50 is rendered
                        // as 50.
                        retValue += "<td>" + Math.Abs(v.smsrechargvoucher) + "</td><td>" + Math.Abs(v.smsconsumvoucher) + "</td><td>" + Math.Abs(v.smschargebackvoucher) + "</td><td>" + Math.Abs(v.smsfailurereturnvoucher) + "</td>";

                    }
                    if (IsMms == "E")
                    {
                        retValue += "<td>" + Math.Abs(v.mmsrechargvoucher) + "</td><td>" + Math.Abs(v.mmsconsumvoucher) + "</td><td>" + Math.Abs(v.mmschargebackvoucher) + "</td><td>" + Math.Abs(v.mmsfailurereturnvoucher) + "</td>";
                    }
                    if (IsVms == "E")
                    {
                        retValue += "<td>" + Math.Abs(v.vmsrechargvoucher) + "</td><td>" + Math.Abs(v.vmsconsumvoucher) + "</td><td>" + Math.Abs(v.vmschargebackvoucher) + "</td><td>" + Math.Abs(v.vmsfailurereturnvoucher) + "</td>";

                    }
                    retValue += "</TR>";
                }
            }

        }
        else
        {
            // The "no consumption statistics records" message spans nine columns.
            retValue += "<TR><td colspan='9' style='padding-left:5px;'>暂无消费统计记录</td></TR>";


        }


        return retValue;
    }
    /// <summary>
    /// Maps userid to realname; with duplicate ids the later user wins, and a null or empty list
    /// gives an empty dictionary.
    /// </summary>
    public Dictionary<int, string> getUserdic(List<Model.user> ulist)
    {
        Dictionary<int, string> usertypedic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user u in ulist)
            {

                usertypedic[u.userid] = u.realname;
            }

        }

        return usertypedic;
    }
    /// <summary>
    /// Same shape as getUserdic but maps userid to account, which getList uses for the first
    /// column.
    /// </summary>
    public Dictionary<int, string> getuseraccountdic(List<Model.user> ulist)
    {
        Dictionary<int, string> usertypedic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user u in ulist)
            {

                usertypedic[u.userid] = u.account;
            }

        }

        return usertypedic;
    }
    private int pageIndex = 1;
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
    private int recordCount = 0;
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

    /// <summary>
    /// Hold the time bounds after getList fills in any defaults, so they reflect the range that was
    /// actually queried.
    /// </summary>
    private string _starttime;
    private string _endtime;
    public string starttime
    {
        get
        {
            return _starttime;
        }
        set
        {
            _starttime = value;
        }
    }
    public string endtime
    {
        get
        {
            return _endtime;
        }
        set
        {
            _endtime = value;
        }
    }
    public string vouchertype
    {
        get
        {
            return _vouchertype;
        }
        set
        {
            _vouchertype = value;
        }
    }
    public string ismms
    {
        get
        {
            return _ismms;
        }
        set
        {
            _ismms = value;
        }
    }

    private string _company;
    public string company
    {
        get
        {
            return _company;
        }
        set
        {
            _company = value;
        }
    }

    public string account
    {
        get
        {
            return _account;
        }
        set
        {
            _account = value;
        }
    }
    public string pageStr
    {
        get
        {
            return _pageStr;
        }
        set
        {
            _pageStr = value;
        }
    }

    private string _operaccount = null;
    public string operaccount
    {
        get
        {
            return _operaccount;
        }
        set
        {
            _operaccount = value;
        }
    }
}
