/*
 * Renders a paged HTML table of reply messages from tbl_mo_log for the logged-in user, and lets
 * that user add a sender's number to their blacklist. On the first GET, Page_Load checks the
 * session user and the menu right, runs insertintoblacks when action is "blacks", and stores the
 * markup from getList in ViewState. getList builds a SQL where clause from the user type and from
 * the mobile, account, starttime and endtime request values, then fetches one page and fills param
 * and pageStr. insertintoblacks updates the comma-separated blacklist, writes a log entry and
 * redirects back using the query packed into cylaniastr.
 */
using System;
using System.Text;
using Common;
using System.Data;
using Model;
using System.Collections.Generic;
using BLL;
using System.Web;

/// <summary>
///回访记录
/// </summary>
public class calltasknew : Base
{
    /// <summary>
    /// Session user, set in Page_Load before getList or insertintoblacks runs; both dereference it,
    /// so it must be assigned first.
    /// </summary>
    public user u;
    /// <summary>
    /// Rows per page, passed both to the data query and to the pager so they agree on page
    /// boundaries.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    private int recordCount;
    private string _month = "";
    /// <summary>
    /// Query string for the current filters and page, with "=" replaced by "rw10" and "&amp;" by
    /// "lornenix" and prefixed with "cylaniastr=", so it can travel as a single parameter value.
    /// </summary>
    public string param
    {
        get { return _param; }
        set { _param = value; }
    }
    private string _param;
    public string year
    {
        get { return _year; }
        set { _year = value; }
    }
    private string _year;
    public string month
    {
        get { return _month; }
        set { _month = value; }
    }
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    private string _endtime = "";
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    private string _starttime = "";
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    private string _account = "";
    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }
    private string _mobile = "";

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
    private string _pageStr = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // All work happens only on the initial request; a postback renders whatever ViewState
        // already holds.
        if (!IsPostBack)
        {
            #region 判断session是否存在，不存在，页面跳转
            // Server.Transfer ends the current request, so nothing below runs without a session
            // user.
            if (Session["userinfo"] == null)
            {
                this.Server.Transfer("session.aspx");
                Response.End();
            }
            #endregion
            #region 判断用户是否有权限
            // Without the right, the page writes an alert script that redirects to Default.aspx,
            // and Response.End stops the rest of the load.
            if (!checkright((int)EnumManager.MenuTypes.回复查询))
            {
                StringBuilder sbScript = new StringBuilder();
                sbScript.Append("<script language='javascript' defer>");
                sbScript.AppendFormat("alert('{0}');", "无访问权限");
                sbScript.AppendFormat("location.href='{0}'", "Default.aspx");
                sbScript.Append("</script>");
                Response.Write(sbScript.ToString());
                Response.End();
            }
            #endregion
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            // A null action is turned into an empty string so the Equals call below cannot throw.
            string action = Request["action"];//获取类别，此处如果是加入黑名单，判断一下
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // insertintoblacks always ends the response with a redirect script, so on this path
            // getList is never reached.
            if (action.Equals("blacks")) { insertintoblacks(); }
            ViewState["taskList"] = getList();
        }
    }

    //获取列表
    public string getList()
    {
        string listTask = "";
        // The " 1=1 " base lets every later filter be appended uniformly with " and ...".
        string where = " 1=1 ";
        // Passed by ref to GetPagenewList, which sets it to the value kept as RecordCount (the
        // total the pager uses), despite its name.
        int oldPageIndex = 0;
        //如果不是管理员，根据当前用户的userid组装条件
        #region 获取顶级用户
        if (u.usertype == UserType.business)
        {
            where += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
        }
        else if (u.usertype == UserType.service)
        {
            where += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            where += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        #endregion

        //组装查询条件
        #region 组装查询条件
        mobile = Request["mobile"];
        // Single quotes are doubled so the value stays inside its SQL string literal; for example,
        // O'Neil becomes O''Neil.
        if (!string.IsNullOrEmpty(mobile))
        {
            where += " and Mobile like '%" + mobile.Replace("'", "''") + "%'";
        }
        account = Request["account"];
        UserBLL userbll = new UserBLL();
        // The account filter text comes from UserBLL.GetUsers and is appended to the where clause
        // as returned.
        if (!string.IsNullOrEmpty(account))
        {
            where += userbll.GetUsers(" account = '" + account.Replace("'", "''") + "' and isdelete = 0 ");
        }
        #endregion

        string fields = "*";  //要显示的字段，逗号分隔开
        string _orderBy = "order by DeliverTime desc";
        CallBLL bll = new CallBLL();
        // A missing or non-numeric page value falls back to 1, the default passed in.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        starttime = Request["starttime"];
        endtime = Request["endtime"];
        // Both dates are compared as strings against DeliverTime, and either one may be given
        // alone.
        if (!string.IsNullOrEmpty(starttime))
        {
            where += " and DeliverTime>='" + starttime.Replace("'", "''") + "'";
        }
        if (!string.IsNullOrEmpty(endtime))
        {
            where += " and DeliverTime<='" + endtime.Replace("'", "''") + "'";
        }
        List<callnew> listCall = bll.GetPagenewList(pageSize, PageIndex, where, fields, ref oldPageIndex, _orderBy, "tbl_mo_log");
        RecordCount = oldPageIndex;
        int mypage = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        param = "mobile=" + mobile + "&account=" + account + "&endtime=" + endtime + "&starttime=" + starttime + "&month=" + month + "&year=" + year + "&page=" + mypage;
        // For example, mobile=138 and account=a give
        // "cylaniastr=mobilerw10138lornenixaccountrw10a..."; insertintoblacks reverses both
        // replacements to rebuild the redirect URL.
        param = "cylaniastr=" + param.Replace("=", "rw10").Replace("&", "lornenix");
        if (listCall != null && listCall.Count > 0)
        {
            // All interfaces are loaded once per page, so the name lookup below runs in memory for
            // each row.
            List<Interface> listI = new InterfaceBLL().GetModelList("");
            foreach (callnew call in listCall)
            {
                string interfalceName = "";
                // The loop keeps the last matching interface; if none matches, the cell stays
                // empty.
                foreach (Interface i in listI)
                {
                    if (i.interfaceID == call.InterfaceID)
                    {
                        interfalceName = i.interfaceName;
                    }
                }
                // Mobile and Content are HTML-encoded, and the mobile in the link and onclick is
                // URL- or JavaScript-encoded before attribute encoding, because message data goes
                // straight into markup.
                listTask += "<TR><td style='padding-left:5px;'>" + call.ExtNo + "</td><td>" + interfalceName + "</td><td>" + HttpUtility.HtmlEncode(call.Mobile) + "</td><td width='240'><div style='width:230px;word-break:break-all;line-height:20px;word-wrap:break-word;'>" + HttpUtility.HtmlEncode(call.Content) + "</div></td><td>" + call.DeliverTime + "</td><td><a target='leftFrame' href='send.aspx?tel=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(call.Mobile)) + "'>回短信</a>|<a target='leftFrame' href='#' onclick=\"insertintoblack('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(call.Mobile)) + "')\">加入黑名单</a></td></TR>";

            }
        }
        else
        {
            // Spans all seven columns so the empty message fills the table width.
            listTask += "<TR><td colspan='7' style='padding-left:5px;'>暂无任务</td></TR>";
        }
        // The pager receives the plain filter string rather than the packed param; a null result
        // becomes an empty string.
        pageStr = MyPage.PageShow(pageSize, RecordCount, mypage, PageIndex, "mobile=" + mobile + "&account=" + account + "&endtime=" + endtime + "&starttime=" + starttime + "&month=" + month + "&year=" + year + "", "", "", "个回复短信") ?? "";
        return listTask;
    }

    /// <summary>
    /// 点击加入黑名单
    /// </summary>
    public void insertintoblacks()
    {
        BlackBLL bll = new BlackBLL();
        // Loads the blacklist record for the current user; its mobile field holds every blocked
        // number as one comma-separated string.
        Model.black model = bll.GetModel(u.userid);
        string blacks = model.mobile;
        string phone = Request["mobile"];
        if (!string.IsNullOrEmpty(phone) && DataValidate.IsMobile(phone))
        {
            if (string.IsNullOrEmpty(blacks))
            {
                blacks = phone;
            }
            else
            {
                // A number is appended only if it does not already appear anywhere in the list as
                // a substring.
                if (blacks.IndexOf(phone) == -1)
                {
                    blacks = blacks + "," + phone;
                }
            }
        }
        model.mobile = blacks;
        // Invalid or missing numbers skip the update and yield 0, so they take the failure branch
        // and are still logged.
        int result = (!string.IsNullOrEmpty(phone) && DataValidate.IsMobile(phone)) ? bll.update(model) : 0;
        if (result > 0)//成功
        {
            Model.Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = "直接从回复中加入号码进黑名单成功 mobile=" + phone;
            log.userid = u.userid;
            new LogBLL().Add(log);
            StringBuilder sbScript = new StringBuilder();
            sbScript.Append("<script language='javascript' defer>");
            sbScript.AppendFormat("alert('{0}');", "号码加入黑名单成功");
            // Rebuilds the original list query from cylaniastr, so after the alert the user
            // returns to the same filters and page.
            sbScript.AppendFormat("location.href='{0}'", HttpUtility.JavaScriptStringEncode("calltasknew.aspx?"+(Request["cylaniastr"] ?? "").Replace("rw10", "=").Replace("lornenix", "&")));
            sbScript.Append("</script>");
            Response.Write(sbScript.ToString());
            Response.End();
        }
        else//失败
        {
            Model.Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = "直接从回复中加入号码进黑名单失败 mobile=" + phone;
            log.userid = u.userid;
            new LogBLL().Add(log);
            StringBuilder sbScript = new StringBuilder();
            sbScript.Append("<script language='javascript' defer>");
            sbScript.AppendFormat("alert('{0}');", "号码加入黑名单失败");
            sbScript.AppendFormat("location.href='{0}'", HttpUtility.JavaScriptStringEncode("calltasknew.aspx?" + (Request["cylaniastr"] ?? "").Replace("rw10", "=").Replace("lornenix", "&")));
            sbScript.Append("</script>");
            Response.Write(sbScript.ToString());
            Response.End();
        }
    }
    
    /// <summary>
    /// 获取当前用户用户名
    /// </summary>
    /// <returns></returns>
    private string getUser()
    {
        string nselected = Request["userid"];
        if (string.IsNullOrEmpty(nselected)) { nselected = ""; };
        // Lists the user together with any user whose parentuserid is this user.
        string where = " (userid=" + u.userid + " or parentuserid=" + u.userid + ")";
        UserBLL ubll = new UserBLL();
        string result = "<option value=''>全部</option>";
        DataSet ds = ubll.GetList(where);
        // A null DataSet or one with no tables gives a single placeholder option instead of the
        // "全部" entry.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        else
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Compares the text of userid with the request's userid so that the previously
                // chosen option is marked as selected.
                if (nselected.Equals(dr["userid"].ToString()))
                {
                    result += "<option value=\"" + dr["userid"] + "\" selected='selected'>" + HttpUtility.HtmlEncode(dr["realname"].ToString()) + "</option>";
                }
                else
                {
                    result += "<option value=\"" + dr["userid"] + "\">" + HttpUtility.HtmlEncode(dr["realname"].ToString()) + "</option>";
                }
            }
        }
        return result;
    }
}
