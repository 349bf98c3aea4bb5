/*
 * Lists packages for an operator and deletes one when asked through the query string. On the first
 * request Page_Load checks the session and right 34, then runs deleteSms when action is del, and
 * only after that calls getList, so the list is read after the delete. getList builds the table
 * rows as one HTML string and stores it in ViewState under smsList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;
using BLL;
using Model;
public partial class _program : Base
{
   /// <summary>
   /// Set only on the first request, after the session check; deleteSms reads u.userid, so u must
   /// be assigned before the delete runs.
   /// </summary>
   public user u;//操作员信息
   protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
             object o = Session["userinfo"];
            if (o == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            // When the right is missing, an alert script redirects the browser to Default.aspx and
            // the response ends.
            if (!checkright(34))
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                builder.Append("<script language='javascript' defer>");
                builder.AppendFormat("alert('{0}');", "无访问权限");
                builder.AppendFormat("location.href='{0}'", "Default.aspx");
                builder.Append("</script>");
                Response.Write(builder.ToString());
                Response.End();
            }
            // get user
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];

            string action = Request["action"];
            // With no action, the list is built and the method returns without deleting anything.
            if (string.IsNullOrEmpty(action)) { this.ViewState["smsList"] = this.getList(); return; }
            if (action.Equals("del")) { deleteSms(int.Parse(Request["id"])); }          

            this.ViewState["smsList"] = this.getList();
        }
    }
    public void deleteSms(int draftid)
    {
        // The log entry is added before the package is deleted.
        Log l = new Log();
        l.ip = Utils.GetIp();
        l.content = "删除套餐";
        l.userid = u.userid;
        LogBLL lBll = new LogBLL();
        lBll.Add(l);

        PackageBLL draftBLL = new PackageBLL();
        draftBLL.Delete(draftid);
    }
    private int pageIndex = 1;
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    private int recordCount = 0;
    public int RecordCount
    {
        get { return this.recordCount; }
        set { this.recordCount = value; }
    }
    private string _pageStr = "";

    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    public string getList()
    {
        string htmlstr = "";
        PackageBLL packageBLL = new PackageBLL();
        string filter = "";
        // The filter is empty.
        List<package> packageList = packageBLL.GetModelList(filter);
        if (packageList != null && packageList.Count > 0)
        {
            string packagetype = "短信";
            foreach (package p in packageList)
            {
                // The label is reset for each package: 1 gives 彩信, 2 gives 语音, and any other
                // value, such as 3, keeps 短信.
                packagetype = "短信"; if (p.packagetype == 1) { packagetype = "彩信"; } else if (p.packagetype == 2) { packagetype = "语音"; }
                // Package info and description are HTML-encoded; point, money and id are appended
                // as they are.
                htmlstr += "<TR><td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(p.packageinfo) + "</td><td>" + packagetype + "</td><td style='padding-left:5px;'>" + p.point + "</td><td style='padding-left:5px;'>" + p.money + "</td><td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(p.packagedesc) + "</td><td style='width:120px;padding-left:10px;'><a href='program.aspx?action=del&id=" + p.id + "'>删除</a> | <a href='programedit.aspx?id=" + p.id + "'>编辑</a> ";
            }
        }
        else
        {
            // Shown when the list is null or empty.
            htmlstr = htmlstr + "<TR><td colspan='5' style='padding-left:5px;'>暂无套餐信息</td></TR>";
        }
        return htmlstr;
    }
}
