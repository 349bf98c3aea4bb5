/*
 * Page code-behind that shows a paged HTML table of zmobiledata records and handles delete and
 * download actions passed in the query string. On a first (non-postback) request, Page_Load checks
 * the session user and permission 101 and calls Common.DataSecurity.ProcessRequest. It then
 * dispatches on the action value: "del" deletes the record and "downsm" streams its file. Finally
 * getList builds the table rows into ViewState and sets the pager markup in pageStr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Common;
using BLL;
using Model;
using System.Text;
using System.Data.Linq;
public partial class _zmobiledata : Common.Base
{

    /// <summary>
    /// Rows per page, passed both to GetPageList and to the pager builder.
    /// </summary>
    private int pageSize = 30;
    /// <summary>
    /// Set from the session in Page_Load; delete reads u.userid, so it depends on Page_Load having
    /// filled this first.
    /// </summary>
    public Model.user u;
    private int recordCount;
    private int pageIndex = 1;
    private string _pageStr = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // All work runs only on the initial request, so postbacks do nothing here.
        if (!this.IsPostBack)
        {
            object o = Session["userinfo"];
            if (o == null)
            {
                Server.Transfer("session.aspx"); Response.End();
            }
            // Without right 101, a script alert and redirect to Default.aspx is written, and
            // Response.End stops the rest of the page.
            if (!checkright(101))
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
            string action = Request["action"];
            if (String.IsNullOrEmpty(action))
            {
                action = "";
            }
            // Both actions parse Request["id"] with Int32.Parse, which throws if the id is missing
            // or not numeric.
            if (action.Equals("del"))
            {
                delete(Int32.Parse(Request["id"]));
            }
            // downsm ends the response, so the list below is never built for a download.
            if (action.Equals("downsm"))
            {
                downsm(int.Parse(Request["id"]));
            }
            // On delete, the list is built after the removal, so the deleted row no longer
            // appears.
            this.ViewState["fileresourceList"] = getList();
        }
    }

    public void delete(int id)
    {
        // Relation rows with this id are deleted before the main record; both calls use the same
        // id.
        BLL.ZmobiledataRelationBLL bll2 = new BLL.ZmobiledataRelationBLL();
        bll2.Delete(id);
        BLL.ZmobiledataBLL bll = new BLL.ZmobiledataBLL();
        bll.Delete(id);
        // Records the deletion with the client IP and the acting user.
        Model.Log log = new Log();
        log.ip = Common.Utils.GetIp();
        log.content = "删除数据-" + id;
        log.userid = u.userid;
        BLL.LogBLL bLL = new BLL.LogBLL();
        bLL.Add(log);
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


    /// <summary>
    /// Every text field is HtmlEncoded; only the integer id is placed raw into the links and
    /// onclick handlers.
    /// </summary>
    public string getList()
    {
        string sb = "";
        string strWhere = " 1=1 ";
        int totalCount;
        string fileds = "*";
        string OrderBy = "order by id desc";
        BLL.ZmobiledataBLL bll = new BLL.ZmobiledataBLL();

        // The page number comes from the query string, with 1 as the default.
        PageIndex =Common.DataConverter.StrToInt(Request["page"], 1);
        // strWhere " 1=1 " applies no filter; rows come newest first, and the total count is
        // returned through totalCount.
        List<zmobiledata> fileresourceList = bll.GetPageList(pageSize,PageIndex, strWhere, fileds, out totalCount, OrderBy);
        if ((fileresourceList != null) && (fileresourceList.Count > 0))
        {
            foreach (zmobiledata zm in fileresourceList)
            {
                sb = sb + "<TR><td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(zm.zmname) + "</td><td>" + HttpUtility.HtmlEncode(zm.num) + "</td><td>" + HttpUtility.HtmlEncode(zm.voucher) + "</td><td>" + HttpUtility.HtmlEncode(zm.zmdocs) + "</td><td width='80'><a href='zmobiledatauser.aspx?zid=" + zm.id + "'>配置</a></td>";               
                sb = sb + "<td width='80' style='width:80px;padding-left:10px;'><a href='javascript:void(0);' onclick='dels(" + zm.id + ");'>删除</a>" + "  |   "
                + "<a href='javascript:void(0);' onclick='downsm(" + zm.id + ");' title='右键另存为'>下载</a>"
                + " </td></TR>"; 
            }
        }
        else
        {
            // Placeholder row used when the result is null or empty.
            sb = sb + "<TR><td colspan='10' style='padding-left:5px;'>暂无数据</td></TR>";
        }
        RecordCount = totalCount;
        // The page is read a second time the same way, so for page=3 both page and PageIndex are
        // 3.
        int page =  Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        this.pageStr = Common.MyPage.PageShow(pageSize,RecordCount, page, PageIndex, "","","","个数据");
        return sb;
    }

    protected void downsm(int id)
    {
        Model.zmobiledata model = new BLL.ZmobiledataBLL().GetModel(id);
       
        string filename = model.zmname;      
        string s = model.filepath;
        System.IO.FileInfo fi = new System.IO.FileInfo(s);
        // Clearing buffered content and headers keeps page markup out of the file bytes.
        Response.Clear();
        Response.ClearContent();
        Response.ClearHeaders();
        // The attachment name is the record's zmname, and the bytes are read from its filepath.
        Response.AddHeader("Content-Disposition", "attachment;filename=" + filename);
        // Content-Length comes from the file on disk; FileInfo.Length throws if the file does
        // not exist.
        Response.AddHeader("Content-Length", fi.Length.ToString());
        Response.AddHeader("Content-Transfer-Encoding", "binary");
        Response.ContentType = "application/octet-stream";
        Response.ContentEncoding = System.Text.Encoding.GetEncoding("gb2312");
        Response.WriteFile(fi.FullName);
        Response.Flush();
        Response.End();
    }

}
