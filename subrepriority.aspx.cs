/*
 * Sets the priority of one or more sub-tasks listed in the request. Page_Load sends requests
 * without a session user to the session page and stores file, taskid and parenttaskid. It calls
 * charge only when action is "set". charge checks permissions for every id before any update,
 * updates each id, logs the combined message and writes a script alert. When IsLocalPath accepts
 * file, the script also moves the parent frame to it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;


using Common;

using BLL;

using Model;
/// <summary>
/// 设置子任务优先级
/// </summary>
public partial class _subrepriority : Base
{
    private string _file = "";
    private string _taskid = "";
    private string _parenttaskid = "";
    public user u;
    #region 网站的全局变量配置
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["userinfo"] == null)
        {
            Server.Transfer("session.aspx");
            // Stops the rest of Page_Load, which casts Session["userinfo"] to user, from running
            // for a request without a session user.
            this.Response.End();
        }
        DataSecurity.ProcessRequest();
        file = Request["file"];
        taskid = Request["taskid"];
        parenttaskid = Request["parenttaskid"];
        u = (user)Session["userinfo"];
        string actionstr = Request["action"];
        if (!string.IsNullOrEmpty(actionstr))
        {
            if (actionstr.Equals("set"))
            {

                charge();
            }
        }
    }
    public string file
    {
        get
        {
            return _file;
        }
        set
        {
            _file = value;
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
    public string parenttaskid
    {
        get
        {
            return _parenttaskid;
        }
        set
        {
            _parenttaskid = value;
        }
    }
    private void charge()
    {
        string taskids = Request["taskid"];
        string status = Request["priority"];
        string ret = "";
        string errid = "";
        string rightid = "";
        int priority;
        // A non-integer priority sets no rows, so every id is reported as failed. For example,
        // priority "abc" with taskid "5,7" gives "子任务5,7,设置优先级失败！".
        bool validPriority = int.TryParse(status, out priority);
        string[] arr = taskids.Split(",".ToCharArray());
        // 设置优先级的权限(待发子任务列表的优先级)，且列出的子任务都须是自己可管理的客户的；
        // 找不到的 id 照旧记为失败
        foreach (string tid in arr)
        {
            int ownTaskid;
            Model.task ownTask = int.TryParse(tid, out ownTaskid) ? new TaskBLL().GetModel(ownTaskid) : null;
            // Any single id that fails the check ends the response before any update runs. Ids
            // that don't parse, or match no task, skip the ownership test but still need right
            // 214.
            if (!checkright(214) || (ownTask != null && !isOwnUser(ownTask.userid)))
            {
                Response.Write("<script type='text/javascript'>alert('无访问权限');location.href='Default.aspx';</script>");
                Response.End();
            }
        }
        foreach (string tid in arr)
        {
            string chargeTaskid = tid.Trim();
            TaskBLL tbll = new TaskBLL();
            int result = 0;
            if (validPriority)
            {
                // Quotes in the id are doubled to keep it inside the string literal, and priority
                // is an int. A result above zero means at least one row changed.
                result = tbll.UpdateSql("update tbl_sms_sub_task set priority=" + priority + " where taskid='" + chargeTaskid.Replace("'", "''") + "'");
            }
            if (result > 0)
            {
                rightid = rightid + chargeTaskid + ",";
            }
            else
            {
                errid = errid + chargeTaskid + ",";
            }
        }
        // Each id list keeps its trailing comma, and success and failure parts can both appear in
        // one message.
        if (rightid != "")
        {
            ret = ret + "子任务" + rightid + "设置优先级成功！";
        }
        if (errid != "")
        {
            ret = ret + "子任务" + errid + "设置优先级失败！";
        }
        #region 向日志表中添加一条记录
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = ret;
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        #endregion
        // Only a path that IsLocalPath accepts is passed to parent.locationframehref, together
        // with parenttaskid and maiyuanstr.
        if (IsLocalPath(file))
        {
            Response.Write("<script type='text/javascript'>alert('" + HttpUtility.JavaScriptStringEncode(ret) + "');parent.locationframehref('" + HttpUtility.JavaScriptStringEncode(file + "?parenttaskid=" + parenttaskid + "&maiyuanstr=" + Request["maiyuanstr"]) + "');</script>");
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('" + HttpUtility.JavaScriptStringEncode(ret) + "');</script>");
        }
        Response.End();
    }

    /// <summary>
    /// Null or empty counts as local. Spaces and control characters are dropped and backslashes
    /// become slashes, so "\\host" turns into "//host" and is rejected. A colon before the first
    /// '/', '?' or '#' is read as a scheme, so "list.aspx?a=1" is accepted and "javascript:x" is
    /// not.
    /// </summary>
    private static bool IsLocalPath(string path)
    {
        if (string.IsNullOrEmpty(path)) return true;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (char c in path)
        {
            if (c > ' ') sb.Append(c == '\\' ? '/' : c);
        }
        string p = sb.ToString();
        if (p.StartsWith("//")) return false;
        int end = p.IndexOfAny(new char[] { '/', '?', '#' });
        string head = end < 0 ? p : p.Substring(0, end);
        return head.IndexOf(':') < 0;
    }
}
