/*
 * Renders the signed-in user's SMS drafts as HTML table rows, thirty per page, and deletes a
 * single draft when asked through the query string. On first load, Page_Load checks for a session
 * user and right 14, handles an optional delete, and then stores getList's output in
 * ViewState["smsList"]. getList also fills RecordCount and pageStr as side effects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using Model;
using BLL;
using Common;

public partial class _draftinfo : Base
{
    /// <summary>
    /// Assigned only on first load inside Page_Load; deleteSms and getList read u.userid, so they
    /// must run after that assignment.
    /// </summary>
    public user u;
    /// <summary>
    /// Passed both to GetPageList and to PageShow, so the page size and the pager agree.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    private int recordCount;
    private string _pageStr = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object oUserInfo = Session["userinfo"];
            // Without a session user the request moves to session.aspx; the later cast of this
            // session value depends on it being present.
            if (oUserInfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            //检查权限
            if (!base.checkright(14))
            {
                // Without right 14, a script shows an alert and redirects, and Response.End stops
                // the rest of the page.
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            string action = Request["action"];
            // Turns a null action into an empty string so the Equals call below cannot throw.
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("del") && base.checkright(142))
            {
                int draftid = int.Parse(Request["draftid"]);
                int ownCount = 0;
                // Fetches at most one row matching both this user and the draftid; a draftid owned
                // by another user returns nothing, so nothing is deleted.
                List<_draft> own = new DraftBLL().GetPageList(1, 1, " 1=1 and userid=" + u.userid + " and draftid=" + draftid, "*", out ownCount, "order by draftid desc");
                if (own != null && own.Count > 0)
                {
                    deleteSms(draftid);
                }
            }
            // Runs after any delete, so the stored rows already leave out the deleted draft.
            ViewState["smsList"] = getList();
        }
    }

    public void deleteSms(int draftid)
    {
        // The log entry is written before the delete, and the delete's outcome is not checked.
        Log log = new Log();
        log.ip = Common.Utils.GetIp();
        log.content = "删除短信草稿";
        log.userid = u.userid;
        new LogBLL().Add(log);
        DraftBLL sentBll = new DraftBLL();
        sentBll.Delete(draftid);
    }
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

    public string getList()
    {
        string strHtml = "";
        string strWhere = " 1=1 and userid=" + u.userid;
        int totalCount = 0;
        string fieldkey = "*";
        string fieldOrder = "order by draftid desc";
        DraftBLL bll = new DraftBLL();
        // StrToInt is given 1 as its fallback; for page=3, GetPageList returns the third group of
        // thirty, highest draftid first.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<_draft> list = bll.GetPageList(pageSize, PageIndex, strWhere, fieldkey, out totalCount, fieldOrder);
        if (list != null && list.Count > 0)
        {
            foreach (_draft draft in list)
            {
                strHtml += "<TR><td style='padding-left:5px;'><div style='width:800px;word-break:break-all;line-height:20px;word-wrap:break-word;'>";
                // Content is URL-encoded for the send link and HTML-encoded for the visible text.
                strHtml += "<a href=\"send.aspx?sms=" + HttpUtility.UrlEncode(draft.content, Response.ContentEncoding) + "\">" + HttpUtility.HtmlEncode(draft.content) + "</a></div></td><td style='width:120px;padding-left:10px;'>";
                // Delete and edit links appear only with rights 142 and 143; the send link is
                // always added.
                if (base.checkright(142))
                {
                    strHtml += "<a href='draft.aspx?action=del&draftid=" + draft.draftid + "'>删除</a> |";
                }
                if (base.checkright(143))
                {
                    strHtml += "<a href='draftedit.aspx?draftid=" + draft.draftid + "'>编辑</a> |";
                }
                strHtml += " <a href=\"send.aspx?sms=" + HttpUtility.UrlEncode(draft.content, Response.ContentEncoding) + "\">发短信</a></td></TR>";
            }
        }
        else
        {
            strHtml += "<TR><td colspan='2' style='padding-left:5px;'>暂无短信草稿</td></TR>";
        }
        RecordCount = totalCount;
        int ipage = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        pageStr = MyPage.PageShow(pageSize, RecordCount, ipage, PageIndex, "", "", "", "个信息");
        return strHtml;
    }
}
