/*
 * Ends a login: a request without a "userinfo" session object goes to session.aspx, otherwise a
 * logout is logged and the session entry cleared before returning to login.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;

public class logout : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    public user u;//当前用户
    protected void Page_Load(object sender, EventArgs e)
    {
        object user_session = Session["userinfo"];//读取session变量
        if (user_session == null)  // 判断是否拥有session值，也就是session中有没有usersession，如果用户修改地址栏则会直接转回会话过期页面
        {
            // Server.Transfer ends this page's processing, so the cast and logging below never see
            // a null session user.
            Server.Transfer("session.aspx");
            Response.End();
        }
        //取到当前用户
        u= (user)Session["userinfo"];
        //记录退出日志 
        Log log = new Log();
        log.ip = Common.Utils.GetIp();
        log.content = "退出系统";
        log.userid = u.userid;
        new LogBLL().Add(log);
        //清除Session中的userinfo
        Session["userinfo"] = null;
        // Removing the key after nulling it leaves no "userinfo" entry in the session.
        Session.Remove("userinfo");
        Response.Redirect("login.aspx");
    }
}
