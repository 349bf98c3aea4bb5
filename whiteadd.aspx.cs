/*
 * Serves the page for adding users to a whitelist, and does its work only on the first,
 * non-postback request. It first checks for a logged-in user in session and for right 631, then
 * runs the request filter. After that, the "action" value picks one of two paths. With "adwhite",
 * it builds an HTML select of users not yet whitelisted and stores it in ViewState. With "add", it
 * cleans the posted mobile list, saves it against the chosen user and logs the outcome before
 * redirecting.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Text;
using Common;

public partial class whiteadd : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Holds the session user set in Page_Load; add() reads its userid for the log entry.
    /// </summary>
    Model.user _user;
    public Model.user u
    {
        set { _user = value; }
        get { return _user; }
    }
    Model.white _whiteinfo;
    public Model.white _white
    {
        set { _whiteinfo = value; }
        get { return _whiteinfo; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //判断登陆
            object usersession = this.Session["userinfo"];
            if (usersession == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Checked after the session test, so a missing session transfers away before any
            // rights lookup.
            if (!checkright(631))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            //sql参数安全过滤
            DataSecurity.ProcessRequest();
            // Assigned before either action runs, because add() depends on u being set.
            u = (Model.user)usersession;
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action) && action.Equals("adwhite"))
            {
                this.ViewState["useradds"] = useradds();
                return;
            }
            if (!string.IsNullOrEmpty(action) && action.Equals("add"))
            { 
                add();
                return;
            }
        }
    }

    public void add()
    {
        // Turns newlines into commas and strips underscores, hyphens and spaces, so "A\r\nB\n\nB"
        // becomes "A,B,,B" and then "A,B,B".
        string mobile = Request["mobile"].Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
        //sql注入字符过滤
        if (!DataSecurity.checkSqlStr(mobile))
        {
            Response.Write("<script type='text/javascript'>alert('手机号包含非法注入字符');history.go(-1);</script>");
            Response.End();
        }
        string suisuse = Request["suisuse"];
        if (string.IsNullOrEmpty(suisuse))
        {
            Response.Write("<script type='text/javascript'>alert('添加白名单失败，请选择需要添加的用户');location.href='white.aspx';</script>");
            Response.End();
        }
        // Each entry is trimmed, kept only if DataValidate.IsMobile accepts it, and kept once
        // through the dictionary, so "A,B,B" yields ",A,B".
        string[] mobiles = mobile.Split(",".ToCharArray());
        int len = mobiles.Length;
        string moble = "";
        StringBuilder sbmobile = new StringBuilder();
        Dictionary<string, string> dicmobile = new Dictionary<string, string>();
        for (int i = 0; i < len; i++)
        {
            moble = mobiles[i].Trim();
            if (DataValidate.IsMobile(moble))
            {
                if (!dicmobile.ContainsKey(moble))
                {
                    sbmobile.Append(",").Append(moble);
                    dicmobile[moble] = moble;
                }
            }
        }
        // The builder stays empty when no entry passes validation, and the user is then sent back
        // to the adwhite form.
        if (string.IsNullOrEmpty(sbmobile.ToString()))
        {
            Response.Write("<script type='text/javascript'>alert('添加白名单正确号码为空，请输入正确的白名单号码');location.href='whiteadd.aspx?action=adwhite';</script>");
            Response.End();
        }
        // Drops the leading comma that each appended entry carries, turning ",A,B" into "A,B".
        mobile = sbmobile.ToString().Substring(1);
        BLL.WhiteBLL whitbll = new BLL.WhiteBLL();
        Model.white white = new Model.white();
        white.mobile = mobile;
        // Expects the numeric userid posted from the option values that useradds() writes.
        white.userid = int.Parse(suisuse);
        // A positive result counts as success; the outcome is logged with the client IP either
        // way.
        int flag = whitbll.Add(white);
        if (flag > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "添加白名单成功";
            log.userid = u.userid;
            BLL.LogBLL logbll = new BLL.LogBLL();
            logbll.Add(log);
            Response.Write("<script type='text/javascript'>alert('添加白名单成功');location.href='white.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "添加白名单失败";
            log.userid = u.userid;
            BLL.LogBLL logbll = new BLL.LogBLL();
            logbll.Add(log);
            Response.Write("<script type='text/javascript'>alert('添加白名单失败');location.href='white.aspx';</script>");
            Response.End();
        }
    }

    /// <summary>
    /// Returns the markup for a "suisuse" select, which is the field add() reads as the target user
    /// id.
    /// </summary>
    public string useradds()
    {
        StringBuilder sw = new StringBuilder();
        BLL.UserBLL userBll = new BLL.UserBLL();
        // The subquery excludes users that already have a row in tbl_white.
        List<Model.user> alist = userBll.GetModelList(" userid not in(select userid from tbl_white)");
        sw.Append("<select name=\"suisuse\" id=\"suisuse\" style=\"line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;\">");
        if (alist != null && alist.Count > 0)
        {
            foreach (Model.user noWhiteUser in alist)
            {
                sw.Append("<option value=\"").Append(noWhiteUser.userid).Append("\">").Append(noWhiteUser.account).Append("</option>");
            }
        }
        else
        {
            // With no candidate users left, it alerts and redirects instead of returning an empty
            // select.
            Response.Write("<script type='text/javascript'>alert('所有用户已经存在了白名单');location.href='white.aspx';</script>");
            Response.End();
        }
        sw.Append("</select>");
        return sw.ToString();
    }
}
