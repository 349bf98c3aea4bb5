/*
 * Serves a page that adds mobile numbers to a blacklist for one chosen user. On a first request,
 * Page_Load requires a session user and a rights check, then acts on the "action" query value. The
 * value "adblackuser" builds a user drop-down and keeps its markup in ViewState; the value "add"
 * parses the posted numbers and saves them. The drop-down's field name "suisuse" is what add reads
 * back as the chosen user id. Outcomes are reported by writing a script alert and ending the
 * response.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

public class blackuseradd : Common.Base
{
    /// <summary>
    /// Set from the session in Page_Load. add reads it for its log entries, so add must run after
    /// that assignment.
    /// </summary>
    private Model.user _user;
    private Model.Blackuser _Blackuserinfo;

    protected void Page_Load(object sender, EventArgs e)
    {
        // All work happens only on the first request; a postback does nothing here.
        if (!IsPostBack)
        {
            object userobj = this.Session["userinfo"];
            if (userobj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Users who fail the check for right 6017 get an alert and are redirected to
            // Default.aspx before any action runs.
            if (!checkright(6017))
            {
                StringBuilder strScript = new StringBuilder();
                strScript.Append("<script language='javascript' defer>");
                strScript.AppendFormat("alert('{0}');", "无访问权限");
                strScript.AppendFormat("location.href='{0}'", "Default.aspx");
                strScript.Append("</script>");
                Response.Write(strScript.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();

            // The cast comes after the session check, which sends a null session elsewhere.
            u = (Model.user)userobj;
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action) && action.Equals("adblackuser"))
            {
                // The generated select markup is stored in ViewState for the page to render.
                ViewState["useradds"] = useradds();
            }
            else if (!string.IsNullOrEmpty(action) && action.Equals("add"))
            {
                add();
            }
        }
    }

    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }

    public Model.Blackuser _Blackuser
    {
        get { return _Blackuserinfo; }
        set { _Blackuserinfo = value; }
    }

    /// <summary>
    /// Normalizes the posted list: line breaks become commas, each doubled comma becomes one, and
    /// underscores, hyphens and spaces are removed. For example, "a\r\n\r\nb" becomes "a,,b" and
    /// then "a,b".
    /// </summary>
    public void add()
    {
        //增加号码的黑名单功能
        string blackmobs = Request["mobile"].Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");

        //sql 过滤
        if (!Common.DataSecurity.checkSqlStr(blackmobs))
        {
            Response.Write("<script type='text/javascript'>alert('手机号包含非法注入字符');history.go(-1);</script>");
            Response.End();
        }

        string useridstr = Request["suisuse"];
        if (string.IsNullOrEmpty(useridstr))
        {
            Response.Write("<script type='text/javascript'>alert('添加黑名单失败，请选择需要添加的用户');location.href='blackuser.aspx';</script>");
            Response.End();
        }

        // Each entry is trimmed and kept only if IsMobileSegm accepts it.
        string[] mobles = blackmobs.Split(',');

        int moblen = mobles.Length;

        string mob = "";
        StringBuilder blackmob = new StringBuilder();
        // Used as a seen-set, so each number is kept once, in first-seen order.
        Dictionary<string, string> moblearr = new Dictionary<string, string>();

        for (int i = 0; i < moblen; i++)
        {
            mob = mobles[i].Trim();
            if (Common.DataValidate.IsMobileSegm(mob))
            {
                if (!moblearr.ContainsKey(mob))
                {
                    // Every kept number is prefixed with a comma, so ",a,b" has its leading comma
                    // stripped before saving.
                    blackmob.Append(",").Append(mob);
                    moblearr[mob] = mob;
                }
            }
        }

        // Empty means no entry passed validation, and the user is sent back to the entry form.
        if (string.IsNullOrEmpty(blackmob.ToString()))
        {
            Response.Write("<script type='text/javascript'>alert('添加黑名单正确号码为空，请输入正确的黑名单号码');location.href='blackuseradd.aspx?action=adblackuser';</script>");
            Response.End();
        }

        string mobs = blackmob.ToString().Substring(1);

        Model.Blackuser Blackusers = new Model.Blackuser();
        Blackusers.mobile = mobs;
        // The value comes from the selected option of the suisuse drop-down, which holds a user
        // id.
        Blackusers.userid = int.Parse(useridstr);

        BLL.BlackuserBLL bll = new BLL.BlackuserBLL();
        // A positive result from Add counts as success. Either outcome is logged with the client
        // IP and the session user's id.
        if (bll.Add(Blackusers) > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加黑名单成功";
            
            log.userid = u.userid;
            (new BLL.LogBLL()).Add(log);

            Response.Write("<script type='text/javascript'>alert('添加黑名单成功');location.href='blackuser.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加黑名单失败";
            
            log.userid = u.userid;
            (new BLL.LogBLL()).Add(log);

            Response.Write("<script type='text/javascript'>alert('添加黑名单失败');location.href='blackuser.aspx';</script>");
            Response.End();
        }
    }

    /// <summary>
    /// Offers only users whose id is not already in tbl_black_user. If none remain, it alerts and
    /// redirects to blackuser.aspx instead of returning.
    /// </summary>
    public string useradds()
    {
        StringBuilder strsql = new StringBuilder();
        BLL.UserBLL bll = new BLL.UserBLL();
        List<Model.user> list = bll.GetModelList(" userid not in(select userid from tbl_black_user)");

        strsql.Append("<select name=\"suisuse\" id=\"suisuse\" style=\"line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;\">");
        if (list != null && list.Count > 0)
        {
            foreach (Model.user model in list)
            {
                // Each option's value is the userid and its visible text is the account.
                strsql.Append("<option value=\"").Append(model.userid).Append("\">").Append(model.account).Append("</option>");
            }
        }
        else
        { 
            Response.Write("<script type='text/javascript'>alert('所有用户已经存在了黑名单');location.href='blackuser.aspx';</script>");
            Response.End();
        }
        strsql.Append("</select>");
        return strsql.ToString();
    }
}
