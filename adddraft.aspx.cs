/*
 * Saves a text draft for the signed-in user. On a first (non-postback) request, Page_Load takes
 * the user from session, sends visitors without one to session.aspx, and calls add only when the
 * action parameter is exactly "add". add checks the content, flags long drafts, stores the draft
 * through DraftBLL, records the outcome through LogBLL and ends the response with a short message.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class _adddraft : global::Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Backing field for u. It stays null on postbacks because only the non-postback path of
    /// Page_Load fills it.
    /// </summary>
    private Model.user _user;

    /// <summary>
    /// Typed view of the request's profile, cast from Context.Profile.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(
        object sender,
        System.EventArgs e
    )
    {
        if (!this.IsPostBack)
        {
            object obj = this.Session["userinfo"];
            if (obj == null)
            {
                this.Server.Transfer("session.aspx");
                // Ends the response, so nothing below runs for a request without a session user.
                this.Response.End();
            }
            this.u = (Model.user)obj;
            string action = this.Request["action"];
            // The comparison is case-sensitive, so "Add" or "ADD" does nothing.
            if (((action != null)
                        && action.Equals("add")))
            {
                this.add();
            }
        }
    }

    public Model.user u
    {
        get
        {
            return this._user;
        }
        set
        {
            this._user = value;
        }
    }

    /// <summary>
    /// 添加
    /// </summary>
    public void add()
    {
        Model._draft draft = new Model._draft();
        draft.content = this.Request["content"];
        if (string.IsNullOrEmpty(this.Request["content"]))
        {
            this.Response.Write("<script type=\'text/javascript\'>alert(\'草稿内容不能为空\');location.href=\'draft.aspx\';</script>");
            this.Response.End();
        }
        // Long means more than 70 characters: content of 71 characters gives islong 1, and exactly
        // 70 gives 0.
        if ((draft.content.Length > 70))
        {
            draft.islong = 1;
        }
        else
        {
            draft.islong = 0;
        }
        draft.userid = this.u.userid;
        BLL.DraftBLL draftbll = new BLL.DraftBLL();
        int newId = draftbll.Add(draft);
        // A positive id from DraftBLL.Add counts as success. Zero or a negative value is logged
        // and reported as a failure.
        if ((newId > 0))
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "保存草稿成功";
            log.userid = this.u.userid;
            BLL.LogBLL logbll = new BLL.LogBLL();
            logbll.Add(log);
            // The reply is plain text, not script, and the response ends right after it.
            this.Response.Write("保存草稿成功");
            this.Response.End();
        }
        else
        {
            Model.Log log2 = new Model.Log();
            log2.ip = Common.Utils.GetIp();
            log2.content = "保存草稿失败";
            log2.userid = this.u.userid;
            BLL.LogBLL logbll2 = new BLL.LogBLL();
            logbll2.Add(log2);
            this.Response.Write("保存草稿失败");
            this.Response.End();
        }
    }

    /// <summary>
    /// 输出javascript
    /// </summary>
    /// <param name="jsContent">js内容</param>
    protected void WriteJs(string jsContent)
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        stringBuilder.Append("<script language=\'javascript\' type=\'text/javascript\'>");
        // jsContent is used as a format string with no arguments, so any literal braces in it must
        // be doubled.
        stringBuilder.AppendFormat(jsContent);
        stringBuilder.Append("</script>");
        this.Response.Write(stringBuilder.ToString());
        this.Response.End();
    }
}
