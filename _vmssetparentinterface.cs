/*
 * Assigns a selected interface to voice tasks. Page_Load sends requests without a session user to
 * session.aspx, then records the user and taskid. When action is "set", setinter validates the
 * request, updates the sub-task and task tables, logs the outcome under that user and writes an
 * alert script that navigates the parent frame. getInterface renders the interface choices for the
 * form.
 */
using System;
using System.Data;
using System.Web;
using Common;
using Model;
using BLL;

public class _vmssetparentinterface : Common.Base
{

    protected System.Web.UI.HtmlControls.HtmlForm clientForm;

    private string _taskid = "";

    public Model.user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        //判断是否跟踪登录
        object userinfoTrace = Session["userinfo"];
        if (userinfoTrace == null)
        {
            this.Server.Transfer("session.aspx");
            this.Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        //获取登录用户信息
        u = (Model.user)(this.Session["userinfo"]);

        taskid = Request["taskid"];

        string action = Request["action"];
        if (!string.IsNullOrEmpty(action) && action.Equals("set"))
        {
            setinter();
        }

       
    }

    public string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
    }

    /// <summary>
    /// Accepts only a non-empty comma-separated list whose trimmed parts all parse as long, so "1,
    /// 2,3" passes while "1,,2" or "1;2" fails on the bad part.
    /// </summary>
    private static bool IsIdList(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return false;
        }
        foreach (string part in value.Split(','))
        {
            long id;
            if (!long.TryParse(part.Trim(), out id))
            {
                return false;
            }
        }
        return true;
    }

    private void setinter()
    {
        string taskids=Request["taskid"];
        string interfaceid=Request["interfaceid"];
        TaskBLL tbll = new TaskBLL();
        int interfaceNo;
        // Short-circuits, so the task ids are checked only after interfaceid parses as an int.
        bool valid = int.TryParse(interfaceid, out interfaceNo) && IsIdList(taskids);
        // The task table is updated only when the sub-task update changed at least one row, and
        // its own row count is not checked. Invalid input and zero matched rows both fall to the
        // failure branch.
        if (valid && tbll.UpdateSql("update tbl_vms_sub_task set interfaceid=" + interfaceNo.ToString() + " where taskid in(" + taskids + ")") > 0)
        {
            tbll.UpdateSql("update tbl_vms_task set interfaceid=" + interfaceNo.ToString() + " where taskid in(" + taskids + ")");
            Model.Log suclog = new Log();
            suclog.ip = Common.Utils.GetIp();
            suclog.content = "为语音任务(" + taskids + ")设置接口成功";
            suclog.userid = u.userid;
            (new LogBLL()).Add(suclog);
            Response.Write("<script type='text/javascript'>alert('设置接口成功。');parent.locationframehref('vmsparentdftask.aspx');</script>");
            Response.End();
        }
        else
        {

            // The failure log records the raw taskid text as received.
            Model.Log corlog = new Log();
            corlog.ip = Common.Utils.GetIp();
            corlog.content = "为语音任务(" + taskids + ")设置接口失败";
            corlog.userid = u.userid;
            (new LogBLL()).Add(corlog);
            Response.Write("<script type='text/javascript'>alert('设置接口失败。');parent.locationframehref('vmsparentdftask.aspx');</script>");
            Response.End();
        }
        
    }
    public string getInterface()
    {

        InterfaceBLL ifc = new BLL.InterfaceBLL();
        DataSet theifc = ifc.GetList(" IsMms=2 and interfaceid<>0 and errstatus=1 ");
        string interfaces = "<select name='interfaceid' id='interfaceid'>";
        // A null DataSet or one with no tables yields an empty string, while an empty first table
        // yields a select with no options.
        if (theifc == null || theifc.Tables.Count == 0)
        {
            return "";
        }
        foreach (DataRow dr in theifc.Tables[0].Rows)
        {

            interfaces += "<option value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "</option>";

        }
        return interfaces + "</select>";

    }
}
