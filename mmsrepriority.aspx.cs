/*
 * ASP.NET page that sets the priority of one or more MMS tasks. On load it requires a session user
 * and stores the taskid request value. When action is "set" it runs charge, which checks the
 * priority and id list, permission 81 and ownership of every listed task. It then updates both
 * task tables, writes a log entry and replies with an alert script that ends the response.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Data.SqlClient;
using System.Web.Profile;
using System.Web.UI.WebControls.WebParts;

public partial class mmsrepriority : Common.Base
{
    private string _taskid = "";

    public Model.user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        object obj = this.Session["userinfo"];
        // Without a session user the request is sent to session.aspx instead of this page.
        if (obj == null)
        {
            this.Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        taskid = this.Request["taskid"];
        u = (Model.user)Session["userinfo"];

        string action = this.Request["action"];
        if (!string.IsNullOrEmpty(action) && action.Equals("set"))
        {
            charge();
        }
    }

    public string taskid
    {
        get
        {
            return _taskid;
        }
        set
        {
            _taskid = value;
        }
    }

    private void charge()
    {
       
        string taskid = this.Request["taskid"];
        string bk = this.Request["priority"];
        int priority;
        // Both values are pasted into SQL text below, so priority must parse as an int and taskid
        // must pass IsSafeIdList; otherwise an alert is written and the response ends.
        if (!int.TryParse(bk, out priority) || !IsSafeIdList(taskid))
        {
            Response.Write("<script type='text/javascript'>alert('设置优先级失败。');</script>");
            Response.End();
            return;
        }
        // Replacing the raw text with the parsed int means only the number's digits and sign reach
        // the SQL.
        bk = priority.ToString();
        //待发彩信任务列表的权限，且列出的任务都须是自己可管理的客户的(列表的范围)
        if (!checkright(81) || new BLL.ParentMMSTaskBLL().GetModelList("taskid in(" + taskid + ")").Exists(t => !isOwnUser(t.UserID)))
        {
            Response.Write("<script type='text/javascript'>alert('无访问权限');location.href='Default.aspx';</script>");
            Response.End();
        }
        BLL.TaskBLL bll = new BLL.TaskBLL();
        // The task table and the sub task table get the same priority for the same id list,
        // keeping the two in step.
        bll.UpdateSql("update tbl_mms_task set priority=" + bk + " where taskid in(" + taskid + ")");

        bll.UpdateSql("update tbl_mms_sub_task set priority=" + bk + " where taskid in(" + taskid + ")");

        //记录日志
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "设置彩信子任务" + taskid + "优先级成功";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);

        Response.Write("<script type='text/javascript'>alert('设置优先级成功。');parent.locationframehref('parentdfmmstask.aspx');</script>");
        Response.End();
    }

    /// <summary>
    /// Each comma-separated item, once trimmed, must be a long or a single-quoted token with no
    /// inner quote. For example, "12, '7'" passes while "1;x" or "1,,2" fail, and null or empty
    /// returns false.
    /// </summary>
    private static bool IsSafeIdList(string ids)
    {
        if (string.IsNullOrEmpty(ids))
        {
            return false;
        }
        foreach (string part in ids.Split(','))
        {
            string id = part.Trim();
            long number;
            if (long.TryParse(id, out number))
            {
                continue;
            }
            if (id.Length >= 2 && id[0] == '\'' && id[id.Length - 1] == '\'' && id.IndexOf('\'', 1, id.Length - 2) < 0)
            {
                continue;
            }
            return false;
        }
        return true;
    }

   
    protected void WriteJs(string jsContent)
    {
        StringBuilder strScript = new StringBuilder();
        strScript.Append("<script language='javascript' type='text/javascript'>");
        // AppendFormat reads jsContent as a format string, so any braces in it must be doubled or
        // a FormatException is thrown.
        strScript.AppendFormat(jsContent);
        strScript.Append("</script>");
        Response.Write(strScript.ToString());
        Response.End();
    }


}
