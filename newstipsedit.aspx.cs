/*
 * Serves an edit page for one news tip on a first (non-postback) request. It requires a session
 * user and right 68, loads the record named by newid, and saves the posted title and content when
 * action is "edit". Page_Load sets u before calling edit, which uses u for the log entry.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using Model;
using BLL;
using Common;

public partial class _newstipsedit : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    private Model.user _user = null;
    private Model.TblNewsTips _news = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // A denied user gets an inline script that alerts and redirects to Default.aspx, and
            // Response.End stops the rest of Page_Load.
            if (!checkright(68))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            // This must be set before edit() runs, because edit reads u.userid.
            u = ((Model.user)userinfo);
            if (!string.IsNullOrEmpty(Request["newid"]))
            {
                // int.Parse throws if newid is present but not numeric.
                news = new TblNewsTipsBLL().GetModel(int.Parse(Request["newid"]));
            }
            else
            {
                Response.Redirect("news.aspx");
                Response.End();
            }
            string action = Request["action"];
            // Equals is case-sensitive, so only the exact value "edit" saves.
            if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
            {
                edit();
            }

        }

    }



    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }

    public Model.TblNewsTips news
    {
        get { return _news; }
        set { _news = value; }
    }


    public void edit()
    {
        // The model carries only newid, title and content from the request, and the loaded news
        // property is not used here.
        Model.TblNewsTips model = new Model.TblNewsTips();
        model.newid = int.Parse(Request["newid"]);
        model.title = Request["title"];
        model.content = Request["content"];
        TblNewsTipsBLL receivebll = new TblNewsTipsBLL();
        // Either outcome writes a log row, alerts and sends the browser to newstips.aspx.
        if (receivebll.Update(model) > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "编辑公告(" + model.title + ")成功";
            log.userid = u.userid;
            new LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑公告成功');location.href='newstips.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "编辑公告(" + model.title + ")失败";
            log.userid = u.userid;
            new LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑公告失败');location.href='newstips.aspx';</script>");
            Response.End();
        }
    }
}
