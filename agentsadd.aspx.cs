/*
 * Handles the add-agent page: on the first request it checks for a logged-in user in session and
 * menu right 1010501, then, when the request carries action=add, saves a new agent record from
 * request fields. On success it writes a log entry and replies with a script that alerts and
 * redirects. Each outcome ends the response with an inline script rather than rendering page
 * markup.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using Model;
using BLL;

public class _agentsadd : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Backing field for u; it is set in Page_Load only after both checks, and add() reads the
    /// user's name and id from it for the log.
    /// </summary>
    private user _user;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip every step below, so only the initial request can add an agent.
        if (!this.IsPostBack)
        {
            object userobj = Session["userinfo"];

            if (userobj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            /*验证菜单权限*/
            if (!this.checkright(1010501))
            {
                StringBuilder sbJS1 = new StringBuilder();
                sbJS1.Append("<script language='javascript' defer>");
                sbJS1.AppendFormat("alert('{0}');", "无访问权限");
                sbJS1.AppendFormat("location.href='{0}'", "Default.aspx");
                sbJS1.Append("</script>");
                Response.Write(sbJS1.ToString());
                Response.End();
            }
            u = (user)userobj;
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action))
            {
                /*增加*/
                if (action.Equals("add"))
                {
                    this.add();
                }

            }
        }
    }

    public user u { get { return _user; } set { _user = value; } }

    public void add()
    {
        // Fields are copied raw from Request (query string or form) with no checks here; an absent
        // field stays null.
        agents model = new agents();
        model.clientname = Request["clientname"];
        model.mobile = Request["mobile"];
        model.clientip = Request["clientip"];
        model.clientaccount = Request["clientaccount"];
        model.clientpwd = Request["clientpwd"];
        model.birthday = Request["birthday"];
        model.call = Request["call"];
        model.qq = Request["qq"];
        model.address = Request["address"];
        model.post = Request["post"];
        model.company = Request["company"];
        model.compaymobile = Request["compaymobile"];
        model.email = Request["email"];
        model.remark = Request["remark"];
        agentsBLL bll = new agentsBLL();
        int newId = bll.Add(model);
        // Only -1 counts as failure; any other id, including 0, goes to the success branch.
        if (newId == -1)
        {
            Response.Write("<script type='text/javascript'>alert('添加代理商失败');history.go(-1);</script>");
            Response.End();
        }
        else
        {
            /*创建日志*/
            Model.Log l = new Model.Log();
            l.ip = Common.Utils.GetIp();
            l.content = u.realname + "添加代理商" + model.clientname + "信息成功";
            l.userid = u.userid;
            LogBLL lbll = new LogBLL();
            lbll.Add(l);
            Response.Write("<script type='text/javascript'>alert('添加代理商成功');location.href='agents.aspx';</script>");
            Response.End();
        }
    }

    /// <summary>
    /// jsContent is passed to AppendFormat as the format string, so literal braces in it must be
    /// doubled.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }
}
