/*
 * Assigns a sending interface to the sub-tasks of one or more tasks and lists the interfaces that
 * can be chosen. Page_Load sends users without a session to session.aspx, stores the request's
 * taskid for the page, and runs setinter only when action is "set". setinter checks the ids,
 * updates the pending sub-tasks, marks the parent tasks as ready to send, logs the result, and
 * writes a script that alerts and reloads the parent frame. getInterface renders the select list
 * the page posts back as interfaceid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Model;
using BLL;
using Common;

public partial class mmssetparentinterface : Common.Base
{
    public user u;

   private string _taskid="";

   protected void Page_Load(object sender, EventArgs e)
   {

       // The session user is checked first because u is read from it and used in every log entry.
       object sessionuser = Session["userinfo"];

       if (sessionuser == null)
       {
           Server.Transfer("session.aspx");
           Response.End();
       }
       DataSecurity.ProcessRequest();

       u = (user)Session["userinfo"];

       // The raw request value is kept here only for the markup to render; setinter reads and
       // checks the request again itself.
       taskid = Request["taskid"];

       string action =Request["action"];

       if (!string.IsNullOrEmpty(action) && action.Equals("set"))
       {
           setinter();
       }

   }

   public string taskid
   {
       set
       {
           _taskid = value;
       }

       get
       {
           return _taskid;
       }
   }

   /// <summary>
   /// 设置接口
   /// </summary>
   private void setinter()
   {
       string taskids = Request["taskid"];
       string interecfaceid = Request["interfaceid"];

       TaskBLL taskbll = new TaskBLL();
       int result = -1;
       string sql;
       int interfaceno;
       // For example, " 12, 7" becomes "12,7", while "12,x" gives null and skips the update.
       string safetaskids = getSafeIds(taskids);
       if (int.TryParse(interecfaceid, out interfaceno) && safetaskids != null)
       {
           // Only the re-formatted parsed number goes into the SQL text, never the raw request
           // string.
           interecfaceid = interfaceno.ToString();
           taskids = safetaskids;
           sql = "update tbl_mms_sub_task set interfaceid="+interecfaceid+" where TaskID in("+taskids+") and status=0 ";
           result = taskbll.UpdateSql(sql);
       }
       
       // result stays -1 when either check fails, which takes the failure branch; an update that
       // changes zero sub-tasks returns 0 and still counts as success.
       if(result >=0 )
       {
            sql = "update tbl_mms_task set isread=1, issend=6, Status=0, Remark='分包完成，待发送' where TaskID in ("+taskids+")";
            taskbll.executeSql(sql);

            Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = "为任务(" + taskids + ")设置接口成功";
            log.userid = u.userid;
            new LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('设置接口成功。');parent.locationframehref('parentdfmmstask.aspx');</script>");
            Response.End();
       }
       else
       {
           Log log = new Log();
           log.ip = Utils.GetIp();
           log.content = "为任务(" + taskids + ")设置接口失败";
           log.userid = u.userid;
           new LogBLL().Add(log);

           Response.Write("<script type='text/javascript'>alert('设置接口失败。');parent.locationframehref('parentdfmmstask.aspx');</script>");
           Response.End();
       }
   }

   /// <summary>
   /// 校验逗号分隔的任务编号，不合法时返回null
   /// </summary>
   private static string getSafeIds(string ids)
   {
       if (string.IsNullOrEmpty(ids))
       {
           return null;
       }

       string[] parts = ids.Split(',');
       for (int i = 0; i < parts.Length; i++)
       {
           long id;
           if (!long.TryParse(parts[i].Trim(), out id))
           {
               return null;
           }
           // Each part is rewritten in canonical form, so "007" becomes "7".
           parts[i] = id.ToString();
       }

       return string.Join(",", parts);
   }

   /// <summary>
   /// 获得可用接口
   /// </summary>
   /// <returns></returns>
   public string getInterface()
   {

       InterfaceBLL ibll = new InterfaceBLL();

       DataSet ds = ibll.GetList(" IsMms=1 and interfaceid<>0 and errstatus=1 ");

       string result = "<select name='interfaceid' id='interfaceid'>";

       // With no result table the method returns an empty string instead of an empty select.
       if (ds == null || ds.Tables.Count == 0)
       {
           return "";
       }

       foreach (DataRow dr in ds.Tables[0].Rows)
       {
           // Both the id and the name are HTML-encoded before they go into the markup.
           result += "<option value=\"" + HttpUtility.HtmlEncode(dr["interfaceid"].ToString()) + "\">" +
                          HttpUtility.HtmlEncode(dr["interfaceName"].ToString()) + "</option>";
       }

       return result+"</select>";
   }
}
