/*
 * Serves a resend page for a logged-in user. Page_Load copies posted form values into public
 * fields. When action is "resend", it calls getList to rebuild the phone list and message text
 * from an earlier task. getList answers only for a task owned by the session's user, filters that
 * task's log rows by status and start time, and joins their mobile numbers. getInterface builds a
 * select list of the interfaces assigned to the user and reads the u field that Page_Load sets, so
 * it must run after Page_Load.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model;
using BLL;
using System.Data.SqlClient;
using Common;

public class resend : global::Common.Base, System.Web.SessionState.IRequiresSessionState {
    
    public string taskName = "";
    
    public string startTime = "";
    
    public string msgcontent = "";
    
    public string checkcontent = "0";
    
    public string action = "";
    
    public string sms = "";

    public int isbad = 0;
    
    public string iscall = "0";
    
    public string tel = "";
    
    /// <summary>
    /// Stays "0" unless getList finds a task owned by the current user; it then holds that task's
    /// owner id as text.
    /// </summary>
    public string userid = "0";
    
    public global::Model.user u;
    
    protected void Page_Load(object sender, System.EventArgs e) {
        object user = this.Session["userinfo"];
        if ((user == null)) {
            // Server.Transfer hands the request to session.aspx and ends this page's processing,
            // so the code below runs only when a session user exists.
            this.Server.Transfer("session.aspx");
            this.Response.End();
        }
        DataSecurity.ProcessRequest();
        if ((this.Request["taskName"] != null)) {
            this.taskName = this.Request["taskName"];
        }
        if ((this.Request["startTime"] != null)) {
            this.startTime = this.Request["startTime"];
        }
        if ((this.Request["msgcontent"] != null)) {
            this.msgcontent = this.Request["msgcontent"];
        }
        if ((this.Request["iscall"] != null)) {
            this.iscall = this.Request["iscall"];
        }
        if ((this.Request["checkcontent"] != null)) {
            this.checkcontent = this.Request["checkcontent"];
        }
        if ((this.Request["action"] != null)) {
            this.action = this.Request["action"];
        }
        if ((this.Request["sms"] != null)) {
            this.sms = this.Request["sms"].Trim();
        }
        if ((this.Request["tel"] != null)) {
            this.tel = this.Request["tel"].Trim();
        }
        if (action=="resend")
        {
            // For a resend, the posted tel is replaced by the task's numbers, and getList also
            // overwrites sms with the task's stored message text.
            tel= getList();
        }
        // u is set only here, after getList, which reads the session itself instead of using u.
        u = (global::Model.user)(this.Session["userinfo"]);
    }
    
    protected void WriteJs(string jsContent) {
        StringBuilder jsCode = new StringBuilder();
        jsCode.Append("<script language=\'javascript\' defer>");
        jsCode.AppendFormat(jsContent);
        jsCode.Append("</script>");
        Response.Write(jsCode.ToString());
    }

    //获取手机号码
    public string getList()
    {
        // Returns "" when taskid is not an integer, the task is missing or the task belongs to
        // another user. Otherwise it returns a comma-led list, so numbers A and B give ",A,B".
        string taskid = Request["taskid"];
        int tid;
        if (!int.TryParse(taskid, out tid)) { return ""; }
        parenttask model = new TaskBLL().GetParentLogModel(tid);
        global::Model.user cur = (global::Model.user)(this.Session["userinfo"]);
        // Both ids are turned into strings before comparing, so the check compares their text,
        // whatever their numeric types.
        if (model == null || cur == null || ("" + model.userid) != ("" + cur.userid)) { return ""; }
        sms = model.msgContent;
        userid = "" + model.userid + "";
        string mobile = "";
        string strWhere = " 1=1 ";
        string status = Request["status"];
        // Status "0" matches stored 0 or 1, "2" matches 2 or 20, any other non-empty value matches
        // exactly, and an empty status adds no status filter.
        if (!string.IsNullOrEmpty(status) && status != "0" && status != "2") { strWhere = strWhere + " and status='" + status.Replace("'", "''") + "'"; }
        if (!string.IsNullOrEmpty(status) && status == "2") { strWhere = strWhere + " and status in(2,20)"; }
        if (!string.IsNullOrEmpty(status) && status == "0") { strWhere = strWhere + " and status in(0,1)"; }
        // taskid already passed int.TryParse above, so only an integer reaches this clause.
        if (!string.IsNullOrEmpty(taskid)) { strWhere = strWhere + " and taskid='" + taskid + "'"; }
        if (!string.IsNullOrEmpty(model.startTime))
        {
            DateTime time = DateTime.Parse(model.startTime);
            // The week index is the day of the year divided by 7: 10 January is day 10, giving
            // index 1, so the range 1 to 2 is appended to the filter.
            int index = time.DayOfYear / 7;
            strWhere += MyPage.weekIndexStr(index, index + 1);
            strWhere = strWhere + " and addtime>='" + model.startTime + "'"; 

        }
        string[] a = model.startTime.Split("-".ToCharArray());
        string dbname = "";
        for (int i = 0; i < a.Length; i++)
        {
            string text = a[i];
            if (i == 0)
            {
                dbname = text;
            }
            else if (i == 1)
            {
                if (int.Parse(text) >= 10)
                {
                    dbname = dbname + text;
                }
                else
                {
                    dbname = dbname + "0" + text;
                }
            }
        }
        //表名
        dbname = "tbl_sms_log";
        StatusBLL smsbll = new StatusBLL();
        List<Model._status> ls = smsbll.GetModelList(strWhere, dbname);
        if (ls != null && ls.Count > 0)
        {
            foreach (Model._status _status in ls)
            {
                mobile =mobile+ ","+_status.mobile;
            }
        }
        else {
            // When no rows match, mobile stays empty and the method returns "".
            mobile = mobile + "";
        }
        return mobile;
    }

    //获取接口
    public string getInterface()
    {
        InterfaceBLL ibll = new InterfaceBLL();

        List<Interface> ls = ibll.GetModelList("");
        // With no interfaces at all, no select element is produced.
        if (ls == null || ls.Count == 0)
        {
            return "";
        }
        // The first option has an empty value and leaves the choice to automatic assignment by the
        // system.
        string str = "<select name='interfaceid'><option value=''>系统自动分配</option>";
        //如有用户接口则使用用户接口
        List<userinterface> userlist = new UserBLL().GetInterfaceList(" userid=" + u.userid);
        string interfacetype="";
        // Options follow the order of the user's own interface list, with one option per assigned
        // entry that matches a known interface; interfaces not assigned to the user get no option.
        foreach (userinterface userint in userlist)
        {
            foreach (Interface i in ls)
            {
                    interfacetype = "";
                    // Types 1 to 3 get a carrier label; any other type shows an empty label after
                    // the colon.
                    if (i.interfacetype == 1)
                    {
                        interfacetype = "电信";
                    }
                    else if (i.interfacetype == 2)
                    {
                        interfacetype = "移动";
                    }
                    else if (i.interfacetype == 3)
                    {
                        interfacetype = "联通";
                    }
                if (userint.interfaceid == i.interfaceID)
                {
                    str += "<option value=\"" + userint.interfaceid + "\">" + i.interfaceName + "：" + interfacetype + "</option>";
                }
            }
        }
        return str + "</select>";
    }
}
