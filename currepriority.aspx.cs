/*
 * Handles a request to change one sub-task's priority. Page_Load sends requests without a session
 * to session.aspx, stores the current user and taskid, and calls charge only when action is "set".
 * charge loads the task, checks right 214 and that the task's user is one this user may manage,
 * then writes the new priority and adds a log entry. The result is shown as a script alert.
 * WriteJs ends the response, so each alert also ends request processing.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Model;
using Common;
using System.Text;

public partial class currepriority : Base
{
    private string _taskid = "";
    public string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
    }
    public user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        object objSession = Session["userinfo"];
        // Response.End stops the request here, so the cast below never sees a null session.
        if (objSession == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }

        Common.DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];
        taskid = Request["taskid"];
        string action = Request["action"];
        // The comparison is case-sensitive, so only exactly "set" triggers an update.
        if (!string.IsNullOrEmpty(action) && (action.Equals("set")))
        {
            charge();
        }
    }

    void charge()
    {
        string taskid1 = Request["taskid"];
        string priority = Request["priority"];
        TaskBLL tb = new TaskBLL();
        // int.Parse runs outside the try, so a missing or non-numeric taskid throws here uncaught.
        Model.task taskModel = tb.GetModel(int.Parse(taskid1));
        //设置优先级的权限(待发子任务列表的优先级链接)，且只能设置自己可管理的客户的子任务
        if (!checkright(214) || taskModel == null || !isOwnUser(taskModel.userid))
        {
            // WriteJs ends the response, so a failed check never reaches the update.
            this.WriteJs("alert('无访问权限');location.href='Default.aspx';");
        }
        Model.parenttask parenttaskModel = tb.GetParentModel(taskModel.parenttaskid);//parenttask
        try
        {
            // Parsing inside the try means a value like "abc" leads to the failure alert, not an
            // unhandled error.
            int priorityValue = int.Parse(priority);
            TaskBLL trbll = new TaskBLL();
            trbll.UpdateSql("update tbl_sms_sub_task set priority=" + priorityValue + " where taskid=" + taskid1);
            Model.Log lmo = new Log();
            lmo.ip = Utils.GetIp();
            lmo.content = "子任务" + taskid1 + "设置优先级成功";
            lmo.userid = u.userid;
            new LogBLL().Add(lmo);
            this.WriteJs("alert('设置优先级成功');parent.location.href='subdftask.aspx?parenttaskid=" + parenttaskModel.taskID + "'");
        }
        catch (System.Threading.ThreadAbortException)
        {
            // WriteJs 以 Response.End 结束应答，其 ThreadAbortException 不是设置失败
            throw;
        }
        catch (Exception ex)
        {
            LogsHelper.Error("currepriority {0} # ", ex.Message);
            LogsHelper.Error("currepriority {0} # ", ex.Source);
            LogsHelper.Error("currepriority {0} # ", ex.ToString());
            this.WriteJs("alert('设置优先级失败');parent.location.href='subdftask.aspx?parenttaskid=" + parenttaskModel.taskID + "'");
        }
    }
    protected void WriteJs(string jsContent)
    {
        StringBuilder sbText = new StringBuilder();
        sbText.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is used as a format string with no arguments, so it must not contain unescaped
        // braces.
        sbText.AppendFormat(jsContent);
        sbText.Append("</script>");
        this.Response.Write(sbText.ToString());
        this.Response.End();
    }
}
