/*
 * Shows one announcement to a logged-in user and, when the request asks for an edit and the
 * permission check passes, saves the sent title and content over it. On a non-postback request
 * Page_Load requires a session user, loads the announcement by newid, then optionally calls edit.
 * The session user and the loaded record are kept in the u and news properties.
 */
using Common;
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Model;
using BLL;

public class _newsshow : Base, IRequiresSessionState
{
    private user _user;
    public user u { get { return _user; } set { _user = value; } }
    private news _news;
    public news news { get { return _news; } set { _news = value; } }

    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            #region session验证
            //读取session
            object uinfo = Session["userinfo"];
            // Without a session user the cast below would leave u null, and edit would then fail
            // on u.userid.
            if (uinfo == null)
            {
                //转到错误界面
                Server.Transfer("session.aspx");
                Response.End();
            }
            #endregion

            DataSecurity.ProcessRequest();
            u = (Model.user)uinfo;

            #region 读取公告实体
            //读取newid
            if (!string.IsNullOrEmpty(Request["newid"]))
            {
                // int.Parse throws a FormatException on a non-numeric newid such as "abc".
                news = new NewsBLL().GetModel(int.Parse(Request["newid"]));
            }
            else
            {
                Response.Redirect("news.aspx");
                Response.End();
            }
            #endregion

            #region 编辑操作
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
            {
                // On refusal the script alerts and redirects to Default.aspx, and Response.End
                // stops the page so edit never runs.
                if (!checkright(68))
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append("<script language='javascript' defer>");
                    sb.AppendFormat("alert('{0}');", "无访问权限");
                    sb.AppendFormat("location.href='{0}'", "Default.aspx");
                    sb.Append("</script>");
                    Response.Write(sb.ToString());
                    Response.End();
                }
                edit();
            }
            #endregion
        }
    }

    public void edit()
    {
        Model.news edit = new Model.news();
        // The id is parsed again from the request rather than taken from the loaded news; title
        // and content are null if not sent.
        edit.newid = int.Parse(Request["newid"]);
        edit.title = Request["title"];
        edit.content = Request["content"];
        NewsBLL newBLL = new NewsBLL();
        // A positive count from Update counts as success; both branches log the outcome with the
        // user's id and end the response.
        if (newBLL.Update(edit) > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "编辑公告(" + edit.title + ")成功";
            log.userid = u.userid;
            new LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑公告成功');location.href='news.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "编辑公告(" + edit.title + ")失败";
            log.userid = u.userid;
            new LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑公告失败');location.href='news.aspx';</script>");
            Response.End();
        }
    }
}
