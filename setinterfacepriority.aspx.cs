/*
 * Sets the priority of one interface record. Page_Load requires a session user, runs the request
 * filter and stores interfaceid and the user. When action is "set", charge parses interfaceid and
 * priority as numbers, updates tbl_interface, logs the change with the caller's IP and user id,
 * and returns a script that alerts and sends the parent frame to interface.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
/// <summary>
/// setinterfacepriority 的摘要说明
/// </summary>
public class setinterfacepriority : Common.Base, IRequiresSessionState
{
    protected global::System.Web.UI.HtmlControls.HtmlForm clientForm;

    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    public Model.user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        object o = Session["userinfo"];
        // With no session user the request goes to session.aspx and ends, so the cast below only
        // runs for logged-in users.
        if (o == null)
        {
            Server.Transfer("session.aspx"); //将当前页面转移
            Response.End();
        }
        Common.DataSecurity.ProcessRequest(); //防注入
        interfaceid = Request["interfaceid"];
        u = (Model.user)Session["userinfo"];
        string action = Request["action"];
        // Only the exact, case-sensitive value "set" triggers the update; otherwise the page just
        // renders.
        if (!string.IsNullOrEmpty(action) && action.Equals("set"))
        {
            charge();
        }
    }
    private string _interfaceid = "";
    public string interfaceid
    {
        get { return _interfaceid; }
        set { _interfaceid = value;}
    }
    private void charge()
    {
        string interfaceid = Request["interfaceid"];
        string priority = Request["priority"];
        long priorityValue;
        long interfaceidValue;
        // If either value is not a long, the method returns with no update, log or script; for
        // example, priority "abc" writes nothing.
        if (!long.TryParse(priority, out priorityValue) || !long.TryParse(interfaceid, out interfaceidValue))
        {
            return;
        }
        BLL.TaskBLL bll = new BLL.TaskBLL();
        // The SQL is built from the parsed long values, not the raw request strings.
        bll.UpdateSql("update tbl_interface set priority=" + priorityValue + " where interfaceid=" + interfaceidValue);
        //写入日志
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "设置子任务" + interfaceid + "优先级成功";
        log.userid = u.userid;
        BLL.LogBLL logBll = new BLL.LogBLL();
        logBll.Add(log);
        Response.Write("<script type='text/javascript'>alert('设置优先级成功。');parent.locationframehref('interface.aspx');</script>");
        Response.End();
    }
    protected void WriteJs(string jsContent)
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        strBuilder.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is passed to AppendFormat as the format string, so braces in it are read as
        // format items.
        strBuilder.AppendFormat(jsContent);
        strBuilder.Append("</script>");
        Response.Write(strBuilder.ToString());
        Response.End();
    }
}
