/*
 * Lets a logged-in user assign one sending interface to the sub-tasks of one or more parent tasks,
 * and renders the list of interfaces they may pick from. Page_Load stores the session user in u;
 * setinter and getInterface both read it. setinter updates the sub-tasks and then the parent
 * tasks, writes a log entry, and answers with a script that alerts and reloads the parent frame.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;
using Model;
using BLL;

public partial class setparentinterface : Common.Base
{
    /// <summary>
    /// Null until Page_Load reads it from the session; setinter uses it as the log's userid and
    /// getInterface uses it to filter interfaces.
    /// </summary>
    public Model.user u;
    private string _taskid = "";
    private string _dealpage = "0";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a user in the session the request goes to session.aspx.
        if (Session["userinfo"] == null)
        {
            Server.Transfer("session.aspx");

            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        // 在此处放置用户代码以初始化页面
        u = (Model.user)Session["userinfo"];
        // dealpage decides which task list the reply script returns to.
        taskid = Request["taskid"];
        dealpage = Request["dealpage"];
        string action = Request["action"];
        // Only action "set" runs the update; any other value just renders the page.
        if (!string.IsNullOrEmpty(action) && action.Equals("set"))
        {
            setinter();
        }
    }

    public string dealpage { get { return _dealpage; } set { _dealpage = value; } }
    public string taskid { get { return _taskid; } set { _taskid = value; } }

    /// <summary>
    /// Checks a comma list of integers. For example, "12, 15" splits into "12" and " 15", both of
    /// which parse after trimming. "12,,15" fails on its empty part, and single=true rejects
    /// anything with more than one part.
    /// </summary>
    private static bool IsIdList(string value, bool single)
    {
        if (string.IsNullOrEmpty(value))
            return false;
        string[] parts = value.Split(',');
        if (single && parts.Length != 1)
            return false;
        foreach (string part in parts)
        {
            long n;
            if (!long.TryParse(part.Trim(), out n))
                return false;
        }
        return true;
    }

    private void setinter()
    {
        string taskid = Request["taskid"];
        string interfaceid = Request["interfaceid"];
        BLL.TaskBLL bll = new BLL.TaskBLL();
        // Both values must pass before they are put into SQL: interfaceid must be exactly one
        // number, while taskid may be a list.
        bool valid = IsIdList(taskid, false) && IsIdList(interfaceid, true);
        // If the sub-task update reports zero, for example when no sub-task has a matching
        // parenttaskid, the failure branch runs.
        if (valid && bll.UpdateSql("update tbl_sms_sub_task set interfaceid=" + interfaceid + @" where parenttaskid in(" + taskid + ")") > 0)
        {
            // Parent tasks are marked only after their sub-tasks have an interface.
            string sqlr = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid in (" + taskid + ")";
            bll.executeSql(sqlr);
            Model.Log logm = new Model.Log();
            logm.ip = Common.Utils.GetIp();
            logm.content = "为任务(" + taskid + ")设置接口成功";
            logm.userid = u.userid;
            new BLL.LogBLL().Add(logm);
            if (!string.IsNullOrEmpty(dealpage) && dealpage.Equals("1"))
            {
                // cylaniastr carries the return query string with rw10 standing for "=" and mykj
                // for "&", so "pagerw102mykjtyperw101" becomes "page=2&type=1".
                Response.Write("<script type='text/javascript'>alert('设置接口成功。');parent.locationframehref('parentdstask.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("mykj","&")) + "');</script>");
            }
            else
                Response.Write("<script type='text/javascript'>alert('设置接口成功。');parent.locationframehref('parentdftask.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("mykj", "&")) + "');</script>");
            // Ends the response so nothing else is written after the script.
            Response.End();
        }
        else
        {
            // Reached both when validation fails and when the update changes nothing.
            Model.Log logm = new Model.Log();
            logm.ip = Common.Utils.GetIp();
            logm.content = "为任务(" + taskid + ")设置接口失败";
            logm.userid = u.userid;
            new BLL.LogBLL().Add(logm);
            if (!string.IsNullOrEmpty(dealpage) && dealpage.Equals("1"))
            {
                Response.Write("<script type='text/javascript'>alert('设置接口失败。');parent.locationframehref('parentdstask.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("mykj", "&")) + "');</script>");
            }
            else
                Response.Write("<script type='text/javascript'>alert('设置接口失败。');parent.locationframehref('parentdftask.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("mykj", "&")) + "');</script>");
            Response.End();
        }

    }

    public string getInterface()
    {
        BLL.InterfaceBLL bll = new InterfaceBLL();
        string strWhere = "  ismms=0 and interfaceid<>0 and errstatus=1 ";
        config configm = getConfigInfo();
        // Non-admin users see only the interfaces granted to them in tbl_right, and only when
        // setuseagents is 1 in the config.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && configm != null && configm.setuseagents==1)
        {
            strWhere = strWhere + " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }
        DataSet ds = bll.GetList(strWhere);
        string str = "<select name='interfaceid' id='interfaceid'>";
        // With no result tables nothing is returned, not even an empty select.
        if (ds == null || ds.Tables.Count == 0)
            return "";
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            str += "<option value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "</option>";

        }
        return str + "</select>";
    }
}
