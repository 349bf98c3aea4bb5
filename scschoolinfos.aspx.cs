/*
 * Shows a paged list of campus records on first load, and deletes one when the request asks for
 * it. Page_Load needs a user object in session, runs a request check, and for action=del lets only
 * users whose issub is 1 call deleteDatas, which always ends the response. Otherwise getList
 * builds the table rows into ViewState["datasList"] and sets PageIndex, RecordCount and pageStr.
 * The user field u is set in Page_Load and read by deleteDatas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Common;
using Model;

public class _scschoolinfos : Base, System.Web.SessionState.IRequiresSessionState
{
    public user u;
    /// <summary>
    /// Rows per page for both the data query and the pager markup.
    /// </summary>
    private int pageSize = 50;
    private int pageIndex = 1;
    private int recordCount = 0;
    /// <summary>
    /// Exposed only through ParmMap.
    /// </summary>
    IDictionary map = new Dictionary<string, string>();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object user = Session["userinfo"];
            if (user == null)
            {
                // Server.Transfer ends the current request, so the lines below it run only when a
                // user is in session.
                Server.Transfer("../session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();


            u = (Model.user)Session["userinfo"];
            // On a null user, the page writes a script that alerts and sends the browser to the
            // home page, then ends the response.
            if (u == null)
            {

                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "../Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }

            string action = Request["action"];
            if (string.IsNullOrEmpty(action)) action = "";
            // Only users with issub equal to 1 may delete; any other user gets the same
            // alert-and-redirect response.
            if (action.Equals("del"))
            {
                if (u.issub != 1)
                {
                    StringBuilder rets = new StringBuilder();
                    rets.Append("<script language='javascript' defer>");
                    rets.AppendFormat("alert('{0}');", "无访问权限");
                    rets.AppendFormat("location.href='{0}'", "../Default.aspx");
                    rets.Append("</script>");
                    Response.Write(rets.ToString());
                    Response.End();
                }
                // Both branches of deleteDatas end the response, so the list below is not built
                // after a delete.
                deleteDatas(Request["id"]);
            }
            ViewState["datasList"] = getList();
        }
    }

    public string getList()
    {
        StringBuilder sb = new StringBuilder();
        StringBuilder warp = new StringBuilder();
        // " 1=1 " lets each filter be appended as " and ...".
        sb.Append(" 1=1 ");
        warp.Append("");
        int totalCount = 0;
        var name = Request["scname"];
        if (!string.IsNullOrEmpty(name))
        {
            // Single quotes are doubled so the name stays inside the SQL string literal, e.g.
            // O'Neil becomes O''Neil.
            sb.Append(" and scname like '%" + name.Replace("'", "''") + "%' ");
        }
        string fields = "*";
        string orderby = "order by id desc";
        var billll = new BLL.TblExScschoolinfosBLL();
        // The page number comes from the query, with 1 as the fallback value.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        // Fetches page PageIndex with up to 50 rows, newest id first, and returns the full match
        // count through totalCount.
        List<Model.TblExScschoolinfos> recordList = billll.GetPageList(pageSize, PageIndex, sb.ToString(), fields, out totalCount, orderby);
        if (recordList != null && recordList.Count > 0)
        {
            foreach (var item in recordList)
            {
                warp.Append("<TR>");
                warp.Append("<td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(item.scnos) + "</td>");
                warp.Append("<td>" + HttpUtility.HtmlEncode(item.scname) + "</td>");
                warp.Append("<td>");
                warp.Append("<a href='#' onclick='deletes(" + item.id + ")'>删除</a> ");
                warp.Append("| <a href='scschoolinfosedit.aspx?id=" + item.id + "'>编辑</a>  ");
                warp.Append("</td>");
                warp.Append("</TR>");
            }
        }
        else
        {
            // An empty result still yields one row, so the table is never blank.
            warp.Append("<TR><td colspan='11' style='padding-left:5px;'>暂无校区</td></TR>");
        }
        RecordCount = totalCount;
        int page = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);

        // The scname filter is passed into the pager so page links keep the same search.
        pageStr = MyPage.PageShow(pageSize, RecordCount, page, PageIndex, "scname=" + name, "", "", "个校区信息");
        return warp.ToString();
    }



    public void deleteDatas(string id)
    {
        Model.TblExScschoolinfos model = new Model.TblExScschoolinfos();
        // The key is read from the request again; a value that is not an integer makes int.Parse
        // throw.
        int pk = int.Parse(Request["id"]);

        var bll = new BLL.TblExScschoolinfosBLL();
        // A result above zero counts as success; each outcome is logged with the user's name, id
        // and IP before the response ends.
        int result = bll.Delete(pk);

        if (result > 0)
        {
            Session["userinfo"] = u;
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "删除校区" + pk + "信息成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('删除校区成功');location.href='scschoolinfos.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "删除校区" + pk + "信息失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            // On failure the browser goes back one page instead of reloading the list.
            Response.Write("<script type='text/javascript'>alert('删除校区失败');history.go(-1);</script>");
            Response.End();
        }
    }


    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    #region 成员变量
    /// <summary>
    /// 记录数
    /// </summary>
    public int RecordCount
    {

        get { return recordCount; }
        set { recordCount = value; }

    }
    string _pageStr = "";
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    public IDictionary ParmMap
    {
        get { return map; }
        set { map = value; }
    }
    private string _scname;
    public string scname
    {
        get { return _scname; }
        set { _scname = value; }
    }
    private string _scnos;
    public string scnos
    {
        get { return _scnos; }
        set { _scnos = value; }
    }
    private string _scdesc;
    public string scdesc
    {
        get { return _scdesc; }
        set { _scdesc = value; }
    }
    #endregion 成员变量
}
