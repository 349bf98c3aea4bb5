/*
 * On a first (non-postback) request, this page adds a package record built from request fields
 * when action is "add", for a user in session who passes checkright. Page_Load sets u before
 * calling add, which saves the package, logs it under u.userid, then alerts and redirects to
 * program.aspx.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;
using Common;

public partial class _programadd : Common.Base
{
     /// <summary>
    /// 页面加载时
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {

            object userInfo = this.Session["userinfo"];
            if (userInfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            // On failure the alert script is written and Response.End stops the page, so add never
            // runs.
            if (!checkright(34))
            {

                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
 
            // u must be assigned before add(), which reads u.userid for the log row.
            u = (user)userInfo;

            string l_action = Request["action"];
            if (!string.IsNullOrEmpty(l_action))
            {
                // Equals here is case-sensitive, so "Add" does nothing and the page just renders.
                if (l_action.Equals("add"))
                {
                    add();
                }
            }  
        }

    }
    private user _user;

    public user u
    {
        get { return _user; }
        set { _user = value; }
    }
    public void add()
    {
        package p = new package();
        // int.Parse and decimal.Parse throw on a missing or malformed field, e.g. point=abc,
        // before anything is saved.
        p.packagetype = int.Parse(Request["packagetype"]);
        p.packageinfo = Request["package"];
        p.point = int.Parse(Request["point"]);
        p.money = decimal.Parse(Request["money"]);
        p.packagedesc = Request["packagedesc"];
        PackageBLL pa = new PackageBLL();
        pa.Add(p);

        // The log row is written only if pa.Add returned without throwing.
        Log ll = new Log();
        ll.ip = Utils.GetIp();
        ll.content = "添加套餐成功";
        ll.userid = u.userid;
        LogBLL lb = new LogBLL();
        lb.Add(ll);

        Response.Write("<script type='text/javascript'>alert('添加套餐成功');location.href='program.aspx';</script>");
        Response.End();
    }

    /// <summary>
    /// Whatever follows a call does not run, because the response is ended after the script is
    /// written.
    /// </summary>
    protected void WriteJs(string jsContent)
    {

        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.Append(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();

    }
}
