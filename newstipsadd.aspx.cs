/*
 * Handles adding a news tip (notice) on a page's first, non-postback load. It requires a user
 * object in the session and a passing inherited checkright call, then stores that user in u. When
 * the request's action is "add", it builds a record from the request fields, saves it through the
 * business layer and writes a log entry. It then answers with a script that alerts and redirects
 * to newstips.aspx. add depends on Page_Load having set u first.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls; 
using Common;
using System.Data.SqlClient;
using System.Text;
using Model;
using BLL;

public class _newstipsadd : Common.Base
{
    private Model.user _user;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip every check and the add; only the first load runs them.
        if (IsPostBack == false)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            // On a failed check, a deferred script alerts the user and moves the browser to
            // Default.aspx, and Response.End stops the page.
            if (checkright(68) == false)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            this.u = (Model.user)obj;

            string a = Request["action"];
            // Equals is case-sensitive, so only the exact value "add" triggers saving.
            if (!String.IsNullOrEmpty(a) && a.Equals("add"))
            {
                add();
            }
        }
    }

    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }
    /// <summary>
    /// 添加公告
    /// </summary>
    public void add()
    {
        Model.TblNewsTips model = new Model.TblNewsTips();
        model.title = Request["title"];
        string userid = Request["userid"];
        model.content = Request["content"];
        // int.Parse throws if issees is missing or not numeric.
        model.issees = int.Parse(Request["issees"]);
        model.optuserid = u.userid;
        BLL.TblNewsTipsBLL ntBLL = new BLL.TblNewsTipsBLL();
        int result = ntBLL.Add(model);

        // The log entry records the client IP, the notice title and the acting user.
        Model.Log log = new Log();
        log.ip = Common.Utils.GetIp(); 
        log.content = "添加公告(" + model.title +")成功";
        log.userid = u.userid;
        BLL.LogBLL logBLL = new LogBLL();
        logBLL.Add(log);

        Response.Write("<script type='text/javascript'>alert('添加公告成功');location.href='newstips.aspx';</script>");
        Response.End();
    }

    protected void WriteJs(string jsContent)
    {
        StringBuilder updatevisitorInfom = new StringBuilder();
        updatevisitorInfom.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is used as a format string, so literal braces in it must be written as {{ and
        // }}.
        updatevisitorInfom.AppendFormat(jsContent);
        updatevisitorInfom.Append("</script>");

        Response.Write(updatevisitorInfom.ToString());
        Response.End();
    }
}
