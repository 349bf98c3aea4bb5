/*
 * Builds the HTML table rows for a paged list of file resource records, 30 per page with the
 * highest id first, after checking the session user and a menu permission. A request with
 * action=del first deletes the record with that id and logs the deletion. The rows are stored in
 * ViewState and the pager markup in pageStr for the page markup to use.
 */
using ASP;
using Common;
using Model;
using BLL;
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;

public partial class _fileresource : Base
{
    int pageSize = 30;
    int pageIndex = 1;
    public user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];

            if (obj == null)
            {
                // With no user in session, the request is handed to session.aspx and the rest of
                // this page does not run.
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Without the right, the page writes a script that shows an alert and redirects to
            // Default.aspx, then ends the response.
            if (!checkright((int)CommonEnum.MenuNumberEnum.网站资源文件夹副本))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");

                Response.Write(sb.ToString());

                Response.End();

            }
            DataSecurity.ProcessRequest();
            // u must be set before delete runs, because delete logs u.userid.
            u = (user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("del"))
            {
                // int.Parse throws if id is missing or not numeric.
                delete(int.Parse(Request["id"]));
            }

            // The list is built after any delete, so a deleted row does not show.
            this.ViewState["fileresourceList"] = getList();
        }
    }
    public void delete(int id)
    {
        // The log entry is added before the record is deleted, so it is written even if the delete
        // then fails.
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "删除数据";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        new FileResourceBLL().Delete(id);
    }
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    int recordCount;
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
    public string getList()
    {
        string html = "";
        string strWhere = " 1=1 ";
        int count;
        string fields = " * ";
        string orderBy = "order by id desc";
        FileResourceBLL dal = new FileResourceBLL();
        this.PageIndex = DataConverter.StrToInt(Request["page"], 1);
        // count receives the total number of matching records, which drives the pager; the 1=1
        // filter matches every row.
        List<FileResource> list = dal.GetPageList(this.pageSize, this.PageIndex, strWhere, fields, out count, orderBy);
        if (list != null && list.Count > 0)
        {
            foreach (FileResource item in list)
            {
                // filename is HTML-encoded before it goes into the row; id is an int and is
                // appended as it is.
                html += "<TR><td style='padding-left:5px;'>"
                        + HttpUtility.HtmlEncode(item.filename) + "</td><td width='80' style='width:80px;padding-left:10px;'>" +
                    "<a href='fileresource.aspx?action=del&id="+item.id+"'>删除</a>  |   " +
                    "<a href='fileresourceedit.aspx?id=" + item.id + "'>编辑</a> </td></TR>";
            }
        }
        else
        {
            html += "<TR><td colspan='2' style='padding-left:5px;'>暂无数据</td></TR>";
        }
        this.RecordCount = count;
        // This reads the same page value as PageIndex, so both pager arguments match.
        int _page = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        this.pageStr = MyPage.PageShow(this.pageSize, this.RecordCount, _page, this.PageIndex, "", "", "", "个信息");
        return html;
    }
}
