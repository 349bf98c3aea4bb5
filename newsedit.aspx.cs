/*
 * Loads a news item for editing and saves changes to it. Page_Load checks the session user, runs
 * the request security check, and requires issub equal to 1. It then loads the item named by
 * newid, or goes to news.aspx if newid is absent. When action is edit, edit() saves the request's
 * title and content and logs the outcome.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;

public class _newsedit : Common.Base
{
    /// <summary>
    /// Assigned from the session in Page_Load; edit() reads u.userid, so it must run after this
    /// assignment.
    /// </summary>
    public Model.user u { get; set; }
    public Model.news news { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        // All work, saving included, happens only on non-postback requests, so an edit arrives as
        // a plain request carrying action=edit.
        if (!IsPostBack)
        {
            var userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();

            u = (Model.user)userinfo;

            // Any other issub value gets an alert script that sends the browser to Default.aspx,
            // and Response.End stops the page.
            if (u.issub != 1)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }

            if (!string.IsNullOrEmpty(Request["newid"]))
            {
                // int.Parse throws on a non-numeric newid.
                news = new BLL.NewsBLL().GetModel(int.Parse(Request["newid"]));
            }
            else
            {
                Response.Redirect("news.aspx");
                Response.End();
            }

            var action = Request["action"];

            if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
            {
                edit();
            }
        }        
    }

    public void edit()
    {
        Model.news model = new Model.news();
        model.newid = int.Parse(Request["newid"]);
        model.title = Request["title"];
        model.content = Request["content"];

        BLL.NewsBLL bll = new BLL.NewsBLL();

        // A count above zero counts as success; both branches log the title with the client IP and
        // user id, then return to news.aspx.
        if (bll.Update(model) > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "编辑公告(" + model.title + ")成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑公告成功');location.href='news.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "编辑公告(" + model.title + ")失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑公告失败');location.href='news.aspx';</script>");
            Response.End();
        }
    }
}
