/*
 * Renders a paged admin table of region records and deletes one region when the request asks for
 * it. On the first request only, Page_Load checks for a logged-in session and right 2113, runs any
 * deletion, and then stores the table rows that getList builds in ViewState. Deleting a region
 * also removes pooled numbers tied to it and writes a log entry. getList fetches thirty records
 * per page, newest id first, and sets RecordCount and PageStr for the pager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Common;
using Model;
using BLL;
using SQLServerDAL;

public partial class numbercity : Common.Base
{
    /// <summary>
    /// Set only on the first request from the session user; delete reads it for the log entry.
    /// </summary>
    public user u;
    int _pageSize = 30;
    private int _pageIndex = 1;
    private int _recordCount = 0;
    private string _pageStr = "";
    private System.Collections.IDictionary _parmmap = new System.Collections.Generic.Dictionary<string, string>();
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            if (Session["userinfo"] == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            if (!checkright(2113))
            {
                StringBuilder strb = new StringBuilder();
                strb.Append("<script language='javascript' defer>");
                strb.AppendFormat("alert('{0}');", "无访问权限");
                strb.AppendFormat("location.href='{0}'", "Default.aspx");
                strb.Append("</script>");
                Response.Write(strb.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            // The user is read before a possible delete, because delete needs u for its log.
            u = (user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("del"))
            {
                // int.Parse throws if the id parameter is missing or not numeric.
                delete(int.Parse(Request["id"]));
            }
            // Stores the rendered HTML rows, not the records, so postbacks reuse the markup
            // without querying again.
            ViewState["list"] = getList();
        }
    }
    public int PageIndex
    {
        get { return _pageIndex; }
        set { _pageIndex = value; }
    }
    public int RecordCount
    {
        get { return _recordCount; }
        set { _recordCount = value; }
    }
    public string PageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    public IDictionary ParmMap
    {
        get { return _parmmap; }
        set { _parmmap = value; }
    }
    public void delete(int id)
    {
        // Loaded before the delete so the region's name can still be logged once the row is gone.
        NumberCity ncity = new NumberCityDao().GetModel(id);
        new NumberCityBLL().Delete(id);
        NumberDepositoryBLL ndb = new NumberDepositoryBLL();
        // Removes pooled numbers whose city, area or park column holds this id, so numbers under a
        // deleted region do not stay assigned to it.
        ndb.Delete(string.Format("city={0} or area={0} or park={0}", id));
        Log l = new Log();
        l.ip = Utils.GetIp();
        l.content = u.realname + "删除地区" + ncity.Name + "成功";
        l.userid = u.userid;
        new LogBLL().Add(l);
    }
    public string getList()
    {
        int totalItem = 0;
        string str = "";
        string where = " 1=1 ";
        string fileds = "*";
        string orderby = "order by id desc";
        NumberCityBLL bll = new NumberCityBLL();
        // The page parameter is converted with 1 as its fallback.
        _pageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model.NumberCity> list = bll.GetPageList(_pageSize, _pageIndex, where, fileds, out totalItem, orderby);
        if (list != null && list.Count > 0)
        {
            string pname;
            foreach (Model.NumberCity m in list)
            {
                pname = "";
                // A ParentId of zero or less leaves the parent column blank; otherwise each row
                // costs one more lookup for its parent's name.
                if (m.ParentId > 0)
                {
                    Model.NumberCity parent = bll.GetModel(m.ParentId);
                    if (parent != null)
                    {
                        pname = parent.Name;
                    }
                }
                // Names are HTML-encoded, while ids go into the links and the del() call as plain
                // integers.
                str += "<TR><td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(m.Name) + "</td><td>" + HttpUtility.HtmlEncode(pname) + "</td><td>"
                                + "<a href='numbercityedit.aspx?id=" + m.Id + "'>修改</a>  "
                                + "<a onclick='del(" + m.Id + ");return false;' href='#'>删除</a>  "
                                + "";
            }
            str += "</td></TR>";
        }
        else
        {
            str += "<tr><td colspan='9' style='padding-left:5px;'>暂无城市</td></TR>";

        }
        RecordCount = totalItem;
        int curpagenum = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);

        // Builds the pager markup from the total count; for example, 65 records at 30 per page
        // give three pages.
        PageStr = MyPage.PageShow(_pageSize, RecordCount, curpagenum, PageIndex, "", "", "", "个城市");
        return str;
    }
}
