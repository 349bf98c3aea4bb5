/*
 * Builds an HTML table of per-user, per-interface SMS statistics for the page and stores it in
 * ViewState. Page_Load checks the session and a permission, loads the current user into u, then
 * calls getList. getList narrows the rows by the user's type, a date range and optional account or
 * company filters, and emits one row per statistic with merged name cells and a totals row. The
 * three dictionary helpers turn user and interface lists into id-to-text lookups for those cells.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;
using System.Collections.Generic;
public partial class _managerBFcount : Common.Base
{
    /// <summary>
    /// Logged-in user taken from the session in Page_Load; getList reads its usertype and userid,
    /// so it must be set before getList runs.
    /// </summary>
    public Model.user u;

    #region 查询条件（属性）
    #region 起始时间starttime
    /// <summary>
    /// The four query fields below are overwritten by getList with the request values, and the two
    /// dates are normalized to yyyy-MM-dd.
    /// </summary>
    private string _starttime;
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    #endregion
    #region 员工账号account
    private string _account;
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    #endregion
    #region 单位名称company
    private string _company;
    public string company
    {
        get { return _company; }
        set { _company = value; }
    }
    #endregion
    #region 结束时间endtime
    private string _endtime;
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    #endregion
    #endregion
    #region 页面初始化
    /// <summary>
    /// All work happens on the first request only; a postback leaves u unset and does not rebuild
    /// the table.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {


            #region session验证
            Object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            #endregion
            #region 权限验证

            if (!checkright(282))//账户统计菜单查看权限
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            #endregion
            //SQL防注入处理
            Common.DataSecurity.ProcessRequest();
            // Assigned only after the session and permission checks, so getList never runs without
            // a logged-in user.
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];

            if (string.IsNullOrEmpty(action)) { action = ""; }
            ViewState["countList"] = getList();
        }
    }
    #endregion

    /// <summary>
    /// Builds the WHERE text, fetches summed statistics grouped by userid and interfaceid, and
    /// returns table rows as one HTML string, or a single "no data" row when nothing matches.
    /// </summary>
    public string getList()
    {
        string result = "";
        string where = " 1=1 and userid in(select userid from tbl_user where usertype in (1,2,3,0,6)) ";

        BLL.UserBLL ubll = new BLL.UserBLL();
        //代理商登陆
        if (u.usertype == Common.UserType.business)
        {
            where += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        //客服登陆
        else if (u.usertype == Common.UserType.finance)
        {
        }
        //业务员登陆
        else if (u.usertype == Common.UserType.service)
        {
            where += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.manager)
        {
            where += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        starttime = Request["starttime"];
        endtime = Request["endtime"];
        DateTime startDate;
        DateTime endDate;
        // A missing or unparsable date falls back to today; a parsable one is re-emitted as
        // yyyy-MM-dd, so only that fixed format reaches the SQL text.
        if (string.IsNullOrEmpty(starttime) || !DateTime.TryParse(starttime, out startDate))
            starttime = DateTime.Now.ToString("yyyy-MM-dd");
        else
            starttime = startDate.ToString("yyyy-MM-dd");
        if (string.IsNullOrEmpty(endtime) || !DateTime.TryParse(endtime, out endDate))
            endtime = DateTime.Now.ToString("yyyy-MM-dd");
        else
            endtime = endDate.ToString("yyyy-MM-dd");

        where += " and StatTime>='" + starttime + " 00:00:00'";
        where += " and StatTime<='" + endtime + " 23:59:59'";

        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            where += ubll.GetUsers(" account = '" + account.Replace("'", "''") + "' and isdelete = 0 ");
        }
        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            where += ubll.GetUsers(" realname = '" + company.Replace("'", "''") + "' and isdelete = 0 ");
        }

        BLL.SmsTaskStatBLL bll = new BLL.SmsTaskStatBLL();
        List<Model.SmsTaskStat> list = bll.GetSumUserModelList(where, "userid,interfaceid");
        if (list != null && list.Count > 0)
        {
            // Every user and every interface is loaded once, so the per-row name lookups below are
            // dictionary reads instead of queries.
            List<Model.user> ulist = new BLL.UserBLL().GetModelList(" 1=1 ");
            List<Model.Interface> interfacelist = new BLL.InterfaceBLL().GetModelList("");
            Dictionary<int, string> udic = getUserDic(ulist);
            Dictionary<int, string> uName = getUsernameDic(ulist);
            Dictionary<int, string> interfacedic = getInterfaceDic(interfacelist);
            string account = "";
            string uname = "";
            int Count0Total = 0;
            int Count1Total = 0;
            int Count2Total = 0;
            int Count10Total = 0;
            int Count20Total = 0;
            int SubmitTotal = 0;
            int CountTotal = 0;
            int deductnumTotal = 0;
            int userid = 0;
            int rownum = 0;
            // userid tracks the current group and rownum the row's position within it. Rows for
            // users 5, 5, 7 give rownum 0, 1, 0, and the first row of user 5 gets rowspan 2.
            foreach (Model.SmsTaskStat model in list)
            {
                int rowspan = 0;
                if (userid != model.UserID)
                {
                    userid = model.UserID;
                    rownum = 0;
                }
                else
                {
                    rownum++;
                }
                // rowspan counts every row in the list with this userid, not just adjacent ones,
                // so merged cells line up only when a user's rows come one after another.
                foreach (Model.SmsTaskStat modelstep in list)
                {
                    if (userid == modelstep.UserID)
                        rowspan++;
                }
                SubmitTotal += model.SubmitTotal;
                if (udic.ContainsKey(model.UserID))
                {
                    // udic comes from getUserDic and holds account values; a missing id yields an
                    // empty cell.
                    uname = udic[model.UserID];
                }
                else
                {
                    uname = "";
                }

                if (uName.ContainsKey(model.UserID))
                {
                    // uName comes from getUsernameDic and holds realname values, shown in the
                    // second merged column.
                    account = uName[model.UserID];
                }
                else
                {
                    account = "";
                }


                string Interface = "";
                if (interfacedic.ContainsKey(model.InterfaceID))
                {
                    Interface = interfacedic[model.InterfaceID];
                }
                else { Interface = ""; }
                Count0Total += model.Count0;
                Count1Total += model.Count1;
                Count2Total += model.Count2;
                Count10Total += model.Count10;
                Count20Total += model.Count20;
                deductnumTotal += model.deductnum;
                CountTotal += model.CountTotal;
                result += "<TR>";
                // Name cells are written only on a group's first row; later rows rely on rowspan
                // to leave those columns merged.
                if (rownum == 0)
                {
                    result += "<td style='padding-left:5px;'  rowspan='" + rowspan + "'>" + HttpUtility.HtmlEncode(uname) + "</td><td rowspan='" + rowspan + "'>" + HttpUtility.HtmlEncode(account) + "</td>";
                }

                // The delivered column shows Count0 plus Count1; the totals row below repeats this
                // sum.
                result += "<td>" + HttpUtility.HtmlEncode(Interface) + "</td><td>" + model.SubmitTotal + "</td><td>" + model.CountTotal + "</td><td>" + (model.Count0 + model.Count1) + "</td><td>" + model.Count10 + "</td><td>" + model.Count2 + "</td><td>" + model.Count20 + "</td>";
                // The deduction column is added under the same permission in both data rows and
                // the totals row, keeping every row the same width.
                if (checkright(231))
                    result += "<td>" + model.deductnum + "</td>";
                result += "</TR>";
            }

            // colspan 3 spans the name, account and interface columns, so the totals line up under
            // the numeric columns.
            result += "<TR><td style='padding-left:5px;' colspan='3'>总计</td><td>" + SubmitTotal + "</td><td>" + CountTotal + "</td><td>" + (Count0Total + Count1Total) + "</td><td>" + Count10Total + "</td><td>" + Count2Total + "</td><td>" + Count20Total + "</td>";
            if (checkright(231))
                result += "<td>" + deductnumTotal + "</td>";
            result += "</TR>";
        }
        else
        {
            // colspan 10 covers the widest layout, which includes the deduction column.
            result += "<TR><td colspan='10' style='padding-left:5px;'>暂无数据</td></TR>";
        }
        return result;
    }
    /// <summary>
    /// 将user对象list转为键值对的字典集合
    /// </summary>
    /// <param name="ulist"></param>
    /// <returns></returns>
    private Dictionary<int, string> getUserDic(List<Model.user> ulist)
    {
        // Indexer assignment means a duplicate userid keeps the last account seen; a null or empty
        // list returns an empty dictionary.
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user umodel in ulist)
            {
                dic[umodel.userid] = umodel.account;
            }
        }
        return dic;
    }

    private Dictionary<int, string> getInterfaceDic(List<Model.Interface> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.Interface umodel in ulist)
            {
                // Maps interfaceID to interfaceName; for duplicate ids the later entry wins.
                dic[umodel.interfaceID] = umodel.interfaceName;
            }
        }
        return dic;
    }

    /// <summary>
    /// 将user对象list转为键值对的字典集合
    /// </summary>
    /// <param name="ulist"></param>
    /// <returns></returns>
    private Dictionary<int, string> getUsernameDic(List<Model.user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user umodel in ulist)
            {
                // Same as getUserDic, but the value is realname instead of account.
                dic[umodel.userid] = umodel.realname;
            }
        }
        return dic;
    }
}
