/*
 * Sets the priority of one or more voice tasks. Page_Load sends requests with no session user to
 * session.aspx and runs DataSecurity.ProcessRequest. It then stores the task id and the session
 * user, and calls charge only when action is "set". charge validates its input and checks rights
 * for every id. It then updates the task and sub task tables and logs the change. WriteJs ends the
 * response, so a rights failure stops the request before any update.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Text.RegularExpressions;
using Common;
using Model;

public partial class _vmsrepriority : Base
{
    private string _taskid = "";
    /// <summary>
    /// 设置任务优先级
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        object obj = Session["userinfo"];
        if (obj == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        this.taskid = Request["taskid"];
        this.u = (user)this.Session["userinfo"];
        string action = Request["action"];
        if (!String.IsNullOrEmpty(action) && action.Equals("set"))
        {
            charge();
        }
    }

    public string taskid
    {
        set { this._taskid = value; }
        get { return this._taskid; }
    }


    private void charge()
    {
        string taskids = Request["taskid"];
        string priority = Request["priority"];
        int priorityValue;
        // Returns silently unless priority parses as an int and taskid is a comma-separated list
        // of integers. For example, " 12, -3 ,7" passes, but "12;7" or an empty value fails. The
        // id string is then concatenated directly into the IN clauses below.
        if (!int.TryParse(priority, out priorityValue) || taskids == null || !Regex.IsMatch(taskids, @"^\s*-?\d+\s*(,\s*-?\d+\s*)*$"))
        {
            return;
        }
        //待发语音任务列表的权限，且列出的任务都须是自己可管理的客户的(列表的范围)
        foreach (string tid in taskids.Split(','))
        {
            vmsparenttask task = new BLL.VmsParentTaskBLL().GetModel(int.Parse(tid));
            if (!checkright(101) || (task != null && !isOwnUser(task.UserID)))
            {
                WriteJs("alert('无访问权限');location.href='Default.aspx';");
            }
        }
        BLL.TaskBLL bll = new BLL.TaskBLL();
        // The same priority and id list are applied to parent tasks first, then to sub tasks, in
        // two separate calls.
        bll.UpdateSql("update tbl_vms_task set priority=" + priorityValue + " where taskid in(" + taskids + ")");
        bll.UpdateSql("update tbl_vms_sub_task set priority=" + priorityValue + " where taskid in(" + taskids + ")");

        Log log = new Log();
        log.ip = Utils.GetIp();
        log.content = "设置语音子任务" + taskids + "优先级成功";
        log.userid = this.u.userid;
        new BLL.LogBLL().Add(log);
        Response.Write("<script type='text/javascript'>alert('设置优先级成功。');parent.locationframehref('vmsparentdftask.aspx');</script>");
        Response.End();
    }

    /// <summary>
    /// Wraps the script in a script tag and ends the response, so the caller never continues.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }
    /// <summary>
    /// 当前session里的用户信息
    /// </summary>
    public user u;


    /// <summary>
    /// These members hide the base members and return the current context's profile and application
    /// instance, cast to their concrete types.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
