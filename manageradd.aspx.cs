/*
 * Creates a new staff account from request values. On a first (non-postback) request, the page
 * requires a session user and right 601, and keeps that session user in u. When action is add, it
 * builds a user whose parent is the session user and saves it through UserBLL. A save result of -1
 * reports an existing account and sends the browser back. Otherwise it writes a log entry and
 * redirects to manager.aspx, and every outcome ends the response.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class _manageradd : Common.Base
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // All checks and the add run only when IsPostBack is false, so the add is triggered by the
        // action value in a plain request, not by a postback.
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                // With no session user the request moves to session.aspx, and Response.End stops
                // this page so nothing below runs.
                Server.Transfer("session.aspx");
                Response.End();
            }

            // Without right 601 an alert script redirects to Default.aspx, and the response ends
            // before u is set or add runs.
            if(!checkright(601))
            {
                StringBuilder message = new StringBuilder();
                message.Append("<script language='javascript' defer>");
                message.AppendFormat("alert('{0}');", "无访问权限");
                message.AppendFormat("location.href='{0}'", "Default.aspx");
                message.Append("</script>");
                Response.Write(message.ToString());
                Response.End();

            }
            // u must be set before add, which reads its userid and realname.
            u = (Model.user)userinfo;
            string action = Request["action"];
            // Any action other than exactly add (case-sensitive) just renders the page.
            if (!string.IsNullOrEmpty(action) && action.Equals("add"))
            {
                add();
            }
        }
    }


    private Model.user _user;

    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }

    public void add()
    {
        Model.user user = new Model.user();
        user.account = Request["account"];
        user.password = Request["password"];
        user.realname = Request["realname"];
        user.telephone = Request["telephone"];
        user.mobile = Request["mobile"];
        user.qq = Request["qq"];
        user.email = Request["email"];
        // Fields not taken from the request get fixed starting values; company copies realname.
        user.iscall = "1";
        user.charge = 0;
        user.manager = "";
        user.issub = 1;
        user.islongsms = 1;
        user.isdownload = 1;
        user.point = 0;
        user.isusedpoint = 0;
        user.remainpoint = 0;
        user.smslong = 70;
        user.company = Request["realname"];
        user.parentuserid = u.userid;
        if (!string.IsNullOrEmpty(Request["payinfo"]))
        {
            user.payinfo = int.Parse(Request["payinfo"]);
        }
        else
        {
            user.payinfo = 0;
        }

        user.price = 6;
        user.usertype = int.Parse(Request["usertype"]);
        int deduct = 0;
        // A numeric deduct is clamped to 0..100, so 150 becomes 100; a missing or non-numeric
        // value stays 0.
        if (!string.IsNullOrEmpty(Request["deduct"]) && Common.DataValidate.IsNumber(Request["deduct"]))
        {
            deduct = int.Parse(Request["deduct"]);
            if (deduct > 100)
            {
                deduct = 100;
            }
            else if (deduct < 0)
            {
                deduct = 0;
            }
        }

        user.deduct = deduct;
        // An empty deductstart falls back to 50.
        if (!string.IsNullOrEmpty(Request["deductstart"]))
        {
            user.deductstart = int.Parse(Request["deductstart"]);
        }
        else
        {
            user.deductstart = 50;
        }

        BLL.UserBLL userBll = new BLL.UserBLL();
        int result = userBll.Add(user);
        // A result of -1 from UserBLL.Add means the account already exists; the alert goes back a
        // page and no log is written.
        if (result == -1)
        {
            Response.Write("<script type='text/javascript'>alert('该账号已经存在');history.go(-1);</script>");
            Response.End();
            return;
        }

        //插入日志记录
        Model.Log log = new Model.Log();
        // The log records the caller's IP and names both the session user and the new user.
        log.ip = Common.Utils.GetIp();
        log.content = u.realname + "添加员工" + user.realname + "信息成功";
        log.userid = u.userid;
        BLL.LogBLL logBll = new BLL.LogBLL();
        logBll.Add(log);
        
        Response.Write("<script type='text/javascript'>alert('添加员工成功');location.href='manager.aspx';</script>");
        Response.End();
    }

    /// <summary>
    /// 输出JS脚本
    /// </summary>
    /// <param name="jsContent"></param>
    protected void WriteJs(string jsContent)
    {
        // Wraps jsContent in a script block, writes it and ends the response, so no code after a
        // call runs.
        StringBuilder message = new StringBuilder();
        message.Append("<script language='javascript' type='text/javascript'>");
        message.AppendFormat(jsContent);
        message.Append("</script>");
        Response.Write(message.ToString());
        Response.End();
    }
}
