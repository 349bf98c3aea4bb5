/*
 * Records repeat-status settings for a task. Page_Load stops the request when the session has no
 * userinfo or checkright(238) fails. Otherwise it keeps the session user in u and, for action
 * "repeatees", calls uprepeatetaskstatus. That method saves the four status values through
 * TbltaskstatusrepeatBLL, logs the outcome and replies with a script that alerts and navigates the
 * parent frame. getInterface also reads u, so it depends on Page_Load running first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Common;
using System.Text;
using Model;

public partial class _taskstatusuploadesmms : Base
{
    public string taskid { get { return _taskid; } set { _taskid = value; } }
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string checkcontent = "0";
    public string action = "";
    public string sms = "";
    public string iscall = "0";
    public string tel = "";
    public string userid = "0";
    private string _taskid = "";
    public int isbad;
    public user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        object userinfo = Session["userinfo"];
        if (userinfo == null)
        {
            // Server.Transfer ends this page's processing, so nothing below runs without a session
            // user.
            Server.Transfer("session.aspx");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        // On failure the reply is an alert plus a redirect to Default.aspx, and Response.End stops
        // the page there.
        if (!this.checkright(238))
        {
            StringBuilder str = new StringBuilder();
            str.Append("<script language='javascript' defer>");
            str.AppendFormat("alert('{0}');", "无访问权限");
            str.AppendFormat("location.href='{0}'", "Default.aspx");
            str.Append("</script>");
            Response.Write(str.ToString());
            Response.End();
        }


        // uprepeatetaskstatus and getInterface both take userid from u, so it must be set here
        // first.
        u = (user)Session["userinfo"];

        // This local hides the action field, which keeps its empty default. A missing value
        // becomes empty, so only the exact value repeatees triggers the update.
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
            action = "";
        taskid = Request["taskid"];
        if (action == "repeatees")
        {
            uprepeatetaskstatus();
        }
    }

    public void uprepeatetaskstatus()
    {
        taskid = Request["taskid"];
        string status10 = "";
        if (!string.IsNullOrEmpty(Request["status10"]))
            status10 = Request["status10"];
        string status20 = "";
        if (!string.IsNullOrEmpty(Request["status20"]))
            status20 = Request["status20"];
        string status2 = "";
        if (!string.IsNullOrEmpty(Request["status2"]))
            status2 = Request["status2"];
        string status0 = "";
        if (!string.IsNullOrEmpty(Request["status0"]))
            status0 = Request["status0"];
        // Needs a taskid and at least one non-empty status; otherwise the alert is written and
        // Response.End stops before the model is built.
        if (string.IsNullOrEmpty(taskid) || (string.IsNullOrEmpty(status10) && string.IsNullOrEmpty(status20) && string.IsNullOrEmpty(status2) && string.IsNullOrEmpty(status0)))
        {
            Response.Write("<script type='text/javascript'>alert('设置失败。数据丢失或号码为空');parent.locationframehref('parenttask.aspx?cylaniastr=" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"]) + "');</script>");
            Response.End();
 
        }

        // int.Parse throws if taskid is not numeric, since the check above only rejects an empty
        // one. ismms is fixed to 1 for every row added here.
        Tbltaskstatusrepeat model = new Tbltaskstatusrepeat
        {
            taskid = int.Parse(taskid),
            userid = u.userid,
            status10 = status10,
            status20 = status20,
            status2 = status2,
            status0 = status0,
            ismms = 1
        };

        // Only a return above zero counts as success. Both branches log the client IP before
        // answering.
        int taskstatusid = new BLL.TbltaskstatusrepeatBLL().Add(model);
        if (taskstatusid > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "修改状态" + taskid + "信息——按号码成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);

            // cylaniastr is passed through JavaScriptStringEncode so the value cannot end the
            // quoted string in the script.
            Response.Write("<script type='text/javascript'>alert('设置成功。');parent.locationframehref('parentmmstask.aspx?cylaniastr=" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"]) + "');</script>");
            Response.End();
            
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "修改状态" + taskid + "信息——按号码失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('设置失败。');parent.locationframehref('parentmmstask.aspx?cylaniastr=" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"]) + "');</script>");
            Response.End();
        }
    }
    /// <summary>
    /// Returns an empty string, not even an empty select, when no interfaces exist. Otherwise the
    /// first option has an empty value.
    /// </summary>
    public String getInterface()
    {
        BLL.InterfaceBLL interfaceBll = new BLL.InterfaceBLL();
        List<Model.Interface> list = interfaceBll.GetModelList("");

        String selec = "<select name='interfaceid' id='interfaceid'><option value=''>系统自动分配</option>";
        if (list == null || list.Count == 0)
        {
            return "";
        }

        // Options follow the order of the user's interfaces, each matched by id against the full
        // list; an id with no match adds nothing. Example: user interface 5 and an interface with
        // ID 5 and type 2 give an option of value 5 showing its name, a full-width colon and 移动.
        List<Model.userinterface> ulist = new BLL.UserBLL().GetInterfaceList(" userid=" + u.userid);
        foreach (Model.userinterface uf in ulist)
        {
            foreach (Model.Interface inter in list)
            {
                // Types other than 1, 2 and 3 leave the text after the colon empty.
                string interfacetypeTostr = "";
                if (inter.interfacetype == 1)
                {
                    interfacetypeTostr = "电信";
                }
                else if (inter.interfacetype == 2)
                {
                    interfacetypeTostr = "移动";
                }
                else if (inter.interfacetype == 3)
                {
                    interfacetypeTostr = "联通";
                }
                if (uf.interfaceid == inter.interfaceID)
                    selec += "<option value=\"" + uf.interfaceid + "\">" + inter.interfaceName + "：" + interfacetypeTostr + "</option>";
            }
        }

        return selec + "</select>";
    }


    /// <summary>
    /// Wraps jsContent in a script element and ends the response, so code after a call never runs.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder str = new StringBuilder();
        str.Append("<script language='javascript' type='text/javascript'>");
        str.Append(jsContent);
        str.Append("</script>");

        Response.Write(str.ToString());
        Response.End();
    }
}
