/*
 * Lists, adds and deletes blacklisted mobile numbers for the logged-in user. On a non-postback
 * request, Page_Load checks the session user and right 63. It then runs the action named in the
 * request, either "delcheck" or "addblacks". Last, getList builds the table rows into
 * ViewState["smsList"]. getList also sets RecordCount and pageStr for the pager. addblacks and
 * deleteSms read u, so Page_Load must assign it before calling them.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;
using Common;
using System.Text;
using System.Collections.Generic;

public partial class blackphones : Common.Base
{
    /// <summary>
    /// Rows per page, passed both to GetPageList and to PageShow so the rows and the pager agree.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;

    public int PageIndex
    {
        set { pageIndex = value; }
        get { return pageIndex; }
    }

    private int recordCount = 0;
    public int RecordCount
    {
        set { recordCount = value; }
        get { return recordCount; }
    }

    #region 远程分页
    private string _pageStr = "";
    public string pageStr
    {
        set { _pageStr = value; }
        get { return _pageStr; }
    }
    #endregion

    public user u;

    private string _blackphonees = "";

    public string blackphonees
    {
        set { _blackphonees = value; }
        get { return _blackphonees; }
    }

    private string _mobiles = "";

    public string mobiles
    {
        set { _mobiles = value; }
        get { return _mobiles; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip the checks, actions and listing alike.
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                // Server.Transfer ends the current request, so nothing below runs when the session
                // has no user.
                Server.Transfer("session.aspx");
                Response.End();
            }

            // Without right 63 the browser gets a script that alerts and redirects to
            // Default.aspx, and Response.End stops the page before any action runs.
            if (!checkright(63))
            {
                StringBuilder Builder = new StringBuilder();
                Builder.Append("<script language='javascript' defer>");
                Builder.AppendFormat("alert('{0}');", "无访问权限");
                Builder.AppendFormat("location.href='{0}'", "Default.aspx");
                Builder.Append("</script>");
                Response.Write(Builder.ToString());
                Response.End();
            }

            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            // A missing action becomes empty so the Equals calls below cannot throw.
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("delcheck"))
            {
                deleteSms(Request["ids"]);
            }
            else if (action.Equals("addblacks"))
            {
                addblacks();
            }

            // Building the list after the action makes an add or delete show up in the same
            // response.
            ViewState["smsList"] = getList();
        }
    }


    public string getList()
    {
        string list = "";
        // " 1=1 " lets optional filters be appended with " and ...".
        string strWhere = " 1=1 ";
        int count = 0;
        string field;
        string order;
        field = "*";
        order = "order by mobile desc";
        blackphoneBLL bll = new blackphoneBLL();

        // The page number comes from the query string, with 1 passed as the fallback.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);

        mobiles = Request["mobiles"];
        if (!string.IsNullOrEmpty(mobiles))
        {
            // Single quotes are doubled to keep the search text inside the SQL string, so "13'9"
            // becomes "13''9".
            strWhere += " and mobile like '%" + mobiles.Replace("'", "''") + "%'";
        }
        List<blackphone> blackphones = bll.GetPageList(pageSize, PageIndex, strWhere, field, out count, order);
        if (blackphones != null && blackphones.Count > 0)
        {
            foreach (blackphone n in blackphones)
            {
                // The checkbox value and the delete link both carry the mobile number itself, so
                // deleteSms deletes by number.
                list += "<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + n.mobile + "' />" + n.mobile + "</div></td><td style='width:60px;padding-left:10px;'><a href='blackphones.aspx?action=delcheck&ids=" + n.mobile + "'>删除</a></td></TR>";
            }
        }
        else
        {
            list += "<TR><td colspan='4' style='padding-left:5px;'>暂无单个号码黑名单</td></TR>";
        }
        RecordCount = count;

        int cPageIndex = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // The "mobiles=" parameter is carried into the pager links so the search filter survives
        // paging.
        pageStr = MyPage.PageShow(pageSize, RecordCount, cPageIndex, PageIndex, "mobiles=" + mobiles, "", "", "个信息");

        return list;
    }


    public void addblacks()
    {
        blackphone model = new blackphone();
        // Nothing is stored or logged unless the value is present and passes IsMobile.
        if (!string.IsNullOrEmpty(Request["blackphonees"]) && DataValidate.IsMobile(Request["blackphonees"]))
        {
            model.mobile = Request["blackphonees"];
            new BLL.blackphoneBLL().Add(model);

            Log l = new Log();
            l.ip = Utils.GetIp();
            l.content = "添加号码黑名单" + blackphonees;
            l.userid = u.userid;
            new BLL.LogBLL().Add(l);
        }
    }

    public void deleteSms(string id)
    {
        // The log entry is written before any delete, even when no ids are given.
        Log l = new Log();
        l.ip = Utils.GetIp();
        l.content = "删除号码黑名单" + id;
        l.userid = u.userid;
        new BLL.LogBLL().Add(l);

        List<string> quoted = new List<string>();
        // Ids are split on commas and blank parts are dropped, so "138, ,139" becomes '138','139'.
        // If no parts remain, no delete statement runs.
        foreach (string part in (id ?? "").Split(','))
        {
            string p = part.Trim();
            if (p.Length > 0)
            {
                quoted.Add("'" + p.Replace("'", "''") + "'");
            }
        }
        if (quoted.Count > 0)
        {
            DbHelperSQL.ExecuteSql("delete from tbl_blackphone where mobile in(" + string.Join(",", quoted.ToArray()) + ")");
        }
    }
}
