/*
 * ASP.NET page for a logged-in user to set the MMS interface of one sub-task. Page_Load checks the
 * session, keeps the taskid and return page name from the request, and runs setinter only when
 * action equals "set". setinter saves the chosen interface id, updates the parent task when the
 * completion check passes, logs the outcome, and writes a script that sends the parent frame back
 * to the list page. getInterface builds the dropdown of selectable interfaces for the markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class setmmsinterface : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlForm clientForm;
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
    public Model.user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        object obj = Session["userinfo"];
        if (obj == null)
        {
            // Requests without a session user go to session.aspx, so u is set whenever setinter
            // runs.
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        taskid = Request["taskid"];
        file = Request["file"];
        // The list page to go back to is a page name of this folder, never an address or a script.
        if (!System.Text.RegularExpressions.Regex.IsMatch(file ?? "", @"^[\w.]*$")) file = "";
        u = (Model.user)Session["userinfo"];
        string action = Request["action"];
        if (!string.IsNullOrEmpty(action) && action.Equals("set"))//设置
        {
            setinter();
        }

    }
    //设置按钮调用方法，修改对应的interfaceid;
    private void setinter()
    {

        string taskid = Request["taskid"];
        string interfaceid = Request["interfaceid"];
        // int.Parse throws a FormatException if taskid is missing or not a whole number.
        Model.mmstask model = new BLL.MMSTaskBLL().GetModel(int.Parse(taskid));//获取该任务
        // The parent task's TaskID is only used to build the return address.
        Model.parentmmstask pm = new BLL.ParentMMSTaskBLL().GetModel(model.TaskID);//获取总任务

        BLL.TaskBLL bll = new BLL.TaskBLL();
        int interfaceidValue;
        // Only a parsed integer goes into the SQL text. An interfaceid that does not parse skips
        // the update and takes the failure branch.
        bool validInterfaceid = int.TryParse(interfaceid, out interfaceidValue);
        if (validInterfaceid && bll.UpdateSql("update tbl_mms_sub_task set interfaceid=" + interfaceidValue + " where subtaskid=" + int.Parse(taskid)) > 0)
        {
            // The parent task is updated only when this check returns false for its TaskID.
            if (!bll.isExistMmsInterfaceIsNull(model.TaskID + ""))//分包完成
            {
                string sql = "update tbl_mms_task set isread=1, issend=6, Status=0, Remark='分包完成，待发送' where TaskID=" + model.TaskID;
                bll.executeSql(sql);
            }

            Model.Log l = new Model.Log();
            l.ip = Common.Utils.GetIp();
            l.content = "设置子任务" + taskid + "接口成功";
            l.userid = u.userid;
            new BLL.LogBLL().Add(l);
            // For example, file "list.aspx" and parent TaskID 12 give "list.aspx?taskid=12".
            // Response.End stops the rest of the page from rendering.
            Response.Write("<script type='text/javascript'>alert('设置接口成功。');parent.locationframehref('" + HttpUtility.JavaScriptStringEncode(file) + "?taskid=" + pm.TaskID + "');</script>");
            Response.End();
        }
        else
        {
            Model.Log l = new Model.Log();
            l.ip = Common.Utils.GetIp();
            l.content = "设置子任务" + taskid + "接口失败";
            l.userid = u.userid;
            new BLL.LogBLL().Add(l);
            Response.Write("<script type='text/javascript'>alert('设置接口失败。');parent.locationframehref('" + HttpUtility.JavaScriptStringEncode(file) + "?taskid=" + pm.TaskID + "');</script>");
            Response.End();
        }
    }
    //获取彩信交换服务器对应的接口;
    public string getInterface()
    {
        BLL.InterfaceBLL bll = new BLL.InterfaceBLL();
        // Limits the rows to MMS interfaces with a nonzero id and errstatus 1.
        DataSet ds = bll.GetList(" ismms=1 and interfaceid<>0 and errstatus=1 ");
        string options = "<select name='interfaceid' id='interfaceid'>";
        if (ds != null && ds.Tables.Count > 0)
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                options += "<option value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "</option>";
            }
            options += "</select>";
        }
        else
        {
            // Returns "" when no table comes back. A table with zero rows still gives an empty
            // select.
            return "";
        }
        return options;
    }
}
