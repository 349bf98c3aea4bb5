/*
 * Lets a logged-in user change the text of one of their own SMS drafts. On a first, non-postback
 * request, Page_Load checks the session and checkright(14), loads the draft named by the draftid
 * request value into the draft property, and forwards to edit() when action is "edit". edit()
 * saves the new text only if that draft was found, logs the result, and writes a script alert that
 * returns the browser to draft.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model;
using BLL;
using Common;
using System.Text;

public partial class _draftedit : Common.Base
{
    private user _user;
    private _draft _draftinfo;

    public user u
    {
        get { return this._user; }
        set { this._user = value; }
    }

    public _draft draft
    {
        get { return this._draftinfo; }
        set { this._draftinfo = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object loginid = Session["userinfo"];
            if (loginid == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            if (!checkright(14))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }

            //数据处理
            Common.DataSecurity.ProcessRequest();
            u = (user)loginid;

            if (!string.IsNullOrEmpty(Request["draftid"]))
            {
                DraftBLL _cbll = new DraftBLL();
                draft = _cbll.GetModel(int.Parse(Request["draftid"]));
                // A draft owned by another user is cleared, so edit() treats it as not found.
                if (draft != null && draft.userid != u.userid)
                {
                    draft = null;
                }
            }
            else
            {
                Response.Redirect("draft.aspx");
                Response.End();

            }

            string pAct = Request["action"];

            // edit() runs only after the draft lookup above, because it relies on draft being set.
            if (!string.IsNullOrEmpty(pAct) && pAct.Equals("edit"))
            {
                edit();
            }
        }
    }
    //修改短信
    public void edit()
    {
        // Only content, islong and draftid are set on this model before Update.
        Model._draft _info = new _draft();

        if (string.IsNullOrEmpty(Request["sms"]))
        {
            Response.Write("<script type='text/javascript'>alert('短信内容不能为空');location.href='draft.aspx';</script>");
            Response.End();
        }
        _info.content = Request["sms"];
        // Text longer than 70 characters is flagged as long: 71 characters gives islong 1, exactly
        // 70 gives 0.
        if (_info.content.Length > 70)
        {
            _info.islong = 1;
        }
        else
        {
            _info.islong = 0;
        }
        _info.draftid = int.Parse(Request["draftid"]);
        BLL.DraftBLL bll = new DraftBLL();
        // The null check comes first, so Update is skipped for a missing or foreign draft, and
        // that case is logged and reported as a failure.
        if (draft != null && bll.Update(_info) > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "编辑草稿成功";
            log.userid = this.u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑短信成功');location.href='draft.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "编辑草稿失败";
            log.userid = this.u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑短信失败');location.href='draft.aspx';</script>");
            Response.End();
        }
    }
}
