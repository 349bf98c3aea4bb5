/*
 * Serves a change-password page for the logged-in user. On a first (non-postback) request,
 * Page_Load sends visitors without a session to session.aspx and turns away users failing
 * checkright with an alert and a redirect. It then stores the session user in u. When action=add
 * is in the request, add checks the old, new and confirmation passwords against that user and
 * saves the new one through UserBLL. It logs the outcome with the client IP and replies with an
 * alert that steps the browser back one page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Common;
using BLL;
using Model;
using System.Text;

public class _pass : Common.Base
{
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object loginuser = Session["userinfo"];
            if (loginuser == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            if (!checkright(59))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            // Must be set before add runs, since add reads the old password, id and real name from
            // this.u.
            u = (user)loginuser;
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action) && action.Equals("add"))
            {
                add();
                return;
            }
        }
    }

    private user _user;
    public user u
    {
        get { return _user; }
        set { _user = value; }
    }
    //保存修改
    public void add()
    {
        // This local user shadows the u property and only carries the id and new password to
        // UpdatePass, while this.u stays the session user.
        user u = new user();
        string oldpassword = Request["oldpassword"];
        string password = Request["password"];
        string password1 = Request["password1"];
        if (string.IsNullOrEmpty(Request["oldpassword"]))
        {
            Response.Write("<script type='text/javascript'>alert('旧密码不能为空');history.go(-1);</script>");
            Response.End();
            return;
        }
        else
        {
            // Compares the typed old password with the session copy as plain, case-sensitive
            // strings.
            if (!oldpassword.Equals(this.u.password))
            {
                Response.Write("<script type='text/javascript'>alert('旧密码和原密码不一致');history.go(-1);</script>");
                Response.End();
                return;
            }
        }

        if (string.IsNullOrEmpty(Request["password"]))
        {
            Response.Write("<script type='text/javascript'>alert('新密码不能为空');history.go(-1);</script>");
            Response.End();
            return;
        }
        else
        {
            // Length counts characters, so "abc12345" (8) passes and "abc1234" (7) is refused.
            if (password.Length < 8)
            {
                Response.Write("<script type='text/javascript'>alert('新密码长度不能少于8个字符');history.go(-1);</script>");
                Response.End();
                return;
            }
        }
        // Since password is non-empty here, a missing or empty confirmation never equals it and
        // also ends up in this branch.
        if (password != password1)
        {
            Response.Write("<script type='text/javascript'>alert('确认密码不能为空且必须和新密码一致');history.go(-1);</script>");
            Response.End();
            return;
        }
        UserBLL uBLL = new UserBLL();
        u.userid = this.u.userid;
        u.password = password;
        // A positive return counts as success and zero as failure, and each branch writes a log
        // entry.
        if (uBLL.UpdatePass(u) > 0)
        {
            Model.Log l = new Model.Log();
            l.ip = Common.Utils.GetIp();
            l.content = this.u.realname + "修改密码成功";
            l.userid = this.u.userid;
            new BLL.LogBLL().Add(l);
            Response.Write("<script type='text/javascript'>alert('修改密码成功');history.go(-1);</script>");
            Response.End();
            return;
        }
        else
        {
            Model.Log l = new Model.Log();
            l.ip = Common.Utils.GetIp();
            l.content = this.u.realname + "修改密码失败";
            l.userid = this.u.userid;
            new BLL.LogBLL().Add(l);
            Response.Write("<script type='text/javascript'>alert('修改密码失败');history.go(-1);</script>");
            Response.End();
            return;
        }
    }

    /// <summary>
    /// 输出脚本
    /// </summary>
    /// <param name="jsContent">脚本内容</param>
    protected void WriteJs(string jsContent)
    {

        // Wraps the given script in a script element and ends the response, so nothing after the
        // call is sent.
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.Append(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }
}
