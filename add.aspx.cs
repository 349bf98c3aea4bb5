/*
 * Serves a page for adding a saved SMS text for the signed-in user and builds the dropdowns that
 * choose its type. On a first (non-postback) request, Page_Load sends users without a session to
 * session.aspx and users failing permission check 20 back to Default.aspx. Otherwise it stores the
 * session user in u and, when action is "add", calls add(). add() saves the posted text through
 * SmsBLL, writes a log entry and returns an alert script that redirects to common.aspx. getsmstype
 * and getsmstype2 return select markup for a type and its subtype.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;

public class _common_add : global::Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Session user set by Page_Load before add() runs; add() reads userid from it, so add() needs
    /// Page_Load's assignment first.
    /// </summary>
    private Model.user _user;

    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Everything, including the add action, only runs on a first request; postbacks skip it.
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                // Hands the request to session.aspx, so later steps never see a null session
                // object.
                Server.Transfer("session.aspx");
                Response.End();
            }
            if (!checkright(20))
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("<script language='javascript' defer>");
                // Outputs an alert plus redirect script; Response.End stops the page so u is never
                // set for unauthorized users.
                builder.AppendFormat("alert('{0}');", "无访问权限");
                builder.AppendFormat("location.href='{0}'", "Default.aspx");
                builder.Append("</script>");
                Response.Write(builder.ToString());
                Response.End();
            }
            u = (Model.user)obj;
            string action = Request["action"];
            // The match is exact and case-sensitive: "Add" or "ADD" does nothing.
            if (!String.IsNullOrEmpty(action) && action.Equals("add"))
            {
                add();
            }
        }
    }

    public Model.user u
    {
        get
        {
            return _user;
        }
        set
        {
            _user = value;
        }
    }

    public void add()
    {
        Model._sms model = new Model._sms();
        // Only a present but empty field is rejected; a missing field is not equal to "" and
        // continues with a null text.
        if (Request["sms"] == "")
        {
            Response.Write("<script type='text/javascript'>alert('短信内容不能为空');location.href='common.aspx';</script>");
            Response.End();
        }
        model.sms = Request["sms"];
        model.smstype = Request["smstype"];
        model.userid = u.userid;
        // A missing subtype is stored as an empty string rather than null.
        if (!string.IsNullOrEmpty(Request["subsmstype"]))
        {
            model.subsmstype = Request["subsmstype"];
        }
        else
        {
            model.subsmstype = "";
        }
        BLL.SmsBLL smo = new BLL.SmsBLL();
        // A positive return counts as saved; zero or less takes the failure branch, which logs and
        // redirects the same way with a different message.
        if (smo.Add(model) > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加常用短信成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('添加短信成功');location.href='common.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加常用短信失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('添加短信失败');location.href='common.aspx';</script>");
            Response.End();
        }
    }

    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }

    public string getsmstype(int levels,string ptype)
    {
        
        BLL.SmsBLL smo = new BLL.SmsBLL();
        // Quotes in ptype are doubled before insertion, e.g. levels 1 and ptype a'b give "
        // smslevel = 1 and smsptype='a''b'"; an empty ptype matches rows whose smsptype is null or
        // ''.
        string where = " smslevel = " + levels;
        if (string.IsNullOrEmpty(ptype))
        {
            where += " and (smsptype is null or smsptype ='' )";
        }
        else
        {
            where += " and smsptype='" + ptype.Replace("'", "''") + "'";
        }
        List<Model.smscommontype> list = smo.GetModelTypeList(where);
        StringBuilder sb = new StringBuilder();
        sb.Append("");
        // With no matching types the method returns an empty string, so no select is rendered.
        if (list != null && list.Count > 0)
        {
            // The change event passes the chosen value to the page script function change.
            sb.Append("<select name='smstype' id='smstype' onchange='change(this.value);' style='line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;'>");
            foreach (Model.smscommontype model in list)
            {
                string text = HttpUtility.HtmlEncode(model.smstype);
                sb.Append("<option value='").Append(text).Append("'>").Append(text).Append("</option>");
            }
            sb.Append("</select>");
        }
        
        return sb.ToString();
    }
    public string getsmstype2(int levels, string ptype)
    {
        
        BLL.SmsBLL smo = new BLL.SmsBLL();
        string where = " smslevel = " + levels;
        if (string.IsNullOrEmpty(ptype))
        {
            where += " and (smsptype is null or smsptype ='' )";
        }
        else
        {
            where += " and smsptype='" + ptype.Replace("'", "''") + "'";
        }
        List<Model.smscommontype> list = smo.GetModelTypeList(where);
        StringBuilder sb = new StringBuilder();
        
        sb.Append("");
        if (list != null && list.Count > 0)
        {
            // Named subsmstype so the posted choice reaches add() as the subtype; unlike the first
            // list it has no id or change handler.
            sb.Append("<select name='subsmstype' style='line-height:30px;height:24px;padding-top:3px;margin-left:3px;padding-bottom:3px;'>");
            foreach (Model.smscommontype model in list)
            {
                string text = HttpUtility.HtmlEncode(model.smstype);
                sb.Append("<option value='").Append(text).Append("'>").Append(text).Append("</option>");
            }
            sb.Append("</select>");
        }
    
        
        return sb.ToString();
    }
}
