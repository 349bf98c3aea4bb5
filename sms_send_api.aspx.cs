/*
 * For action sms_get_sends, checks the caller's account, password and numeric user id, then hands
 * out one pending send task for that user. Page_Load validates the request and picks a branch by
 * action. getsTop1Parenttask selects a ready parent task and expands its child tasks into one log
 * row per mobile number, using the GetTableSchema layout. It bulk-copies those rows into
 * tbl_sms_log, sets the task's issend to 2, and returns a reply built by CreateResponseJson, which
 * is written as text/xml.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;
using Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
public class sms_send_api : Base, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.ContentType = "text/xml";
        Response.Charset = "UTF-8";
        // Drops any buffered output so only the reply built below reaches the client.
        Response.Clear();
        String action = Request["action"];
        // A missing action becomes an empty string so the Equals calls below cannot fail on null;
        // an empty action then falls to the final error branch.
        if (string.IsNullOrEmpty(action))
        {
            action = "";
        }
        String userid = Request["userid"];
        String account = Request["account"];
        String password = Request["password"];
        String result = "";
        if (action.Equals("sms_get_sends"))
        {
            // The password is masked before logging.
            LogsHelper.Smsi("sms_send_api # action={0}; userid={1}; account={2}; password={3};", action, userid, account, "******");
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                result = CreateResponseJson.getCommonsStatusGetMsgJson("FAILD", "用户信息不能为空", "", "", "", "");
                Response.Write(result);
                // Response.End stops the request here, so none of the later checks run after an
                // error reply has been written.
                Response.End();
            }
            if (!DataValidate.IsNumber(userid))
            {
                result = CreateResponseJson.getCommonsStatusGetMsgJson("FAILD", "企业ID只能是数字", "", "", "", "");
                Response.Write(result);
                Response.End();

            }
            // The account, password and userid must all match one user; null means they don't.
            user u = new UserBLL().GetModel(account, password, userid);
            if (u == null)
            {
                result = CreateResponseJson.getCommonsStatusGetMsgJson("FAILD", "用户名或密码错误", "", "", "", "");
                Response.Write(result);
                Response.End();
            }
           
            // Passing userid limits the search to this user's own tasks.
            result = getsTop1Parenttask(userid);
             
            // A failure while logging is caught and recorded, so the reply is still written.
            try
            {
                LogsHelper.Smsi("短信 # 输出信息 # 输出提交 # 用户地址:{0} # 用户ID{1} # 用户账号:{2} # 用户密码:{3} # 返回内容:{4}", Utils.GetIp(), userid, account, "******", result);
            }
            catch (Exception ee)
            {
                LogsHelper.Error("api/sms_api.aspx # {0}", ee.Message);
                LogsHelper.Error("api/sms_api.aspx # {0}", ee.Source);
                LogsHelper.Error("api/sms_api.aspx # {0}", ee.ToString());
                LogsHelper.Error(ee);
            }
           
            Response.Write(result);
            Response.End();
            return;
        }
        else if (action.Equals("overage"))
        {
            // These actions write nothing, so the client gets an empty text/xml body.
            return;
        }
        else if (action.Equals("checkkeyword"))
        {
            return;
        }

        else if (action.Equals("changespwd"))
        {
            return;
        }
        else
        {
            result = CreateResponseJson.getCommonsStatusGetMsgJson("FAILD", "参数错误", "", "", "", "");
            Response.Write(result);
            Response.End();
        }
    }


    /// <summary>
    /// Static, so one lock is shared by every request in the process.
    /// </summary>
    private static readonly object getTaskLock = new object();

    /// <summary>
    /// Returns OK with the user id, task id, comma-joined mobiles and content. When no task is
    /// ready, it returns FAILD with the "nothing to send" message. An empty userid searches across
    /// all users.
    /// </summary>
    public string getsTop1Parenttask(string userid)
    {
        // One batch is read and marked as taken at a time.
        lock (getTaskLock)
        {
        // Only tasks with issend=6 are picked. Setting issend to 2 at the end keeps the same task
        // from being handed out twice.
        string tjwhere=" and issend=6 and isaudit in (1, 2) ";
        if (!string.IsNullOrEmpty(userid))
        {
            if (!DataValidate.IsNumber(userid))
            {
                return CreateResponseJson.getCommonsStatusGetMsgJson("FAILD", "不存在需要发送信息", "", "", "", "");
            }

            tjwhere += " and userid=" + userid;
        }
        TaskBLL tb = new TaskBLL();
        parenttask pt=tb.GetParentTop1Model(tjwhere);
        if (pt == null)
        {
            return CreateResponseJson.getCommonsStatusGetMsgJson("FAILD", "不存在需要发送信息", "", "", "", "");
        }
        // If the parent has no child tasks, it returns FAILD and issend stays at 6.
        List<task> lt = tb.GetModelList(" Parenttaskid=" + pt.taskID);
        if (lt == null || lt.Count == 0)
        {
            return CreateResponseJson.getCommonsStatusGetMsgJson("FAILD", "不存在需要发送信息", "", "", "", "");
        }

        user u = new UserBLL().GetModelId(pt.userid + "");
        StringBuilder mserssb = new StringBuilder();
        // AddTime comes from the task's start time, not the current time.
        DateTime diyi = DateTime.Parse(pt.startTime);
        // Integer division of the day of year by 7. For example, day 45 gives 6, and days 1 to 6
        // give 0.
        int zi = diyi.DayOfYear / 7;
        // Computed once from the parent content's length and the user's smslong, so every row gets
        // the same ActualCount.
        int msglong = CommonsHelper.mobilecount(pt.msgContent.Length, u.smslong, 1);

        DataTable addlogtable = GetTableSchema();
        foreach (task t in lt)
        {
            // Each child's mobiles get a leading comma; Substring(1) in the reply removes the
            // first one.
            mserssb.Append(",").Append(t.mobiles);

            string[] mobilelist = t.mobiles.Split(",".ToCharArray());
            foreach (string m in mobilelist)
            {
                // Empty entries from doubled or trailing commas get no log row, but they still
                // appear in the joined string.
                if (string.IsNullOrEmpty(m))
                {
                    continue;
                }

                DataRow dr = addlogtable.NewRow();
                // For example, user 12 and task 345 give "12-345" on every row of the task.
                dr["MID"] = pt.userid + "-" + pt.taskID;
                dr["WeekIndex"] = zi;
                dr["Mobile"] = m;
                dr["TaskID"] = pt.taskID;
                dr["InterfaceID"] = t.interfaceID;
                dr["Content"] = pt.msgContent;
                dr["Userid"] = pt.userid;
                // New rows start with no update time, status 0 and empty error codes.
                dr["UpdateTime"] = DBNull.Value;
                dr["AddTime"] = diyi;
                dr["Status"] = 0;
                dr["SubmitErrorCode"] = "";
                dr["ReportErrorCode"] = "";
                dr["mobilearea"] = "";
                dr["ActualCount"] = msglong;
                addlogtable.Rows.Add(dr);
            }
        }


        using (SqlBulkCopy bulkCopy = new SqlBulkCopy(PubConstant.ConnectionString))
        {
            bulkCopy.DestinationTableName = "tbl_sms_log";
            // The whole table is sent in one batch. When there are no rows, the check below skips
            // the write.
            bulkCopy.BatchSize = addlogtable.Rows.Count;
            using (SqlConnection conn = new SqlConnection(PubConstant.ConnectionString))
            {
                conn.Open();
                if (addlogtable != null && addlogtable.Rows.Count > 0)
                {
                    bulkCopy.BulkCopyTimeout = 300;
                    bulkCopy.WriteToServer(addlogtable);
                }
                bulkCopy.Close();
                conn.Close();
                // This update runs only after WriteToServer returns. If the copy throws, the task
                // keeps issend 6 and can be selected again.
                string uptasksql = "update tbl_sms_task set issend=2 where taskid=" + pt.taskID;
                tb.executeSql(uptasksql);
                return CreateResponseJson.getCommonsStatusGetMsgJson("OK", "获取成功", pt.userid + "", pt.taskID + "", mserssb.ToString().Substring(1), pt.msgContent);
            }
        }
        }
    }

    /// <summary>
    /// The row layout for tbl_sms_log. SqlBulkCopy without column mappings matches columns by
    /// position, so this order must follow the table's. ID is never filled in by
    /// getsTop1Parenttask.
    /// </summary>
    static DataTable GetTableSchema()
    {
        DataTable result = new DataTable();
        DataColumnCollection col = result.Columns;
        col.AddRange(new DataColumn[]{ new DataColumn("ID", System.Type.GetType("System.Int32"))
                  ,new DataColumn("MID",System.Type.GetType("System.String"))
                  ,new DataColumn("WeekIndex",System.Type.GetType("System.Int32"))
                  ,new DataColumn("Mobile",System.Type.GetType("System.String"))
                  ,new DataColumn("TaskID",System.Type.GetType("System.Int32"))
                  ,new DataColumn("InterfaceID",System.Type.GetType("System.Int32"))
                  ,new DataColumn("Content",System.Type.GetType("System.String"))
                  ,new DataColumn("Userid",System.Type.GetType("System.Int32"))
                  ,new DataColumn("UpdateTime",System.Type.GetType("System.DateTime"))
                  ,new DataColumn("AddTime",System.Type.GetType("System.DateTime"))
                  ,new DataColumn("Status",System.Type.GetType("System.Int32"))
                  ,new DataColumn("SubmitErrorCode",System.Type.GetType("System.String"))
                  ,new DataColumn("ReportErrorCode",System.Type.GetType("System.String"))
                  ,new DataColumn("mobilearea",System.Type.GetType("System.String"))
                  ,new DataColumn("ActualCount",System.Type.GetType("System.Int32"))
        });
        return result;
    }
}
