/*
 * Code-behind for the task phone-number page. Page_Load sends requests that have no session user
 * to session.aspx, and answers those without right 220 with an alert and a redirect before ending
 * them. It then calls Common.DataSecurity.ProcessRequest. While rendering, the page calls
 * getMobiles. That method reads taskid from the request, loads the parent task through TaskBLL and
 * returns its comma-separated mobiles one per line.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;
using Model;

public class getAllMobiles : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlForm clientForm;

    /// <summary>
    /// Starts empty and is overwritten with the request's taskid each time getMobiles runs.
    /// </summary>
    private string _taskid = "";//任务ID
    protected void Page_Load(object sender, EventArgs e)
    {
        object user = Session["userinfo"];
        if (user == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }

        if (!checkright(220))
        {
            System.Text.StringBuilder strScript = new System.Text.StringBuilder();
            strScript.Append("<script language='javascript' defer>");
            strScript.AppendFormat("alert('{0}');", "无访问权限");
            strScript.AppendFormat("location.href='{0}'", "Default.aspx");
            strScript.Append("</script>");
            Response.Write(strScript.ToString());
            Response.End();
        }

        Common.DataSecurity.ProcessRequest();
    }
    public string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
    }
    /// <summary>
    /// 获取任务的手机号码
    /// </summary>
    /// <returns></returns>
    public string getMobiles()
    {
        taskid = Request["taskid"];
        TaskBLL auum = new TaskBLL();
        parenttask aup = new parenttask();
        
        aup = auum.GetParentLogModel(int.Parse(taskid));
        // For example, "111,222" becomes "111\r\n222", so the textarea shows one number per line.
        return aup.mobiles.Replace(",","\r\n");
    }
    /// <summary>
    /// Writes the given script and ends the response, so nothing after it is sent.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        System.Text.StringBuilder strScript = new System.Text.StringBuilder();
        strScript.Append("<script language='javascript' type='text/javascript'>");
        strScript.AppendFormat(jsContent);
        strScript.Append("</script>");
        Response.Write(strScript.ToString());
        Response.End();
    }
}
