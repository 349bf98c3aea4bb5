/*
 * Serves, on a page that passed its login and rights checks, a task's mobile numbers as text with
 * one number per line. Page_Load sends users without a session to session.aspx and users without
 * right 220 back to Default.aspx. getmobile then reads taskid and action from the request and
 * loads a parent or sub task.
 */
using System;
using System.Text;
using System.Linq;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;

using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class _vmsgetMobiles : Common.Base
{
    public  string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
    }


    private  string _taskid="";
    public string getmobile()
    {
        taskid =Request["taskid"];
       
       
        string action = Request["action"];
        string value = "";
        // A missing action becomes empty so the Equals calls below cannot hit null, and it falls
        // through to the parent task's Mobiles.
        if (String.IsNullOrEmpty(action))
        {
            action = "";
        }
        // taskid must parse as an integer in every branch, or int.Parse throws.
        if (action.Equals("kl"))
        {
            Model.vmsparenttask model = new BLL.VmsParentTaskBLL().GetModel(int.Parse(taskid));
            // Commas turn into CRLF, so "138,139" becomes "138\r\n139".
            value = model.DeductMobiles.Replace(",", "\r\n");
            }
        else
        {
             if (action.Equals("sub"))
             {
                 Model.vmstask model = new BLL.VMSTaskBLL().GetModel(int.Parse(taskid));
                 value = model.Mobiles.Replace(",", "\r\n");
             }
             else
            {
                Model.vmsparenttask model = new BLL.VmsParentTaskBLL().GetModel(int.Parse(taskid));
                value = model.Mobiles.Replace(",", "\r\n");
            }
        }
        return value;
    }
   

    protected void Page_Load(object sender, System.EventArgs e)
    {
        //校验session
        object userInfo = Session["userinfo"];
        if (userInfo == null)                                     //没有登录错误页面？
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // On failure the alert script is written and Response.End stops the page before
        // DataSecurity.ProcessRequest runs.
        if (!checkright(220))                                     //判断该用户是否有权限
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript' defer>");
            sb.AppendFormat("alert('{0}');", "无访问权限");
            sb.AppendFormat("location.href='{0}'", "Default.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
            

        }

        Common.DataSecurity.ProcessRequest();
    }

    /// <summary>
    /// Ends the response after writing, so nothing later in the page runs.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.Append(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }
}
