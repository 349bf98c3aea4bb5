/*
 * Sets the priority of one MMS sub-task, then sends the browser back to a list page in the parent
 * frame. Page_Load requires a logged-in session, stores the return page name and the current user,
 * and calls charge only when action is "set". charge checks right 814 and that the sub-task's user
 * is one this user may manage. It then updates the priority, writes a success or failure log
 * entry, and returns a script that alerts and reloads the list.
 */
using System;

using System.Web;
using System.Web.UI.HtmlControls;
using Common;
using BLL;
using Model;


public class submmsrepriority : Common.Base
{
    protected HtmlForm clientForm;
    private string _file = "";
    private string _taskid = ""; 
    public string file 
    {
        get { return _file; }
        set { _file = value; }
    }
    public string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
    }
    public user u = new user();
    /// <summary>
    /// 页面初始化
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.End and return keep the rest of Page_Load from running without a user.
        if (Session["userinfo"] == null)
        {
            //超时
            this.Server.Transfer("session.aspx");
            this.Response.End();
            return;
        }
        DataSecurity.ProcessRequest();
        file = Request["file"];
        // The list page to go back to is a page name of this folder, never an address or a script.
        if (!System.Text.RegularExpressions.Regex.IsMatch(file ?? "", @"^[\w.]*$")) file = "";
        taskid = Request["taskid"];
        u = (user)Session["userinfo"];
        //判断调用的方法
        string type = Request["action"];
        // Any other action value just renders the page with no update.
        if (!string.IsNullOrEmpty(type) && type.Equals("set"))
        {
            charge();
        }
    }
    private void charge()
    {
        //获取参数信息
        string taskid = Request["taskid"];
        string priority = Request["priority"];

        MMSTaskBLL mmsbll = new MMSTaskBLL();
        // A missing or non-numeric taskid throws here, before any permission check.
        int subTaskId = int.Parse(taskid);
        Model.mmstask mmsmodel = mmsbll.GetModel(subTaskId);
        //设置优先级的权限(子任务列表的优先级链接)，且只能设置自己可管理的客户的子任务(待发彩信任务列表的范围)
        if (!checkright(814) || mmsmodel == null || !isOwnUser(mmsmodel.UserId))
        {
            Response.Write("<script type='text/javascript'>alert('无访问权限');location.href='Default.aspx';</script>");
            Response.End();
        }

        ParentMMSTaskBLL pabll = new ParentMMSTaskBLL();
        Model.parentmmstask pamd = pabll.GetModel(mmsmodel.TaskID);

        TaskBLL tbll = new TaskBLL();
        //更新子任务表（优先级）

        int priorityValue;
        // Priority enters the SQL only as a parsed int, e.g. "5" and SubTaskID 12 give "update …
        // set priority=5 where SubTaskID=12". Zero rows affected counts as failure.
        if (int.TryParse(priority, out priorityValue) && tbll.UpdateSql("update tbl_mms_sub_task set priority=" + priorityValue + " where SubTaskID=" + subTaskId) > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "设置彩信子任务(ID:" + taskid + ")优先级成功";
            log.userid = u.userid;
            LogBLL bll = new LogBLL();
            bll.Add(log);
            // The query uses the parent task's TaskID, e.g. file "list.aspx" and TaskID 7 give
            // 'list.aspx?taskid=7'.
            Response.Write("<script type='text/javascript'>alert('设置优先级成功。');" + "parent.locationframehref('" + HttpUtility.JavaScriptStringEncode(file) + "?taskid=" + pamd.TaskID + "');</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "设置彩信子任务(ID:" + taskid + ")优先级失败";
            log.userid = u.userid;
            LogBLL bll = new LogBLL();
            bll.Add(log);
            Response.Write("<script type='text/javascript'>alert('设置优先级失败。');" + "parent.locationframehref('" + HttpUtility.JavaScriptStringEncode(file) + "?taskid=" + pamd.TaskID + "');</script>");
            Response.End();
        }
    }
}
