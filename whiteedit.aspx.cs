/*
 * Code-behind for a page that edits the mobile numbers of one whitelist entry. On first load it
 * checks the session user and the Supersms permission, runs the request security check, and loads
 * the record named by the id query value into _white. When action is "edit", edit() cleans the
 * submitted number list and saves it. It then logs success or failure and sends the browser back
 * to white.aspx by script. The u property carries the session user from Page_Load into edit() for
 * the log entry.
 */
using System;
using System.Collections.Generic;
using System.Text;

public partial class _whiteedit : Common.Base
{

    private Model.user _user;

    private Model.white _whiteinfo;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object userModel = Session["userinfo"];
            // With no session user, the request goes to session.aspx and stops here.
            if (userModel == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Without the permission, an alert script redirects to Default.aspx, and Response.End
            // halts the rest of the page.
            if (!checkright((int)EnumPromissions.Supersms))
            {
                StringBuilder sb_message = new StringBuilder();
                sb_message.Append("<script language='javascript' defer>");
                sb_message.AppendFormat("alert('{0}');", "无访问权限");
                sb_message.AppendFormat("location.href='{0}'", "Default.aspx");
                sb_message.Append("</script>");
                Response.Write(sb_message.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            // The cast comes after the null check, so u is set before edit() reads u.userid.
            u = (Model.user)userModel;
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                // A non-numeric id makes int.Parse throw.
                _white = new BLL.WhiteBLL().GetModel((int.Parse(Request["id"])));
            }
            else
            {
                Response.Redirect("white.aspx");
                Response.End();
            }
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
            {
                edit();
            }

        }

    }
    /// <summary>
    /// 登录者
    /// </summary>
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }

    }
    /// <summary>
    /// 白名单对象
    /// </summary>
    public Model.white _white
    {
        get { return _whiteinfo; }
        set { _whiteinfo = value; }

    }
    /// <summary>
    /// 执行编辑
    /// </summary>
    public void edit()
    {
        string mobile = Request["mobile"];
        // Line breaks become commas, one level of doubled commas collapses, and underscores,
        // hyphens and spaces are removed; for example "1-2 3\n\n4" becomes "123,4".
        mobile = mobile.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
        int id = int.Parse(Request["id"]);
        if (!Common.DataSecurity.checkSqlStr(mobile))
        {
            Response.Write("<script type='text/javascript'>alert('手机号包含非法注入字符');history.go(-1);</script>");
            Response.End();
        }
        // Any empty segments left by the split fail IsMobile and are dropped below.
        string[] ms = mobile.Split(",".ToCharArray());
        int length = ms.Length;
        string m = "";
        StringBuilder sb_mobiles = new StringBuilder();
        // Numbers already appended are tracked here, so duplicates keep only their first
        // occurrence and the input order is preserved.
        Dictionary<string, string> _existsMobile = new Dictionary<string, string>();
        for (var i = 0; i < length; i++)
        {
            m = ms[i].Trim();
            if (Common.DataValidate.IsMobile(m))
            {
                if (!_existsMobile.ContainsKey(m))
                {
                    sb_mobiles.Append(",").Append(m);
                    _existsMobile[m] = m;
                }
            }
        }
        string _mobile = "";
        // Each kept number was prefixed with a comma, so Substring(1) strips the leading one; if
        // none passed, an empty list is saved.
        if (!string.IsNullOrEmpty(sb_mobiles.ToString()))
        {
            _mobile = sb_mobiles.ToString().Substring(1);
        }
        // The model sent to Update carries only the id and the cleaned list.
        Model.white model = new Model.white();
        model.mobile = _mobile;
        model.id = id;
        BLL.WhiteBLL dal = new BLL.WhiteBLL();
        // A positive update count counts as success; both branches log the client IP and user id
        // before redirecting.
        if (dal.Update(model) > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "编辑id" + id + "白名单成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑白名单成功');location.href='white.aspx';</script>");
            Response.End();
            return;
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "编辑id" + id + "白名单失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑白名单失败');location.href='white.aspx';</script>");
            Response.End();
            return;
        }
    }


}
