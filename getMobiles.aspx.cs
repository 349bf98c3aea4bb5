/*
 * Serves a task's phone numbers as plain text with one number per line. Page_Load gates the
 * request first: a session without "userinfo" is transferred to session.aspx, and a user failing
 * checkright(220) gets an alert script that redirects to Default.aspx. getmobile then reads
 * taskid, getType, isSub, showall, infids and action from the request. It loads child task records
 * or a parent task record, from either the current store or the log store, through BLL.TaskBLL. In
 * every branch, the comma-separated numbers stored on the record are turned into separate lines.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

using Model;
using BLL;
using System.Data.SqlClient;
using System.Text;
using Common;
using System.Web.SessionState;

public partial class getMobiles : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Backing field for taskid, which getmobile overwrites from the request on every call.
    /// </summary>
    private string _taskid = "";
    public string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
    }
    /// <summary>
    /// 获取手机号码列表
    /// </summary>
    /// <returns></returns>
    public string getmobile()
    {
        taskid = Request["taskid"];
        string getType = Request["getType"];
        string isSub = Request["isSub"];
        string mobile = "";
        // isSub "1" selects child task records; any other value, including a missing one, reads
        // the parent task totals in the else branch.
        if (isSub != null && isSub == "1")
        {
            Model.task task = new Model.task();
            // A missing, empty or "task" getType reads current tasks; any other value reads the
            // log store in the else branch.
            if (getType == null || getType == "" || getType == "task")
            {
                string showall = Request["showall"];
                // With showall "1", the numbers of every child task under one parent for one
                // interface are gathered, instead of those of a single task.
                if (!string.IsNullOrEmpty(showall) && showall == "1")
                {
                    string infs = Request["infids"];
                    int infId, parentId;
                    // Both infids and taskid must parse as integers, so only numbers are placed in
                    // the filter string; otherwise mobile stays empty.
                    if (!string.IsNullOrEmpty(infs) && !string.IsNullOrEmpty(taskid)
                        && int.TryParse(infs, out infId) && int.TryParse(taskid, out parentId))
                    {
                        string showsql = " InterfaceID=" + infId + " and Parenttaskid=" + parentId;
                        List<Model.task> modelList = new BLL.TaskBLL().GetModelList(showsql);
                        if (modelList != null && modelList.Count > 0)
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append("");
                            try
                            {
                                foreach (Model.task ta in modelList)
                                {
                                    // Each record's numbers end with a line break, so records
                                    // holding "a,b" and "c" give "a\r\nb\r\nc\r\n".
                                    sb.Append(ta.mobiles.Replace(",", "\r\n")).Append("\r\n");
                                }
                            }catch(Exception ex)
                            {
                                 // If the loop fails partway, the error is logged and the numbers
                                 // appended so far are still returned.
                                 LogsHelper.Error("getMobiles {0} # ", ex.Message);
                                 LogsHelper.Error("getMobiles {0} # ", ex.Source);
                                 LogsHelper.Error("getMobiles {0} # ", ex.ToString());

                            }
                            mobile = sb.ToString();
                        }
                    }
                }
                else
                {
                    // taskid goes straight into int.Parse here, so it must be present and numeric.
                    task = new BLL.TaskBLL().GetModel(int.Parse(taskid));
                    mobile = task.mobiles.Replace(",", "\r\n");
                }
            }/* 对历史发送短信的操作--另一个表中的信息 */
            else
            {
                string showall = Request["showall"];
                if (!string.IsNullOrEmpty(showall) && showall == "1")
                {
                    string infs = Request["infids"];
                    int infId, parentId;
                    if (!string.IsNullOrEmpty(infs) && !string.IsNullOrEmpty(taskid)
                        && int.TryParse(infs, out infId) && int.TryParse(taskid, out parentId))
                    {
                        string showsql = " InterfaceID=" + infId + " and Parenttaskid=" + parentId;
                        // Same filter as the current-task branch, but read from the log list.
                        List<Model.task> modelList = new BLL.TaskBLL().GetModeLoglList(showsql);
                        if (modelList != null && modelList.Count > 0)
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append("");
                            foreach (Model.task ta in modelList)
                            {
                                sb.Append(ta.mobiles.Replace(",", "\r\n")).Append("\r\n");
                            }
                            mobile = sb.ToString();
                        }
                    }
                }
                else
                {
                    task = new BLL.TaskBLL().GetModelLog(int.Parse(taskid));
                    mobile = task.mobiles.Replace(",", "\r\n");
                }
            }
        }else
        {
            /* 获取总的返回值 */
            parenttask task = new parenttask();
            if (getType == null || getType == "" || getType == "task")
            {
                task = new  BLL.TaskBLL().GetParentModel(int.Parse(taskid));
             }
            else
            {
                 task =  new  BLL.TaskBLL().GetParentLogModel(int.Parse(taskid));
            }
            // action chooses which list on the parent record is returned: kl, yd, dx, lt, err,
            // black or white; a missing or unrecognised action leaves mobile empty.
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            
            if (action.Equals("kl"))
            {
                mobile = task.klmobile.Replace(",", "\r\n");
            }
            else if (action.Equals("yd"))
            {
                mobile = task.ydmobile.Replace(",", "\r\n");
            }
            else if (action.Equals("dx"))
            {
                mobile = task.dxmobile.Replace(",", "\r\n");
            }
            else if (action.Equals("lt"))
            {
                mobile = task.ltmobile.Replace(",", "\r\n");
            }
            else if (action.Equals("err"))//其他
            {
                mobile = task.errormobile.Replace(",", "\r\n");
            }
            else if (action.Equals("black"))//黑名单中的手机号
            {
                mobile = task.BlackMobile.Replace(",", "\r\n");
            }
            else if (action.Equals("white"))
            {
                mobile = task.BMDMobile.Replace(",", "\r\n");
            }
         }
        // Empty string when no branch produced numbers.
        return mobile;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Server.Transfer ends the current request, so the rest of Page_Load runs only when the
        // session holds userinfo.
        object obj = Session["userinfo"];
        if (obj == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Without right 220, Response.End stops the page after the redirect script is written, so
        // getmobile output is never reached.
        if (!checkright(220))
        {
            StringBuilder SB = new StringBuilder();
            SB.Append("<script language='javascript' defer>");
            SB.AppendFormat("alert('{0}');", "无访问权限");
            SB.AppendFormat("location.href='{0}'", "Default.aspx");
            SB.Append("</script>");
            Response.Write(SB.ToString());
            Response.End();
        }
        // Reached only after both the session check and the rights check pass.
        DataSecurity.ProcessRequest();
    }
    
    protected void WriteJs(string jsContent)
    {
        StringBuilder SB = new StringBuilder();
        SB.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is used as a composite format string, so any literal braces in it must be
        // doubled.
        SB.AppendFormat(jsContent);
        SB.Append("</script>");
        Response.Write(SB.ToString());
        // Ends the response, so no code after a WriteJs call runs.
        Response.End();
    }
}
