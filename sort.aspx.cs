/*
 * Backs an SMS sending page. Page_Load copies request values into public fields for the page
 * markup, and sends requests without a session user to session.aspx. When action is resend,
 * getList reloads the parent task, checks that it belongs to the session user, takes its message
 * text and gathers the mobile numbers from a monthly status table. getInterface builds the HTML
 * select of sending interfaces from the user u that Page_Load sets, so it must run after
 * Page_Load.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using System.Collections.Generic;
using BLL;
using Model;

public partial class _sort : Base, System.Web.SessionState.IRequiresSessionState
{
	public string taskName = "";
	public string startTime = "";
	public string msgcontent = "";
	public string checkcontent = "0";
	public string action = "";
	public string sms = "";
	public int isbad;
    public string iscall = "0";
    public string tel = "";
    /// <summary>
    /// Holds the owner id of the task that getList loads, kept as a string.
    /// </summary>
    public string userid = "0";
    public user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        object userinfo = Session["userinfo"];
        if (userinfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();

        if (Request["taskName"] != null)
        {
            taskName = Request["taskName"];
        }
        if (Request["startTime"] != null)
        {
            startTime = Request["startTime"];
        }
        if (Request["msgcontent"] != null)
        {
            msgcontent = Request["msgcontent"];
        }
        if (Request["iscall"] != null)
        {
            iscall = Request["iscall"];
        }
        if (Request["checkcontent"] != null)
        {
            checkcontent = Request["checkcontent"];
        }
        if (Request["action"] != null)
        {
            action = Request["action"];
        }
        if (Request["sms"] != null)
        {
            // On resend, getList replaces this with the stored message of the task.
            sms = Request["sms"].Trim();
        }
        if (Request["tel"] != null)
        {
            tel = Request["tel"].Trim();
        }
        if (action == "resend")
        {

            // Replaces any posted tel with the gathered numbers, each one preceded by a comma.
            tel = getList();


        }
        // Set only after the resend branch, so getList reads the session user itself rather than
        // this field.
        u = (user)this.Session["userinfo"];
    }
	
    /// <summary>
    /// 打印javascript到页面
    /// </summary>
    /// <param name="jsContent">js内容</param>
    protected void WriteJs(string jsContent)
    {
        StringBuilder html = new StringBuilder();
        html.Append("<script language='javascript' type='text/javascript'>");
        html.AppendFormat(jsContent);
        html.Append("</script>");
        Response.Write(html.ToString());
        // Ends the response, so nothing after the script is sent.
        Response.End();
    }
    public string getList()
    {
        string taskid = Request["taskid"];
        int tid;
        // A taskid that is missing or not an integer gives an empty list.
        if (!int.TryParse(taskid, out tid)) { return ""; }
        parenttask parentModel = new TaskBLL().GetParentModel(tid);
        // Returns an empty list when the task is missing or belongs to another user.
        if (parentModel == null || parentModel.userid != ((user)Session["userinfo"]).userid) { return ""; }
        sms = parentModel.msgContent;
        userid = parentModel.userid + "";
        string telNumbers = "";
        string WhereClause = " 1=1 ";
        string status = Request["status"];

        // A status of "0" matches rows whose status is 0, 1 or null. Any other value must match
        // exactly, with its quotes doubled.
        if (!string.IsNullOrEmpty(status))
        {
            if (status != "0")
            {
                WhereClause = WhereClause + " and status='" + status.Replace("'", "''") + "'";

            }
            else if (status == "0")
            {
                WhereClause = WhereClause + " and (status='0' or  status is null or  status =1)";

            }
        }
        if (!string.IsNullOrEmpty(taskid))
        {
            WhereClause = WhereClause + " and taskid='" + taskid + "'";
        }

        // Builds the table suffix from the year and month of the task start time. For example,
        // "2015-3-7" gives "2015" plus "03", so the table is tbl_returnstatus201503. Any later
        // parts are ignored.
        string[] Endtime = parentModel.startTime.Split("-".ToCharArray());
        string timeline = "";
        for (int j = 0; j < Endtime.Length; j++)
        {

            string m = Endtime[j];

            if (j == 0)
            {
                timeline = m;

            }
            else if (j == 1)
            {
                if (int.Parse(m) >= 10)
                {
                    timeline = timeline + m;
                }
                else
                {
                    timeline = timeline + "0" + m;
                }

            }
        }

        string tablename = "tbl_returnstatus" + timeline;
        List<_status> statusList = new StatusBLL().GetModelList(WhereClause, tablename);
        if (statusList != null && statusList.Count > 0)
        {
            foreach (_status sta in statusList)
            {
                // Each number is prefixed with a comma, so the result looks like ",A,B".
                telNumbers = telNumbers + "," + sta.mobile;
            }
        }
        else
        {
            // When no rows match, the result is an empty string.
            telNumbers = telNumbers ?? "";
        }
        return telNumbers;
    }

    public string getInterface()
    {
        InterfaceBLL ifc = new InterfaceBLL();
        string WhereClause = " 1=1 ";
        config cfilemodel = getConfigInfo();
        // Users other than the admin are limited to interfaces granted to them in tbl_right, but
        // only when the config has setuseagents set to 1.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && cfilemodel != null && cfilemodel.setuseagents == 1)
        {
            WhereClause += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }
        List<Interface> list = ifc.GetModelList(WhereClause);
        // The first option has an empty value and lets the system choose the interface.
        string result = "<select name='interfaceid' id='interfaceid'><option value=''>系统自动分配</option>";
        // With no interfaces available, no select is rendered at all.
        if (list == null || list.Count == 0)
            return "";
        List<userinterface> userInterfaces = new UserBLL().GetInterfaceList(" userid=" + u.userid);
        foreach (userinterface guserinterface in userInterfaces)
        {
            foreach (Interface gInterface in list)
            {
                string intereaceSn = "";
                // Interface types 1 to 3 get a carrier label, and any other type gets none.
                if (gInterface.interfacetype == 1)
                {
                    intereaceSn = "电信";
                }
                else if (gInterface.interfacetype == 2)
                {
                    intereaceSn = "移动";
                }
                else if (gInterface.interfacetype == 3)
                {
                    intereaceSn = "联通";
                }



                // An option is added only for interfaces that are both assigned to the user and in
                // the filtered list, in the order of the user's assignments.
                if (guserinterface.interfaceid == gInterface.interfaceID)
                {
                    result = result + "<option value=\"" + guserinterface.interfaceid + "\">" + gInterface.interfaceName
                        + "：" + intereaceSn + "</option>";
                }

            }
        }
        return result + "</select>";


    }
}
