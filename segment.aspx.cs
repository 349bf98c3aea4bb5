/*
 * Code-behind for a page that copies posted or query-string values into public fields for its
 * markup to render, with a logged-in session user required before anything is read. For the
 * "resend" action it rebuilds the phone list from a task's stored return-status rows. Those rows
 * sit in a per-month table named from the task's start time. getInterface builds a select list of
 * the user's assigned interfaces and reads the u field, which Page_Load sets as its last step.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Collections.Generic;
using BLL;
using Model;
using Common;
using System.Text;
using System.Linq;

public class _segment : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    public string taskName="";
    public string startTime = "";
    public string msgcontent = "";
    /// <summary>
    /// Stays "0" when the request carries no checkcontent value.
    /// </summary>
    public string checkcontent = "0";
    public string action = "";
    public string sms = "";

    public int isbad = 0; 
    public string iscall = "0";
    public string tel = "";
    public string userid = "0";
    public Model.user u;
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user the request goes to session.aspx and no later step in Page_Load
        // runs.
        object userinfo = Session["userinfo"];
        if (userinfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Runs before any request value is copied into the fields below.
        DataSecurity.ProcessRequest();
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
            sms = Request["sms"].Trim();
        }
        if (Request["tel"] != null)
        {
            tel = Request["tel"].Trim();
        }  
        // getList also overwrites sms and userid from the stored task, so a posted sms value is
        // replaced on resend.
        if (action == "resend")
        {
            tel = getList();         
        }

        // Set last, so getInterface only works after Page_Load has completed.
        u = (user)Session["userinfo"];
    }
    

     /// <summary>
     /// Response.End stops the page, so nothing after the script block is sent.
     /// </summary>
     protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }


     /// <summary>
     /// Returns an empty string when taskid is not an integer, when no task is found, or when the
     /// task belongs to another user than the session one.
     /// </summary>
     public string getList()
     {

         string taskid = Request["taskid"];
         int tid;
         if (!int.TryParse(taskid, out tid)) { return ""; }
         // Looks in the current parent tasks first and falls back to the log copy.
         Model.parenttask p = new TaskBLL().GetParentModel(tid) ?? new TaskBLL().GetParentLogModel(tid);
         if (p == null || p.userid != ((user)Session["userinfo"]).userid) { return ""; }
         sms = p.msgContent;

         userid = p.userid + "";

         string  tels="";

         string strWhere = " 1=1 ";
         string status = Request["status"];

         // A non-"0" status is matched exactly, with quotes doubled. "0" also matches null and 1.
         // A missing or empty status adds no filter.
         if (!string.IsNullOrEmpty(status) && status != '0'.ToString())
         {
             strWhere = strWhere + " and status='" + status.Replace("'", "''") + "'";
         }
         else if (!string.IsNullOrEmpty(status) && status == '0'.ToString())
         {
             strWhere += " and (status='0' or  status is null or  status =1)";
         }

         // taskid already parsed above, so int.Parse cannot fail here.
         if (!string.IsNullOrEmpty(taskid))
         {
             strWhere = strWhere + " and taskid='" + int.Parse(taskid) + "'";
         }

         // Only the year and month parts are used. Splitting "2015/3/7 10:00" on '-' or '/' gives
         // "2015" and "3", producing tbl_returnstatus201503.
         string[] splits = p.startTime.Split("-/".ToCharArray());
         string tablename = "";
         for (int i = 0; i < splits.Length; i++)
         {
             string spli = splits[i];
             if (i == 0)
             {
                 tablename = spli;
             }
             else if (i == 1)
             {
                 if (int.Parse(spli) >= 10)
                 {
                     tablename = tablename + spli;
                 }
                 else
                 {
                     // Parsing first drops any leading zero, so "3" and "03" both become "03".
                     tablename = tablename + "0" + int.Parse(spli);
                 }
             }
         }

         tablename = "tbl_returnstatus" + tablename;

         List<Model._status> listm = new StatusBLL().GetModelList(strWhere, tablename);

         if (listm != null && listm.Count > 0)
         {

             foreach (Model._status m in listm)
             {
                 // Each mobile gets a leading comma, so two rows give ",a,b".
                 tels = tels + "," + m.mobile;
             }
         }
         else {
             // tels is never null here, so this just keeps "".
             tels = tels==null?"":tels;
         }
         return tels;
     }

     /// <summary>
     /// Returns "" when no interfaces exist. Otherwise the first option has an empty value,
     /// followed by one option per interface assigned to the user, in assignment order.
     /// </summary>
     public string getInterface()
     {
         InterfaceBLL bll = new InterfaceBLL();

         List<Model.Interface> list = bll.GetModelList("");
         string html = "<select name='interfaceid' id='interfaceid'><option value=''>系统自动分配</option>";

         if (list == null || list.Count == 0)
         {
             return "";
         }

         List<Model.userinterface> listUser = new UserBLL().GetInterfaceList(" userid=" + u.userid );
         foreach (Model.userinterface m in listUser)
         {
             foreach (Model.Interface m2 in list)
             {
                 string type = "";
                 // Types 1 to 3 map to fixed labels. Any other type leaves the label after the
                 // colon empty.
                 if (m2.interfacetype == 1)
                 {
                     type = "电信";
                 }
                 else if (m2.interfacetype == 2)
                 {
                     type = "移动";
                 }
                 else if (m2.interfacetype == 3)
                 {
                     type = "联通";
                 }
                 // A user assignment that appears twice yields two identical options.
                 if (m.interfaceid == m2.interfaceID)
                 {
                     html = html + "<option value=\"" + m.interfaceid + "\">" + m2.interfaceName + "：" + type + "</option>";
                 }
             }   
             
         }

         html = html + "</select>";

         return html;
     }
     
}
