/*
 * Reads and writes the SMS task tables: parent tasks in tbl_sms_task, their split sub-tasks in
 * tbl_sms_sub_task, the matching log tables, several views, and voucher statistics views.
 * Single-row readers copy columns into Model.task or Model.parenttask and skip columns whose text
 * is empty, so NULLs leave the model's defaults. The queue readers claim rows by changing flags
 * after reading them. getParentModel and GetParentModelSort2 set isread=1 and delete existing
 * sub-tasks, while GetModel and GetInterfaceModel set islocked=1, so the next call with the same
 * filter moves on. Many list methods append caller SQL text directly, so those fragments must be
 * valid T-SQL with their own spacing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:TaskDao
    /// </summary>
    public class TaskDao
    {
        /// <summary>
        /// The class holds no fields. Every method builds its SQL locally and runs it through the
        /// static DbHelperSQL helper, so instances carry no state and can be created per call.
        /// </summary>
        public TaskDao()
        { }
        #region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int taskID)
        {
            // Looks for a sub-task row, not a parent task, with the given id. The id is bound as a
            // typed Int parameter, and the result is whatever DbHelperSQL.Exists reports for the
            // query.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from tbl_sms_sub_task");
            strSql.Append(" where taskID=@taskID ");
            SqlParameter[] parameters = {
					new SqlParameter("@taskID", SqlDbType.Int,4)			};
            parameters[0].Value = taskID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        public object GetScar(string strsql)
        {
            // Runs caller-built SQL text as it is through DbHelperSQL.GetScar and hands back its
            // object unchanged, so any cast or null check is left to the caller.
            return DbHelperSQL.GetScar(strsql);
        }
        public DataSet FinishStatusTasks()
        {
            // DATEDIFF(d, ...) counts midnight boundaries crossed, not elapsed hours. A task
            // started late on day N qualifies early on day N+2 with DATEDIFF = 2, although only a
            // little over a day has passed. Only rows whose istongji is 0 are returned, so rows
            // whose istongji is later changed drop out of following calls.
            string sql = "select * from v2_sms_task_log_u_view where (DATEDIFF(d, starttime, GETDATE()) >= 2) and istongji=0 ";
            return DbHelperSQL.Query(sql);
        }
        public void DeleteParent(int taskID)
        {
            // Deletes the parent row from tbl_sms_task, while Delete removes from
            // tbl_sms_sub_task. Sub-task rows of this parent are not touched here, and the result
            // of ExecuteSql is discarded.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from tbl_sms_task ");
            strSql.Append(" where taskID=@taskID ");
            SqlParameter[] parameters = {
					new SqlParameter("@taskID", SqlDbType.Int,4)			};
            parameters[0].Value = taskID;

            DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        public void executeSql(string sql)
        {
            // Executes caller SQL with no parameters and drops the helper's return value;
            // UpdateSql runs the same call but returns that value.
            DbHelperSQL.ExecuteSql(sql);
        }
        /// <summary>
        /// 检查是否存在可执行的任务
        /// </summary>
        public bool isExistTask(int interfaceID)
        {
            InterfaceDao interfaceDao = new InterfaceDao();
            // The send mode is read from InterfaceDao's config model on every call. Status 1
            // selects the task-mode query, and any other value, including 0, selects the
            // sub-task-mode query.
            int sendtype = interfaceDao.GetConfigModel().status;          
            if (sendtype == 1)
            {
                #region  任务模式
                StringBuilder strSql = new StringBuilder();
                // A view row counts only with status=0, islocked=0 and a matching interfaceID. The
                // startTime test lets a row through when its time is at or before now, or when it
                // is NULL, blank or equal to the sentinel literal, so unscheduled tasks count as
                // due at once.
                strSql.Append("select * from v2_sms_task_u_view where status=0 and (startTime<=@startTime or startTime='1900-1-1' or startTime='' or startTime is null) and interfaceID=@interfaceID and islocked=0 ");

                SqlParameter[] parameters = {
					new SqlParameter("@startTime", SqlDbType.DateTime),
                    new SqlParameter("@interfaceID", SqlDbType.Int,4)};
                // The cut-off is the application server's DateTime.Now, not the database's
                // GETDATE(), so a clock difference between the two machines shifts when scheduled
                // tasks become due.
                parameters[0].Value = System.DateTime.Now;
                parameters[1].Value = interfaceID;
                return DbHelperSQL.Exists(strSql.ToString(), parameters);
                #endregion
            }
            else
            {
                #region  子任务模式
                StringBuilder strSql = new StringBuilder();
                // Adds one filter to the task-mode query. A row with issend=0 passes only when
                // msgCount is at most 500, while issend=1 rows pass at any size. For example,
                // issend=0 with msgCount 500 passes and with 501 does not; issend=1 with msgCount
                // 10000 passes.
                strSql.Append("select * from v2_sms_task_u_view where status=0 and ( startTime<=@startTime or startTime='1900-1-1' or startTime='' or startTime is null) and interfaceID=@interfaceID and islocked=0 and ((issend=0 and msgCount<=500) or issend=1) ");

                SqlParameter[] parameters = {
					new SqlParameter("@startTime", SqlDbType.DateTime),
                    new SqlParameter("@interfaceID", SqlDbType.Int,4)};
                parameters[0].Value = System.DateTime.Now;
                parameters[1].Value = interfaceID;
                return DbHelperSQL.Exists(strSql.ToString(), parameters);
                #endregion
            }
        }
        /// <summary>
        /// 其它任务列表是否存在接口账号为空问题
        /// </summary>
        public bool isExistOtherTask(int parenttaskid, int taskid)
        {
            StringBuilder strSql = new StringBuilder();
            // Asks whether the same parent has any other sub-task with status -1, 0 or 1; the
            // taskid<> test excludes the caller's own row. Both ints are formatted into the SQL
            // text, which is why the parameter array is empty.
            strSql.Append("select * from tbl_sms_sub_task where status in (-1,0,1) and parenttaskid=" + parenttaskid + " and taskid<>" + taskid + " ");
            SqlParameter[] parameters = { };
            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 是否存在接口账号为空的子任务
        /// </summary>
        public bool isExistInterfaceIsNull(string parenttaskid)
        {
            StringBuilder strSql = new StringBuilder();
            // Matches pending sub-tasks (status=0) under the given parent whose interfaceID is
            // still 0. The parent id is bound as VarChar(50), not Int.
            strSql.Append("select * from tbl_sms_sub_task where interfaceID=0 and status=0 and parenttaskid=@parenttaskid ");
            SqlParameter[] parameters = {
					new SqlParameter("@parenttaskid", SqlDbType.VarChar,50)			};
            // The object cast lets ?? choose between a string and DBNull, which share no type. A
            // null id therefore reaches the server as NULL, and parenttaskid=NULL is never true,
            // so the query finds no rows.
            parameters[0].Value = (object)parenttaskid ?? DBNull.Value;
            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        public bool isExistMmsInterfaceIsNull(string parenttaskid)
        {
            StringBuilder strSql = new StringBuilder();
            // Same check on the MMS sub-task table, but the argument is compared with that table's
            // TaskID column rather than a parenttaskid column, so callers pass the value stored
            // there.
            strSql.Append("select * from tbl_mms_sub_task where interfaceID=0 and status=0 and TaskID=@parenttaskid ");
            SqlParameter[] parameters = {
					new SqlParameter("@parenttaskid", SqlDbType.VarChar,50)			};
            parameters[0].Value = (object)parenttaskid ?? DBNull.Value;
            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 新增一条短信子任务数据
        /// </summary>
        public int Add(Model.task model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbl_sms_sub_task(");
            // The column list, the VALUES placeholders and the parameters array must stay aligned.
            // Parameters bind by name, but the Value assignments below use array positions, so
            // inserting a parameter in the middle shifts every later index.
            strSql.Append("interfaceID,userid,taskName,msgContent,msgCount,remark,startTime,filepath,absolutepath,parenttaskid,priority,status,iscall,num,mobiles,ExtNo,phoneType)");
            strSql.Append(" values (@interfaceID,");
            strSql.Append("@userid,@taskName,@msgContent,@msgCount,@remark,@startTime,@filepath,@absolutepath,@parenttaskid,@priority,@status,@iscall,@num,@mobiles,@ExtNo,@phoneType)");
            // Appending SELECT SCOPE_IDENTITY() to the same batch returns the identity generated
            // by this insert in this scope, which GetSingle reads back as the new taskID.
            // Identities created by triggers in other scopes do not affect it.
            strSql.Append(";select SCOPE_IDENTITY() as id");
            SqlParameter[] parameters = {
					new SqlParameter("@interfaceID", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@taskName", SqlDbType.VarChar,400),
					new SqlParameter("@msgContent", SqlDbType.VarChar,1000),
					new SqlParameter("@msgCount", SqlDbType.Int,4),
					new SqlParameter("@remark", SqlDbType.VarChar,50),
					new SqlParameter("@startTime", SqlDbType.VarChar,30),
					new SqlParameter("@filepath", SqlDbType.VarChar,128),
					new SqlParameter("@absolutepath", SqlDbType.VarChar,128),
					new SqlParameter("@parenttaskid", SqlDbType.Int,4),
					new SqlParameter("@priority", SqlDbType.Int,4),
					new SqlParameter("@status", SqlDbType.Int,4),
					new SqlParameter("@iscall", SqlDbType.Int,4),
					new SqlParameter("@num", SqlDbType.Int,4),
                    new SqlParameter("@mobiles",SqlDbType.Text),
                    new SqlParameter("@ExtNo", SqlDbType.VarChar,20),
                    new SqlParameter("@phoneType",SqlDbType.Int,4)
                     };
            parameters[0].Value = model.interfaceID;
            parameters[1].Value = model.userid;
            parameters[2].Value = model.taskName;
            parameters[3].Value = model.msgContent;
            parameters[4].Value = model.msgCount;
            parameters[5].Value = model.remark;
            // startTime is bound as VarChar(30) text, not as a DateTime, so the model's string is
            // sent as given. If the column has a date type, the conversion happens on the server.
            parameters[6].Value = model.startTime;
            parameters[7].Value = model.filepath;
            parameters[8].Value = model.absolutepath;
            parameters[9].Value = model.parenttaskid;
            parameters[10].Value = model.priority;
            parameters[11].Value = model.status;
            parameters[12].Value = model.iscall;
            parameters[13].Value = model.num;
            // mobiles is bound as Text with no length, so a long phone list is not cut to a fixed
            // size by the parameter.
            parameters[14].Value = model.mobiles;
            parameters[15].Value = model.ExtNo;
            // The model's PhoneType goes to the phoneType column. GetModel(int) reads it back,
            // while GetModelLog, GetModel() and GetInterfaceModel do not.
            parameters[16].Value = model.PhoneType;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            // A null from GetSingle becomes 0, so 0 signals that no id came back. Otherwise
            // SCOPE_IDENTITY's numeric value is narrowed with Convert.ToInt32.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }

        /// <summary>
        /// 新增一个提交的父任务
        /// </summary>
        public int Add(Model.parenttask model)
        {
            // Inserts a parent task without interfaceID or status columns, so those are left to
            // the table's defaults or NULL. The row starts with the model's issend and isread, the
            // two flags getParentModel and GetParentModelSort2 filter on.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbl_sms_task(");
            strSql.Append("userid,taskName,msgContent,msgCount,remark,filepath,issend,num,fileurl,isread,iscall,starttime,mobiles,isaudit,isP2p)");
            strSql.Append(" values (");
            strSql.Append("@userid,@taskName,@msgContent,@msgCount,@remark,@filepath,@issend,@num,@fileurl,@isread,@iscall,@starttime,@mobiles,@isaudit,@isP2p)");
            strSql.Append(";select SCOPE_IDENTITY() as id");
            SqlParameter[] parameters = {                  
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@taskName", SqlDbType.VarChar,400),
					new SqlParameter("@msgContent", SqlDbType.VarChar,1000),
					new SqlParameter("@msgCount", SqlDbType.Int,4),
					new SqlParameter("@remark", SqlDbType.VarChar,50),
					new SqlParameter("@filepath", SqlDbType.VarChar,128),
					new SqlParameter("@issend", SqlDbType.Int,4),
					new SqlParameter("@num", SqlDbType.Int,4),			
					new SqlParameter("@fileurl", SqlDbType.VarChar,128),        
					new SqlParameter("@isread", SqlDbType.Int,4),                    
					new SqlParameter("@iscall", SqlDbType.Int,4),
                    new SqlParameter("@starttime", SqlDbType.VarChar,30),
                    new SqlParameter("@mobiles",SqlDbType.Text),
                    new SqlParameter("@isaudit", SqlDbType.Int,4),
                    new SqlParameter("@isP2p", SqlDbType.Int,4)
                    };         
            parameters[0].Value = model.userid;
            parameters[1].Value = model.taskName;
            parameters[2].Value = model.msgContent;          
            parameters[3].Value = model.msgCount;
            parameters[4].Value = model.remark;
            parameters[5].Value = model.filepath;
            parameters[6].Value = model.issend;
            parameters[7].Value = model.num;
            parameters[8].Value = model.fileurl;
            parameters[9].Value = model.isread;
            parameters[10].Value = model.iscall;
            // Index 11 is starttime, placed between iscall and mobiles to match the array above.
            // The Value lines must follow that array order, not the column list.
            parameters[11].Value = model.startTime;
            parameters[12].Value = model.mobiles;
            parameters[13].Value = model.isaudit;
            // isP2p is written only by this insert. Update(task) works on sub-tasks and never sets
            // it, while getParentModelForResort and GetParentModel(string) read it back.
            parameters[14].Value = model.isP2p;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }

        public int Update(Model.task model)
        {
            StringBuilder strSql = new StringBuilder();
            // Overwrites eleven columns of one sub-task found by taskID. absolutepath,
            // parenttaskid, priority, islocked, num, mobiles, ExtNo and phoneType keep their
            // stored values, so changing those needs other SQL such as UpdateSql.
            strSql.Append("update tbl_sms_sub_task set ");
            strSql.Append("interfaceID=@interfaceID,");
            strSql.Append("userid=@userid,");
            strSql.Append("taskName=@taskName,");
            strSql.Append("msgContent=@msgContent,");
            strSql.Append("msgCount=@msgCount,");
            strSql.Append("remark=@remark,");
            strSql.Append("status=@status,");
            strSql.Append("startTime=@startTime,");
            strSql.Append("errorMsg=@errorMsg,");
            strSql.Append("success=@success,");
            strSql.Append("filepath=@filepath");
            strSql.Append(" where taskID=@taskID ");
            // @taskID is first in the array although the SQL uses it last. Binding is by name, so
            // this works, but the Value lines below follow this array order, with index 0 as the
            // key.
            SqlParameter[] parameters = {
					new SqlParameter("@taskID", SqlDbType.Int,4),
					new SqlParameter("@interfaceID", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@taskName", SqlDbType.VarChar,400),
					new SqlParameter("@msgContent", SqlDbType.VarChar,1000),
					new SqlParameter("@msgCount", SqlDbType.Int,4),
					new SqlParameter("@remark", SqlDbType.VarChar,50),
					new SqlParameter("@status", SqlDbType.SmallInt,2),
					new SqlParameter("@startTime", SqlDbType.VarChar,30),
					new SqlParameter("@errorMsg", SqlDbType.VarChar,100),
					new SqlParameter("@success", SqlDbType.Int,4),
					new SqlParameter("@filepath", SqlDbType.VarChar,128)};
            parameters[0].Value = model.taskID;
            parameters[1].Value = model.interfaceID;
            parameters[2].Value = model.userid;
            parameters[3].Value = model.taskName;
            parameters[4].Value = model.msgContent;
            parameters[5].Value = model.msgCount;
            parameters[6].Value = model.remark;
            // status is bound as SmallInt, so a model value outside -32768..32767 cannot be
            // converted when the command runs.
            parameters[7].Value = model.status;
            parameters[8].Value = model.startTime;
            parameters[9].Value = model.errorMsg;
            parameters[10].Value = model.success;
            parameters[11].Value = model.filepath;
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        public int UpdateSql(string strSql)
        {
            // Runs caller-built SQL and returns the helper's integer result. It takes the same
            // path as executeSql without discarding the value.
            return DbHelperSQL.ExecuteSql(strSql);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int taskID)
        {

            StringBuilder strSql = new StringBuilder();
            // Removes one sub-task row only; the parent in tbl_sms_task has to be removed
            // separately with DeleteParent.
            strSql.Append("delete from tbl_sms_sub_task ");
            strSql.Append(" where taskID=@taskID ");
            SqlParameter[] parameters = {
					new SqlParameter("@taskID", SqlDbType.Int,4)			};
            parameters[0].Value = taskID;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
       
        /// <summary>
        /// 得到一个短信子任务实体
        /// </summary>
        public Model.task GetModel(int taskID)
        {

            StringBuilder strSql = new StringBuilder();
            // with(nolock) reads without taking shared locks, so the returned row can reflect
            // changes another session has not yet committed.
            strSql.Append("select  top 1 * from tbl_sms_sub_task with(nolock) ");
            strSql.Append(" where taskID=@taskID ");
            SqlParameter[] parameters = {
					new SqlParameter("@taskID", SqlDbType.Int,4)			};
            parameters[0].Value = taskID;

            // The model is created before the query but returned only when a row exists. No
            // matching row gives null, so callers must check for it.
            Model.task model = new Model.task();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Each guard tests the column's text. DBNull.ToString() is the empty string, so
                // NULL columns are skipped and the model keeps its default. Non-empty text goes to
                // int.Parse, which throws FormatException for anything but an integer literal.
                if (ds.Tables[0].Rows[0]["taskID"].ToString() != "")
                {
                    model.taskID = int.Parse(ds.Tables[0].Rows[0]["taskID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["interfaceID"].ToString() != "")
                {
                    model.interfaceID = int.Parse(ds.Tables[0].Rows[0]["interfaceID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["userid"].ToString() != "")
                {
                    model.userid = int.Parse(ds.Tables[0].Rows[0]["userid"].ToString());
                }
                // String columns are copied without a guard, so a NULL taskName or msgContent
                // becomes the empty string rather than null.
                model.taskName = ds.Tables[0].Rows[0]["taskName"].ToString();
                model.msgContent = ds.Tables[0].Rows[0]["msgContent"].ToString();
                if (ds.Tables[0].Rows[0]["msgCount"].ToString() != "")
                {
                    model.msgCount = int.Parse(ds.Tables[0].Rows[0]["msgCount"].ToString());
                }
                model.remark = ds.Tables[0].Rows[0]["remark"].ToString();
                if (ds.Tables[0].Rows[0]["status"].ToString() != "")
                {
                    model.status = int.Parse(ds.Tables[0].Rows[0]["status"].ToString());
                }
                if (ds.Tables[0].Rows[0]["startTime"].ToString() != "")
                {
                    model.startTime = ds.Tables[0].Rows[0]["startTime"].ToString();
                }
                model.errorMsg = ds.Tables[0].Rows[0]["errorMsg"].ToString();
                if (ds.Tables[0].Rows[0]["success"].ToString() != "")
                {
                    model.success = int.Parse(ds.Tables[0].Rows[0]["success"].ToString());
                }
                if (ds.Tables[0].Rows[0]["createTime"].ToString() != "")
                {
                    // createTime is turned into text and parsed back with DateTime.Parse under the
                    // current culture. The default text form carries no fractional seconds, so
                    // milliseconds are lost.
                    model.createTime = DateTime.Parse(ds.Tables[0].Rows[0]["createTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["filepath"].ToString() != "")
                {
                    model.filepath = ds.Tables[0].Rows[0]["filepath"].ToString();
                }
                if (ds.Tables[0].Rows[0]["absolutepath"].ToString() != "")
                {
                    model.absolutepath = ds.Tables[0].Rows[0]["absolutepath"].ToString();
                }
                if (ds.Tables[0].Rows[0]["parenttaskid"].ToString() != "")
                {
                    model.parenttaskid = int.Parse(ds.Tables[0].Rows[0]["parenttaskid"].ToString());
                }
                if (ds.Tables[0].Rows[0]["priority"].ToString() != "")
                {
                    model.priority = int.Parse(ds.Tables[0].Rows[0]["priority"].ToString());
                }
                if (ds.Tables[0].Rows[0]["islocked"].ToString() != "")
                {
                    // The islocked column lands in Islocked, which shows whether GetModel() or
                    // GetInterfaceModel has already set the row's lock flag.
                    model.Islocked = int.Parse(ds.Tables[0].Rows[0]["islocked"].ToString());
                }
                if (ds.Tables[0].Rows[0]["num"].ToString() != "")
                {
                    model.num = int.Parse(ds.Tables[0].Rows[0]["num"].ToString());
                }
                model.mobiles = ds.Tables[0].Rows[0]["mobiles"].ToString();
                // phoneType is mapped only here; in every other sub-task reader in this class
                // PhoneType stays at its default.
                if(ds.Tables[0].Rows[0]["phoneType"].ToString() != "")
                {
                    model.PhoneType = int.Parse(ds.Tables[0].Rows[0]["phoneType"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 得到一个短信子任务log实体
        /// </summary>
        public Model.task GetModelLog(int taskID)
        {

            StringBuilder strSql = new StringBuilder();
            // Reads the log copy of a sub-task and maps the same columns as GetModel(int) except
            // phoneType. Without the nolock hint it waits for locks held by writers.
            strSql.Append("select  top 1 * from tbl_sms_sub_task_log ");
            strSql.Append(" where taskID=@taskID ");
            SqlParameter[] parameters = {
					new SqlParameter("@taskID", SqlDbType.Int,4)			};
            parameters[0].Value = taskID;

            Model.task model = new Model.task();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["taskID"].ToString() != "")
                {
                    model.taskID = int.Parse(ds.Tables[0].Rows[0]["taskID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["interfaceID"].ToString() != "")
                {
                    model.interfaceID = int.Parse(ds.Tables[0].Rows[0]["interfaceID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["userid"].ToString() != "")
                {
                    model.userid = int.Parse(ds.Tables[0].Rows[0]["userid"].ToString());
                }
                model.taskName = ds.Tables[0].Rows[0]["taskName"].ToString();
                model.msgContent = ds.Tables[0].Rows[0]["msgContent"].ToString();
                if (ds.Tables[0].Rows[0]["msgCount"].ToString() != "")
                {
                    model.msgCount = int.Parse(ds.Tables[0].Rows[0]["msgCount"].ToString());
                }
                model.remark = ds.Tables[0].Rows[0]["remark"].ToString();
                if (ds.Tables[0].Rows[0]["status"].ToString() != "")
                {
                    model.status = int.Parse(ds.Tables[0].Rows[0]["status"].ToString());
                }
                if (ds.Tables[0].Rows[0]["startTime"].ToString() != "")
                {
                    model.startTime = ds.Tables[0].Rows[0]["startTime"].ToString();
                }
                model.errorMsg = ds.Tables[0].Rows[0]["errorMsg"].ToString();
                if (ds.Tables[0].Rows[0]["success"].ToString() != "")
                {
                    model.success = int.Parse(ds.Tables[0].Rows[0]["success"].ToString());
                }
                if (ds.Tables[0].Rows[0]["createTime"].ToString() != "")
                {
                    model.createTime = DateTime.Parse(ds.Tables[0].Rows[0]["createTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["filepath"].ToString() != "")
                {
                    model.filepath = ds.Tables[0].Rows[0]["filepath"].ToString();
                }
                if (ds.Tables[0].Rows[0]["absolutepath"].ToString() != "")
                {
                    model.absolutepath = ds.Tables[0].Rows[0]["absolutepath"].ToString();
                }
                if (ds.Tables[0].Rows[0]["parenttaskid"].ToString() != "")
                {
                    model.parenttaskid = int.Parse(ds.Tables[0].Rows[0]["parenttaskid"].ToString());
                }
                if (ds.Tables[0].Rows[0]["priority"].ToString() != "")
                {
                    model.priority = int.Parse(ds.Tables[0].Rows[0]["priority"].ToString());
                }
                if (ds.Tables[0].Rows[0]["islocked"].ToString() != "")
                {
                    model.Islocked = int.Parse(ds.Tables[0].Rows[0]["islocked"].ToString());
                }
                if (ds.Tables[0].Rows[0]["num"].ToString() != "")
                {
                    model.num = int.Parse(ds.Tables[0].Rows[0]["num"].ToString());
                }
                model.mobiles = ds.Tables[0].Rows[0]["mobiles"].ToString();
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 从队列表加载一个子任务实体
        /// </summary>
        public Model.task GetModel()
        {
            StringBuilder strSql = new StringBuilder();
            // Takes the lowest priority number first among pending, unlocked sub-tasks on any
            // interface. Equal priorities have no tiebreaker, so the server chooses among them.
            // GetInterfaceModel orders the opposite way, by priority desc.
            strSql.Append("select  top 1 * from tbl_sms_sub_task where status=0 and islocked=0 ");
            strSql.Append("order by priority asc ");

            SqlParameter[] parameters = { };
            Model.task model = new Model.task();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Maps fewer columns than GetModel(int): priority, islocked, num, mobiles and
                // phoneType stay at the model's defaults.
                if (ds.Tables[0].Rows[0]["taskID"].ToString() != "")
                {
                    model.taskID = int.Parse(ds.Tables[0].Rows[0]["taskID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["interfaceID"].ToString() != "")
                {
                    model.interfaceID = int.Parse(ds.Tables[0].Rows[0]["interfaceID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["userid"].ToString() != "")
                {
                    model.userid = int.Parse(ds.Tables[0].Rows[0]["userid"].ToString());
                }
                model.taskName = ds.Tables[0].Rows[0]["taskName"].ToString();
                model.msgContent = ds.Tables[0].Rows[0]["msgContent"].ToString();
                if (ds.Tables[0].Rows[0]["msgCount"].ToString() != "")
                {
                    model.msgCount = int.Parse(ds.Tables[0].Rows[0]["msgCount"].ToString());
                }
                model.remark = ds.Tables[0].Rows[0]["remark"].ToString();
                if (ds.Tables[0].Rows[0]["status"].ToString() != "")
                {
                    model.status = int.Parse(ds.Tables[0].Rows[0]["status"].ToString());
                }
                if (ds.Tables[0].Rows[0]["startTime"].ToString() != "")
                {
                    model.startTime = ds.Tables[0].Rows[0]["startTime"].ToString();
                }
                model.errorMsg = ds.Tables[0].Rows[0]["errorMsg"].ToString();
                if (ds.Tables[0].Rows[0]["success"].ToString() != "")
                {
                    model.success = int.Parse(ds.Tables[0].Rows[0]["success"].ToString());
                }
                if (ds.Tables[0].Rows[0]["createTime"].ToString() != "")
                {
                    model.createTime = DateTime.Parse(ds.Tables[0].Rows[0]["createTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["filepath"].ToString() != "")
                {
                    model.filepath = ds.Tables[0].Rows[0]["filepath"].ToString();
                }
                if (ds.Tables[0].Rows[0]["absolutepath"].ToString() != "")
                {
                    model.absolutepath = ds.Tables[0].Rows[0]["absolutepath"].ToString();
                }
                if (ds.Tables[0].Rows[0]["parenttaskid"].ToString() != "")
                {
                    model.parenttaskid = int.Parse(ds.Tables[0].Rows[0]["parenttaskid"].ToString());
                }
                //锁定
                DbHelperSQL.ExecuteSql("update tbl_sms_sub_task set islocked=1 where taskid=" + model.taskID);
                // The update just before this return has set islocked=1 on this row. GetModel()
                // and GetInterfaceModel both filter on islocked=0, so they skip the row until
                // other SQL resets the flag.
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取因接口异常导致发送失败的状态报告
        /// </summary>
        public List<Model.parenttask> getParentMackStatusModel()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select top 700 * from tbl_sms_task_log with(NOLOCK) where isread=1 and issend in(2,4) ");
            // WeekIndex must be one of two buckets taken from yesterday's day of year divided by 7
            // with integer division. For example, if yesterday was day 45, 45/7 = 6, so rows with
            // WeekIndex 6 or 7 qualify. Only logs with isread=1 and issend 2 or 4 count, at most
            // 700 per call, in no set order.
            strSql.Append("and WeekIndex IN (datepart(dy,getdate()-1)/7,datepart(dy,getdate()-1)/7+1) ");
            SqlParameter[] parameters = { };
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            DataTable dt = ds.Tables[0];
            List<Model.parenttask> list = new List<Model.parenttask>();
            int count = dt.Rows.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // Mapping is handed to DataTablesHelper.getparenttaskmake, and a null result
                    // is skipped, so the list can be shorter than the rows read. No flag is
                    // updated, so repeated calls can return the same rows.
                    Model.parenttask model = Common.DataTablesHelper.getparenttaskmake(dt.Rows[i]);
                    if (model != null)
                        list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// 获取一个父任务日志实体
        /// </summary>
        public Model.parenttask getParentStatusModel()
        {
            StringBuilder strSql = new StringBuilder();
            // Uses the same filter and WeekIndex window as getParentMackStatusModel but takes one
            // row and maps it inline. With no order by, the server picks the row, and nothing is
            // updated, so repeated calls may return the same log.
            strSql.Append("select top 1 * ");
            strSql.Append("from tbl_sms_task_log with(NOLOCK) ");
            strSql.Append("where isread=1 and issend in(2,4) ");
            strSql.Append("and WeekIndex IN (datepart(dy,getdate()-1)/7,datepart(dy,getdate()-1)/7+1) ");
            SqlParameter[] parameters = { };
            Model.parenttask model = new Model.parenttask();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Unlike the other inline parent mappers, this one reads WeekIndex and leaves
                // isP2p unset.
                DataRow row = ds.Tables[0].Rows[0];
                if (row["taskID"].ToString() != "")
                {
                    model.taskID = int.Parse(row["taskID"].ToString());
                }
                if (row["userid"].ToString() != "")
                {
                    model.userid = int.Parse(row["userid"].ToString());
                }
                model.taskName = row["taskName"].ToString();
                model.msgContent = row["msgContent"].ToString();
                if (row["msgCount"].ToString() != "")
                {
                    model.msgCount = int.Parse(row["msgCount"].ToString());
                }
                model.remark = row["remark"].ToString();
                if (row["startTime"].ToString() != "")
                {
                    model.startTime = row["startTime"].ToString();
                }
                if (row["success"].ToString() != "")
                {
                    model.success = int.Parse(row["success"].ToString());
                }
                if (row["num"].ToString() != "")
                {
                    model.num = int.Parse(row["num"].ToString());
                }
                if (row["fileurl"].ToString() != "")
                {
                    model.fileurl = row["fileurl"].ToString();
                }
                if (row["statusfilepath"].ToString() != "")
                {
                    model.statusfilepath = row["statusfilepath"].ToString();
                }
                if (row["iscall"].ToString() != "")
                {
                    model.iscall = int.Parse(row["iscall"].ToString());
                }
                if (row["issend"].ToString() != "")
                {
                    model.issend = int.Parse(row["issend"].ToString());
                }
                if (row["isread"].ToString() != "")
                {
                    model.isread = int.Parse(row["isread"].ToString());
                }
                if (row["ltnum"].ToString() != "")
                {
                    model.ltnum = int.Parse(row["ltnum"].ToString());
                }
                if (row["ydnum"].ToString() != "")
                {
                    model.ydnum = int.Parse(row["ydnum"].ToString());
                }
                if (row["dxnum"].ToString() != "")
                {
                    model.dxnum = int.Parse(row["dxnum"].ToString());
                }
                if (row["readnum"].ToString() != "")
                {
                    model.readnum = int.Parse(row["readnum"].ToString());
                }
                if (row["errnum"].ToString() != "")
                {
                    model.errnum = int.Parse(row["errnum"].ToString());
                }
                model.errormobile = row["errormobile"].ToString();
                model.ydmobile = row["ydmobile"].ToString();
                model.dxmobile = row["dxmobile"].ToString();
                model.ltmobile = row["ltmobile"].ToString();
                model.mobiles = row["mobiles"].ToString();
                model.readerror = row["readerror"].ToString();
                if (row["blackNum"].ToString() != "")
                {
                    model.BlackNum = int.Parse(row["blackNum"].ToString());
                }
                if (row["WeekIndex"].ToString() != "")
                {
                    model.WeekIndex = int.Parse(row["WeekIndex"].ToString());
                }
                model.BlackMobile = row["blackMobile"].ToString();
                model.Extno = row["extno"].ToString();
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 从队列表加载一个父任务实体
        /// </summary>
        public List<Model.parenttask> getParentModel(bool isFirst)
        {
            StringBuilder strSql = new StringBuilder();
            // isFirst=false re-reads every parent already marked isread=1 that still has issend=0,
            // with no row cap. isFirst=true takes up to 1000 unread parents. Both return the
            // lowest taskid first.
            if (isFirst == false)
            {
                strSql.Append("select * ");
                strSql.Append("from tbl_sms_task with(nolock) ");
                strSql.Append("where isread=1 and issend=0 ");
                strSql.Append("order by taskid asc ");
            }
            else
            {
                strSql.Append("select top 1000 * ");
                strSql.Append("from tbl_sms_task with(nolock) ");
                strSql.Append("where isread=0 and issend=0 ");
                strSql.Append("order by taskid asc ");
            }
            SqlParameter[] parameters = { };
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            DataTable dt = ds.Tables[0];
            List<Model.parenttask> list = new List<Model.parenttask>();
            int count = dt.Rows.Count;
            if (count > 0)
            {
                StringBuilder taskIds = new StringBuilder();
                // The IN list is seeded with 0 so it stays valid SQL even when every row maps to
                // null. For example, parents 15 and 16 give "(0, 15, 16) ". Any row whose id is 0
                // would be matched too.
                taskIds.Append("(0");
                for (int i = 0; i < count; i++)
                {
                    // Rows that getparenttaskall2 maps to null are neither returned nor flagged,
                    // so they keep isread=0 and appear again on the next isFirst=true call.
                    Model.parenttask model = Common.DataTablesHelper.getparenttaskall2(dt.Rows[i]);
                    if (model != null)
                    {
                        taskIds.Append(", ").Append(model.taskID);
                        list.Add(model);
                    }
                }
                taskIds.Append(") ");

                // Parents are marked isread=1 first, then every existing sub-task of those parents
                // is deleted, leaving them with no sub-task rows. On an isFirst=false call the
                // update changes nothing, but the delete still runs. The two statements execute
                // separately, not in one transaction here.
                DbHelperSQL.ExecuteSql("update tbl_sms_task set isread=1 where taskid in " + taskIds);
                DbHelperSQL.ExecuteSql("delete from tbl_sms_sub_task where parenttaskid in " + taskIds);
            }
            return list;
        }

        /// <summary>
        /// 从队列表加载一个父任务实体
        /// </summary>
        public List<Model.parenttask> GetParentModelSort2(bool isFirst, string where)
        {
            StringBuilder strSql = new StringBuilder();

            if (isFirst == false)
            {
                strSql.Append("select * ");
                strSql.Append("from tbl_sms_task with(nolock) ");
                strSql.Append("where isread=1 and issend=0 ");
                strSql.Append("order by taskid asc ");
            }
            else
            {
                // isFirst=true raises the cap to 2700 and, unlike getParentModel, accepts an extra
                // filter. isFirst=false ignores where entirely.
                strSql.Append("select top 2700 * ");
                strSql.Append("from tbl_sms_task with(nolock) ");
                strSql.Append("where isread=0 and issend=0 ");
                if (!string.IsNullOrEmpty(where))
                {
                    // where is placed between "issend=0 " and "order by", so it must begin with a
                    // connector such as "and" and end with a space. For example, "and userid=5 "
                    // yields "... issend=0 and userid=5 order by taskid asc".
                    strSql.Append(where);
                }
                strSql.Append("order by taskid asc ");
            }

            SqlParameter[] parameters = { };
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            DataTable dt = ds.Tables[0];
            List<Model.parenttask> list = new List<Model.parenttask>();
            int count = dt.Rows.Count;
            if (count > 0)
            {
                StringBuilder taskIds = new StringBuilder();
                taskIds.Append("(0");
                for (int i = 0; i < count; i++)
                {
                    Model.parenttask model = Common.DataTablesHelper.getparenttaskall2(dt.Rows[i]);
                    if (model != null)
                    {
                        taskIds.Append(", ").Append(model.taskID);
                        list.Add(model);
                    }
                }
                taskIds.Append(") ");

                // Uses the same two steps as getParentModel: mark the returned parents read, then
                // delete their existing sub-task rows.
                DbHelperSQL.ExecuteSql("update tbl_sms_task set isread=1 where taskid in " + taskIds);
                DbHelperSQL.ExecuteSql("delete from tbl_sms_sub_task where parenttaskid in " + taskIds);
            }
            return list;
        }

        /// <summary>
        /// 根据父任务编号获取任务状态
        /// </summary>
        public Model.parenttask getParentLogModel(string taskid)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  * from tbl_sms_task_log with(nolock) where taskid=@taskid");
            SqlParameter[] parameters = {
					new SqlParameter("@taskid", SqlDbType.VarChar,50)			};
            // A null taskid binds DBNull, so taskid=NULL matches nothing and the method returns
            // null.
            parameters[0].Value = (object)taskid ?? DBNull.Value;
            Model.parenttask model = new Model.parenttask();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first row is mapped, through getparenttaskall1. getParentModel(string)
                // reads the live table through getparenttaskall2 instead.
                return Common.DataTablesHelper.getparenttaskall1(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        public Model.parenttask getParentLog2Model(string where)
        {

            StringBuilder strSql = new StringBuilder();
            // With an empty where this returns whichever single log row the server picks.
            // Otherwise the text is prefixed with "where ", so pass only the condition, for
            // example "taskid=42", without the keyword.
            strSql.Append("select top 1 * from tbl_sms_task_log with(nolock) ");
            if (!string.IsNullOrEmpty(where))
            {
                strSql.Append("where ").Append(where);
            }
            SqlParameter[] parameters = { };
            Model.parenttask model = new Model.parenttask();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return Common.DataTablesHelper.getparenttaskall1(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取父任务
        /// </summary>
        public Model.parenttask getParentModel(string taskid)
        {
            StringBuilder strSql = new StringBuilder();
            // Same lookup against the live parent table, without nolock; a null id again yields
            // null.
            strSql.Append("select  * from tbl_sms_task where taskid=@taskid");
            SqlParameter[] parameters = {
					new SqlParameter("@taskid", SqlDbType.VarChar,50)			};
            parameters[0].Value = (object)taskid ?? DBNull.Value;
            Model.parenttask model = new Model.parenttask();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return Common.DataTablesHelper.getparenttaskall2(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 从队列表加载一个父任务实体
        /// </summary>
        public List<Model.parenttask> getParentModelForResort(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // where is appended straight after the issend list, whose text ends in a space, so it
            // should start with "and". Rows with issend 0, 6, 7 or 8 qualify, nothing is flagged,
            // and with no order by the rows come back in server order.
            strSql.Append("select * from tbl_sms_task where issend in (0, 6, 7, 8) " + where);
            SqlParameter[] parameters = { };
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            DataTable dt = ds.Tables[0];
            List<Model.parenttask> list = new List<Model.parenttask>();
            int count = dt.Rows.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // Each row gets a fresh model and is always added. This mapper reads isP2p but
                    // not createTime, filepath, parentuserid or WeekIndex.
                    Model.parenttask model = new Model.parenttask();
                    if (dt.Rows[i]["taskID"].ToString() != "")
                    {
                        model.taskID = int.Parse(dt.Rows[i]["taskID"].ToString());
                    }
                    if (dt.Rows[i]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[i]["userid"].ToString());
                    }
                    model.taskName = dt.Rows[i]["taskName"].ToString();
                    model.msgContent = dt.Rows[i]["msgContent"].ToString();
                    if (dt.Rows[i]["msgCount"].ToString() != "")
                    {
                        model.msgCount = int.Parse(dt.Rows[i]["msgCount"].ToString());
                    }
                    model.remark = dt.Rows[i]["remark"].ToString();
                    if (dt.Rows[i]["startTime"].ToString() != "")
                    {
                        model.startTime = dt.Rows[i]["startTime"].ToString();
                    }
                    if (dt.Rows[i]["success"].ToString() != "")
                    {
                        model.success = int.Parse(dt.Rows[i]["success"].ToString());
                    }
                    if (dt.Rows[i]["num"].ToString() != "")
                    {
                        model.num = int.Parse(dt.Rows[i]["num"].ToString());
                    }
                    if (dt.Rows[i]["fileurl"].ToString() != "")
                    {
                        model.fileurl = dt.Rows[i]["fileurl"].ToString();
                    }
                    if (dt.Rows[i]["statusfilepath"].ToString() != "")
                    {
                        model.statusfilepath = dt.Rows[i]["statusfilepath"].ToString();
                    }
                    if (dt.Rows[i]["iscall"].ToString() != "")
                    {
                        model.iscall = int.Parse(dt.Rows[i]["iscall"].ToString());
                    }
                    if (dt.Rows[i]["issend"].ToString() != "")
                    {
                        model.issend = int.Parse(dt.Rows[i]["issend"].ToString());
                    }
                    if (dt.Rows[i]["isread"].ToString() != "")
                    {
                        model.isread = int.Parse(dt.Rows[i]["isread"].ToString());
                    }
                    if (dt.Rows[i]["ltnum"].ToString() != "")
                    {
                        model.ltnum = int.Parse(dt.Rows[i]["ltnum"].ToString());
                    }
                    if (dt.Rows[i]["ydnum"].ToString() != "")
                    {
                        model.ydnum = int.Parse(dt.Rows[i]["ydnum"].ToString());
                    }
                    if (dt.Rows[i]["dxnum"].ToString() != "")
                    {
                        model.dxnum = int.Parse(dt.Rows[i]["dxnum"].ToString());
                    }
                    if (dt.Rows[i]["readnum"].ToString() != "")
                    {
                        model.readnum = int.Parse(dt.Rows[i]["readnum"].ToString());
                    }
                    if (dt.Rows[i]["errnum"].ToString() != "")
                    {
                        model.errnum = int.Parse(dt.Rows[i]["errnum"].ToString());
                    }
                    if (dt.Rows[i]["isP2p"].ToString() != "")
                    {
                        model.isP2p = int.Parse(dt.Rows[i]["isP2p"].ToString());
                    }
                    model.errormobile = dt.Rows[i]["errormobile"].ToString();
                    model.ydmobile = dt.Rows[i]["ydmobile"].ToString();
                    model.dxmobile = dt.Rows[i]["dxmobile"].ToString();
                    model.ltmobile = dt.Rows[i]["ltmobile"].ToString();
                    model.mobiles = dt.Rows[i]["mobiles"].ToString();
                    model.readerror = dt.Rows[i]["readerror"].ToString();
                    if (dt.Rows[i]["blackNum"].ToString() != "")
                    {
                        model.BlackNum = int.Parse(dt.Rows[i]["blackNum"].ToString());
                    }
                    model.BlackMobile = dt.Rows[i]["blackMobile"].ToString();
                    model.Extno = dt.Rows[i]["extno"].ToString();

                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// 从队列表加载一个父任务实体
        /// </summary>
        public Model.parenttask GetParentModel(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // The 1=1 base lets where start with "and". Because "order by" follows it directly,
            // where must also end with a space. Reading the view makes parentuserid, realname,
            // klnum and klmobile available; no other inline mapper in this class reads them.
            strSql.Append("select  top 1 * from v2_sms_task_u_view where 1=1 " + where);
            strSql.Append("order by taskid asc ");
            SqlParameter[] parameters = { };
            Model.parenttask model = new Model.parenttask();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["taskID"].ToString() != "")
                {
                    model.taskID = int.Parse(ds.Tables[0].Rows[0]["taskID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["userid"].ToString() != "")
                {
                    model.userid = int.Parse(ds.Tables[0].Rows[0]["userid"].ToString());
                }
                model.taskName = ds.Tables[0].Rows[0]["taskName"].ToString();
                model.msgContent = ds.Tables[0].Rows[0]["msgContent"].ToString();
                if (ds.Tables[0].Rows[0]["msgCount"].ToString() != "")
                {
                    model.msgCount = int.Parse(ds.Tables[0].Rows[0]["msgCount"].ToString());
                }
                model.remark = ds.Tables[0].Rows[0]["remark"].ToString();
                if (ds.Tables[0].Rows[0]["startTime"].ToString() != "")
                {
                    model.startTime = ds.Tables[0].Rows[0]["startTime"].ToString();
                }
                if (ds.Tables[0].Rows[0]["parentuserid"].ToString() != "")
                {
                    model.parentuserid = int.Parse(ds.Tables[0].Rows[0]["parentuserid"].ToString());
                }
                model.realname = ds.Tables[0].Rows[0]["realname"].ToString();
                if (ds.Tables[0].Rows[0]["success"].ToString() != "")
                {
                    model.success = int.Parse(ds.Tables[0].Rows[0]["success"].ToString());
                }
                if (ds.Tables[0].Rows[0]["createTime"].ToString() != "")
                {
                    model.createTime = DateTime.Parse(ds.Tables[0].Rows[0]["createTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["filepath"].ToString() != "")
                {
                    model.filepath = ds.Tables[0].Rows[0]["filepath"].ToString();
                }
                if (ds.Tables[0].Rows[0]["statusfilepath"].ToString() != "")
                {
                    model.statusfilepath = ds.Tables[0].Rows[0]["statusfilepath"].ToString();
                }
                if (ds.Tables[0].Rows[0]["num"].ToString() != "")
                {
                    model.num = int.Parse(ds.Tables[0].Rows[0]["num"].ToString());
                }
                if (ds.Tables[0].Rows[0]["fileurl"].ToString() != "")
                {
                    model.fileurl = ds.Tables[0].Rows[0]["fileurl"].ToString();
                }
                if (ds.Tables[0].Rows[0]["issend"].ToString() != "")
                {
                    model.issend = int.Parse(ds.Tables[0].Rows[0]["issend"].ToString());
                }
                if (ds.Tables[0].Rows[0]["isread"].ToString() != "")
                {
                    model.isread = int.Parse(ds.Tables[0].Rows[0]["isread"].ToString());
                }
                if (ds.Tables[0].Rows[0]["iscall"].ToString() != "")
                {
                    model.iscall = int.Parse(ds.Tables[0].Rows[0]["iscall"].ToString());
                }
                if (ds.Tables[0].Rows[0]["ltnum"].ToString() != "")
                {
                    model.ltnum = int.Parse(ds.Tables[0].Rows[0]["ltnum"].ToString());
                }
                if (ds.Tables[0].Rows[0]["ydnum"].ToString() != "")
                {
                    model.ydnum = int.Parse(ds.Tables[0].Rows[0]["ydnum"].ToString());
                }
                if (ds.Tables[0].Rows[0]["dxnum"].ToString() != "")
                {
                    model.dxnum = int.Parse(ds.Tables[0].Rows[0]["dxnum"].ToString());
                }
                if (ds.Tables[0].Rows[0]["readnum"].ToString() != "")
                {
                    model.readnum = int.Parse(ds.Tables[0].Rows[0]["readnum"].ToString());
                }
                if (ds.Tables[0].Rows[0]["errnum"].ToString() != "")
                {
                    model.errnum = int.Parse(ds.Tables[0].Rows[0]["errnum"].ToString());
                }
                if (ds.Tables[0].Rows[0]["isP2p"].ToString() != "")
                {
                    model.isP2p = int.Parse(ds.Tables[0].Rows[0]["isP2p"].ToString());
                }
                // The three operator-style mobile lists and mobiles are copied unguarded, so NULLs
                // become empty strings.
                model.errormobile = ds.Tables[0].Rows[0]["errormobile"].ToString();
                model.ydmobile = ds.Tables[0].Rows[0]["ydmobile"].ToString();
                model.dxmobile = ds.Tables[0].Rows[0]["dxmobile"].ToString();
                model.ltmobile = ds.Tables[0].Rows[0]["ltmobile"].ToString();
                model.mobiles = ds.Tables[0].Rows[0]["mobiles"].ToString();
                if (ds.Tables[0].Rows[0]["klnum"].ToString() != "")
                {
                    model.klnum = int.Parse(ds.Tables[0].Rows[0]["klnum"].ToString());
                }
                model.klmobile = ds.Tables[0].Rows[0]["klmobile"].ToString();
                model.readerror = ds.Tables[0].Rows[0]["readerror"].ToString();
                if (ds.Tables[0].Rows[0]["blackNum"].ToString() != "")
                {
                    model.BlackNum = int.Parse(ds.Tables[0].Rows[0]["blackNum"].ToString());
                }
                model.BlackMobile = ds.Tables[0].Rows[0]["blackMobile"].ToString();
                model.Extno = ds.Tables[0].Rows[0]["extno"].ToString();
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 从队列表加载一个子任务列表实体
        /// </summary>
        public Model.task GetInterfaceModel(int interfaceid)
        {
            StringBuilder strSql = new StringBuilder();
            // Joins each sub-task to its parent on b.taskid = a.parenttaskid. The parent needs
            // issend 0 or 1 and a due start time, using the same rules as isExistTask but on the
            // parent's time. The sub-task must be pending, unlocked and on this interface. The
            // highest priority wins, then the smallest taskid: with priorities 5 and 9 the 9 row
            // is taken, and between two 9s the lower id.
            strSql.Append("select  top 1 a.* from tbl_sms_sub_task a,tbl_sms_task b where (b.issend=1 or b.issend=0) and a.status=0 and b.taskid=a.parenttaskid and a.islocked=0 and (b.startTime<=@startTime or b.startTime='1900-1-1' or b.startTime='' or b.startTime is null) and a.interfaceid=@interfaceid order by a.priority desc,a.taskid asc ");
            SqlParameter[] parameters = {
					new SqlParameter("@startTime", SqlDbType.DateTime),
                    new SqlParameter("@interfaceid", SqlDbType.Int,4)
            };
            parameters[0].Value = System.DateTime.Now;
            parameters[1].Value = interfaceid;
            Model.task model = new Model.task();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["taskID"].ToString() != "")
                {
                    model.taskID = int.Parse(ds.Tables[0].Rows[0]["taskID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["interfaceID"].ToString() != "")
                {
                    model.interfaceID = int.Parse(ds.Tables[0].Rows[0]["interfaceID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["userid"].ToString() != "")
                {
                    model.userid = int.Parse(ds.Tables[0].Rows[0]["userid"].ToString());
                }
                model.taskName = ds.Tables[0].Rows[0]["taskName"].ToString();
                model.msgContent = ds.Tables[0].Rows[0]["msgContent"].ToString();
                if (ds.Tables[0].Rows[0]["msgCount"].ToString() != "")
                {
                    model.msgCount = int.Parse(ds.Tables[0].Rows[0]["msgCount"].ToString());
                }
                model.remark = ds.Tables[0].Rows[0]["remark"].ToString();
                if (ds.Tables[0].Rows[0]["status"].ToString() != "")
                {
                    model.status = int.Parse(ds.Tables[0].Rows[0]["status"].ToString());
                }
                if (ds.Tables[0].Rows[0]["startTime"].ToString() != "")
                {
                    model.startTime = ds.Tables[0].Rows[0]["startTime"].ToString();
                }
                model.errorMsg = ds.Tables[0].Rows[0]["errorMsg"].ToString();
                if (ds.Tables[0].Rows[0]["success"].ToString() != "")
                {
                    model.success = int.Parse(ds.Tables[0].Rows[0]["success"].ToString());
                }
                if (ds.Tables[0].Rows[0]["createTime"].ToString() != "")
                {
                    model.createTime = DateTime.Parse(ds.Tables[0].Rows[0]["createTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["filepath"].ToString() != "")
                {
                    model.filepath = ds.Tables[0].Rows[0]["filepath"].ToString();
                }
                if (ds.Tables[0].Rows[0]["absolutepath"].ToString() != "")
                {
                    model.absolutepath = ds.Tables[0].Rows[0]["absolutepath"].ToString();
                }
                if (ds.Tables[0].Rows[0]["parenttaskid"].ToString() != "")
                {
                    model.parenttaskid = int.Parse(ds.Tables[0].Rows[0]["parenttaskid"].ToString());
                }
                //锁定
                DbHelperSQL.ExecuteSql("update tbl_sms_sub_task set islocked=1 where taskid=" + model.taskID);
                // The preceding update has set islocked=1 on the returned sub-task, so later calls
                // for this interface and GetModel() skip it. As in GetModel(), priority, num,
                // mobiles and phoneType are not mapped.
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetInterfaceCountList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT SUM(msgCount) AS total, SUM(success) AS success,SUM(success*num) AS allsuccess, interfaceName,interfaceID FROM interface_task_count_view ");
            // strWhere must not be null because Trim is called on it; pass an empty or blank
            // string for no filter. Each interface gets one row: total sums msgCount, success sums
            // success, and allsuccess sums success*num. For example, rows with success 10/num 2
            // and success 5/num 1 give success 15 and allsuccess 25.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" GROUP BY interfaceName,interfaceID ");
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetVoucherCountList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Totals SMS and MMS vouchers and money per account, grouping by every column that is
            // not summed. strWhere goes after "where" and must not be null.
            strSql.Append("select account, company, realname, serviceaccount, financialaccount, ");
            strSql.Append("businessaccount, sum(mmsallvoucher) as mmsallvoucher, ");
            strSql.Append("sum(smsallvoucher) as smsallvoucher, sum(mmsallmoney) as mmsallmoney, ");
            strSql.Append("sum(smsallmoney) as smsallmoney, userid ");
            strSql.Append("from sms_mms_statis_tbl_voucher ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by account, company, realname, serviceaccount, financialaccount, ");
            strSql.Append("businessaccount, userid");
            strSql.Append(" /*<!--<%if(join){%-->");
            strSql.Append("<!--INNER JOIN mer_bizuser b ON a.userid = b.userid<%}%>-->*/");
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetCountList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Gives one row per user. total sums msgCount, success sums success, tasknum counts
            // task rows, alltotalsuccess sums msgCount*num, and allsuccess sums success*num. For
            // example, one row with msgCount 3, success 2 and num 4 adds 3, 2, 1, 12 and 8.
            strSql.Append("SELECT SUM(msgCount) AS total, SUM(success) AS success, COUNT(taskID) AS tasknum,SUM(msgCount*num) AS alltotalsuccess,SUM(success*num) AS allsuccess, realname, company,account,userid FROM count_task_view ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" GROUP BY userid, realname, company,account ");
            return DbHelperSQL.Query(strSql.ToString());
        }

        public int StopZZTask(int taskid, int userid, int num, out int interfaceid)
        {
            // Calls stored procedure StopZZTask. @interface is set to Output below, which is what
            // lets its value come back through interfaceid. The int result is whatever
            // RunProcedureGetReturnInterface reports for the call.
            SqlParameter[] parameters = {
					new SqlParameter("@taskid", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@num", SqlDbType.Int),
					new SqlParameter("@interface", SqlDbType.Int)
            };
            parameters[0].Value = taskid;
            parameters[1].Value = userid;
            parameters[2].Value = num;
            parameters[3].Direction = ParameterDirection.Output;
            return DbHelperSQL.RunProcedureGetReturnInterface("StopZZTask", parameters, out interfaceid);
        }

        public int FinishStatus(int taskid, string table, out int interfaceid)
        {
            // Same pattern for FinishStatusTask. The table name is passed as a VarChar(30) value,
            // and SqlParameter trims a longer string to 30 characters. @interface comes back
            // through interfaceid.
            SqlParameter[] parameters = {
					new SqlParameter("@taskid", SqlDbType.Int,4),
					new SqlParameter("@table", SqlDbType.VarChar, 30),
					new SqlParameter("@interface", SqlDbType.Int)
            };
            parameters[0].Value = taskid;
            parameters[1].Value = table;
            parameters[2].Direction = ParameterDirection.Output;
            return DbHelperSQL.RunProcedureGetReturnInterface("FinishStatusTask", parameters, out interfaceid);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetTaskCountList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Sums msgCount per parent task over the matching sub-task rows. Only the total column
            // is selected, so rows carry no parent id and have no set order. strWhere must not be
            // null.
            strSql.Append("SELECT SUM(msgCount) AS total FROM tbl_sms_sub_task with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" GROUP BY parenttaskid ");
            return DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Reads the live sub-task table without a row limit, optionally filtered. strWhere is
            // the condition without the "where" keyword and must not be null.
            strSql.Append("select * FROM tbl_sms_sub_task with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetLogList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Same read against the sub-task log table.
            strSql.Append("select * FROM tbl_sms_sub_task_log with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetParentList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Only parents created within the last 5 seconds of the database clock, with msgCount
            // above 0 and issend=0, qualify. strWhere follows the base filter directly, so it must
            // be a continuation such as "and userid=3", or empty.
            strSql.Append("SELECT * FROM tbl_sms_task with(nolock) where createtime>=DATEADD(s,-5,getdate()) and msgCount>0 and issend=0 ");
            strSql.Append(strWhere);
            return DbHelperSQL.Query(strSql.ToString());
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetParentTaskModelList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // "where " is already written, so strWhere is required. An empty string leaves a bare
            // WHERE that fails to parse, and null appends nothing with the same result.
            strSql.Append("SELECT * FROM tbl_sms_task with(nolock) where ");
            strSql.Append(strWhere);

            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetParentTaskModelLists(string strWhere, string tops)
        {
            // A null or empty tops falls back to 500. The text is placed after TOP as given, so it
            // must be a number; "50", for example, gives "SELECT top 50 *".
            if (string.IsNullOrEmpty(tops))
            {
                tops = "500";
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT top ").Append(tops).Append(" * ");
            strSql.Append("FROM tbl_sms_task with(nolock) ");
            strSql.Append("where ").Append(strWhere);

            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 是否存在任务
        /// </summary>
        public bool GetParentTaskModelListForCheck(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Checks for any parent matching the required condition, fetching only TaskID of one
            // row because only existence matters.
            strSql.Append("SELECT top 1 TaskID FROM tbl_sms_task with(nolock) where ");
            strSql.Append(strWhere);

            return DbHelperSQL.Exists(strSql.ToString());
        }


        public DataSet GetParentTask(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // Log rows qualify when their starttime is at least 4320 minutes (72 hours) before the
            // database's current time and issend is 2 or 4. The result is capped at 5000 rows with
            // no order, and where must begin with "and" to extend the filter.
            strSql.Append("SELECT top 5000 * FROM tbl_sms_task_log with(nolock) where starttime<=DATEADD(mi,-4320,getdate()) and issend in (2,4)  ");
            strSql.Append(where);
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetSubTask()
        {
            StringBuilder strSql = new StringBuilder();
            // Returns log sub-tasks with status=3 and ismakestatus=0. Nothing is updated here, so
            // the same rows return until other SQL changes ismakestatus.
            strSql.Append("SELECT * FROM tbl_sms_sub_task_log with(nolock) where ismakestatus=0 and status=3 ");
            return DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            // Top of 0 or less omits TOP and returns every matching row; Top=20 gives "select  top
            // 20 *".
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" * ");
            strSql.Append(" FROM tbl_sms_sub_task with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // "order by" is always appended, so filedOrder must be a non-empty sort expression
            // such as "priority desc" or the query fails to parse. strWhere must be non-null.
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder, out int recordcount)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@TableList", SqlDbType.VarChar,500),
					new SqlParameter("@TableName", SqlDbType.VarChar,50),
                    new SqlParameter("@SelectWhere", SqlDbType.VarChar,4000),
                    new SqlParameter("@SelectOrderId", SqlDbType.VarChar,20),
                    new SqlParameter("@SelectOrder", SqlDbType.VarChar,200),
					new SqlParameter("@intPageNo", SqlDbType.Int),
					new SqlParameter("@intPageSize", SqlDbType.Int),
                    new SqlParameter("@RecordCount", SqlDbType.Int)};
            // Paging is delegated to stored procedure getdataset. The C# arguments come as
            // PageSize, PageIndex, but binding is by name, so PageIndex reaches @intPageNo and
            // PageSize reaches @intPageSize. strWhere longer than 4000 characters is trimmed by
            // the parameter size. @RecordCount is Output and returns through recordcount.
            parameters[0].Value = TableList;
            parameters[1].Value = TableName;
            parameters[2].Value = strWhere;
            parameters[3].Value = SelectOrderId;
            parameters[4].Value = SelectOrder;
            parameters[5].Value = PageIndex;
            parameters[6].Value = PageSize;
            parameters[7].Direction = ParameterDirection.Output;
            return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
        }
        #region 代理商短彩信财务账单
        /// <summary>
        /// 获取财务账单统计数据SMS
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public DataSet GetSmsVoucherCountList(string strWhere)
        {
            // One row per account with summed smsvoucher and smsmoney from user_sms_voucher.
            // strWhere is the condition only and must not be null.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select userid, account, company, serviceaccount, financialaccount, ");
            strSql.Append("businessaccount, sum(smsvoucher) as smsvoucher, ");
            strSql.Append("sum(smsmoney) as smsmoney ");
            strSql.Append("from user_sms_voucher ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by userid, account, company, serviceaccount, financialaccount, ");
            strSql.Append("businessaccount ");
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获取财务账单统计数据MMS
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public DataSet GetMmsVoucherCountList(string strWhere)
        {
            // Same per-account grouping for MMS, reading user_mms_voucher.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select userid, account, company, serviceaccount, financialaccount, ");
            strSql.Append("businessaccount, sum(mmsvoucher) as mmsvoucher, ");
            strSql.Append("sum(mmsmoney) as mmsmoney ");
            strSql.Append("from user_mms_voucher ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by userid, account, company, serviceaccount, financialaccount, ");
            strSql.Append("businessaccount ");
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获取财务账单统计数据VMS
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public DataSet GetVmsVoucherCountList(string strWhere)
        {
            // Reads user_vms_voucher but returns the sums under the names mmsvoucher and mmsmoney,
            // so callers read the VMS totals by those column names.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select userid, account, company, serviceaccount, financialaccount, ");
            strSql.Append("businessaccount, sum(mmsvoucher) as mmsvoucher, ");
            strSql.Append("sum(mmsmoney) as mmsmoney ");
            strSql.Append("from user_vms_voucher ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by userid, account, company, serviceaccount, financialaccount, ");
            strSql.Append("businessaccount ");
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得按天统计数据[筛选条件SMS,整体]
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public DataSet GetSmsDayWholeVoucherStatisList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Style 120 formats a datetime as yyyy-mm-dd hh:mi:ss. Converting to varchar(10) keeps
            // only yyyy-mm-dd, so grouping on that string gives one row per calendar day under the
            // original name smscreatetime. The row order is not specified.
            strSql.Append("select convert(varchar(10),smscreatetime,120) as smscreatetime, ");
            strSql.Append("sum(smsvoucher) as smsvoucher, sum(smsmoney) as smsmoney ");
            strSql.Append("from user_sms_voucher ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by convert(varchar(10),smscreatetime,120) ");
            return DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得按天统计数据[筛选条件SMS,分公司]
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public DataSet GetSmsDayUnitVoucherStatisList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Same daily bucket, split further by account, so each user gets one row per day.
            strSql.Append("select userid, convert(varchar(10),smscreatetime,120) as smscreatetime, ");
            strSql.Append("account, company, serviceaccount, financialaccount, ");
            strSql.Append("businessaccount, sum(smsvoucher) as smsvoucher, sum(smsmoney) as smsmoney ");
            strSql.Append("from user_sms_voucher ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by userid, convert(varchar(10),smscreatetime,120), account, company, serviceaccount, financialaccount, businessaccount ");
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得按天统计数据[筛选条件MMS,整体]
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public DataSet GetMmsDayWholeVoucherStatisList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Daily MMS totals using the same yyyy-mm-dd cut of mmscreatetime.
            strSql.Append("select convert(varchar(10),mmscreatetime,120) as mmscreatetime, ");
            strSql.Append("sum(mmsvoucher) as mmsvoucher, sum(mmsmoney) as mmsmoney ");
            strSql.Append("from user_mms_voucher ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by convert(varchar(10),mmscreatetime,120) ");
            return DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得按天统计数据[筛选条件MMS,分公司]
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public DataSet GetMmsDayUnitVoucherStatisList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Daily MMS totals per account, grouped on the day string plus every account column.
            strSql.Append("select userid, convert(varchar(10),mmscreatetime,120) as mmscreatetime, ");
            strSql.Append("account, company, serviceaccount, financialaccount, ");
            strSql.Append("businessaccount, sum(mmsvoucher) as mmsvoucher, sum(mmsmoney) as mmsmoney ");
            strSql.Append("from user_mms_voucher ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by userid, convert(varchar(10),mmscreatetime,120), account, company, serviceaccount, financialaccount, businessaccount ");
            return DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得按月统计数据[筛选条件SMS,整体]
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public DataSet GetSmsMonthWholeVoucherStatisList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // varchar(7) keeps the yyyy-mm part of the style 120 text, so rows are grouped by
            // calendar month, and the month string replaces smscreatetime in the result.
            strSql.Append("select convert(varchar(7),smscreatetime,120) as smscreatetime, ");
            strSql.Append("sum(smsvoucher) as smsvoucher, sum(smsmoney) as smsmoney ");
            strSql.Append("from user_sms_voucher ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by convert(varchar(7),smscreatetime,120) ");
            return DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得按月统计数据[筛选条件SMS,分公司]
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public DataSet GetSmsMonthUnitVoucherStatisList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Monthly SMS totals per account, using the same yyyy-mm bucket.
            strSql.Append("select userid, convert(varchar(7),smscreatetime,120) as smscreatetime, ");
            strSql.Append("account, company, serviceaccount, financialaccount, ");
            strSql.Append("businessaccount, sum(smsvoucher) as smsvoucher, sum(smsmoney) as smsmoney ");
            strSql.Append("from user_sms_voucher ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by userid, convert(varchar(7),smscreatetime,120), account, company, serviceaccount, financialaccount, businessaccount ");
            return DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得按月统计数据[筛选条件MMS,整体]
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public DataSet GetMmsMonthWholeVoucherStatisList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Monthly MMS totals across all accounts, using the yyyy-mm cut of mmscreatetime.
            strSql.Append("select convert(varchar(7),mmscreatetime,120) as mmscreatetime, ");
            strSql.Append("sum(mmsvoucher) as mmsvoucher, sum(mmsmoney) as mmsmoney ");
            strSql.Append("from user_mms_voucher ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by convert(varchar(7),mmscreatetime,120) ");
            return DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得按月统计数据[筛选条件MMS,分公司]
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public DataSet GetMmsMonthUnitVoucherStatisList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Monthly MMS totals per account.
            strSql.Append("select userid, convert(varchar(7),mmscreatetime,120) as mmscreatetime, ");
            strSql.Append("account, company, serviceaccount, financialaccount, ");
            strSql.Append("businessaccount, sum(mmsvoucher) as mmsvoucher, sum(mmsmoney) as mmsmoney ");
            strSql.Append("from user_mms_voucher ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by userid, convert(varchar(7),mmscreatetime,120), account, company, serviceaccount, financialaccount, businessaccount ");
            return DbHelperSQL.Query(strSql.ToString());
        }
        #endregion

        public DataSet GetParentListsSql(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Reads the parent log table. Here strWhere is optional, and null or empty skips the
            // WHERE, unlike the Trim-based methods above, which need a non-null string.
            strSql.Append("SELECT * FROM tbl_sms_task_log  with(nolock) ");
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        public DataSet GetParentListsUserid(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Returns each user id once. The parentheses around userid only group the single
            // column, so DISTINCT still applies to the whole row.
            strSql.Append("SELECT distinct(userid) FROM tbl_sms_task_log  with(nolock) ");
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        public DataSet GetParentListsUserMobile(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Returns only userid and mobiles for each matching log row, keeping duplicates.
            strSql.Append("SELECT userid, mobiles FROM tbl_sms_task_log with(nolock)  ");
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetParentTaskLogallsList(string strWhere, string TableList)
        {
            StringBuilder strSql = new StringBuilder();
            // Returns all columns of the log table, filtered only when strWhere is non-empty.
            strSql.Append("SELECT * ");
            strSql.Append("FROM tbl_sms_task_log with(nolock) ");
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(" where ").Append(strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetParentTaskLogallsListTop(int tops, string strWhere, string TableList)
        {
            StringBuilder strSql = new StringBuilder();
            // tops is an int, so TOP always gets a number. 0 yields TOP 0 and no rows, and a
            // negative value is rejected by SQL Server.
            strSql.Append("SELECT top ").Append(tops).Append(" * ");
            strSql.Append("FROM tbl_sms_task_log with(nolock) ");
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(" where ").Append(strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetParentTaskLogList(string strWhere, string TableList)
        {
            StringBuilder strSql = new StringBuilder();
            // TableList becomes the SELECT column list as given, for example "taskid, userid".
            // Null or empty leaves "SELECT  FROM", which does not parse.
            strSql.Append("SELECT ").Append(TableList).Append(" ");
            strSql.Append("FROM tbl_sms_task_log with(nolock) ");
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(" where ").Append(strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
        ///发送记录
        public DataSet GetParentTaskLogWhereList(string strWhere, string SelectOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * ");
            // Reads the log view with an optional filter and optional ordering. SelectOrder is
            // only the expression that follows "order by".
            strSql.Append("FROM v2_sms_task_log_u_view with(nolock) ");
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(" where ").Append(strWhere);
            }
            if (!string.IsNullOrEmpty(SelectOrder))
            {
                strSql.Append(" order by ").Append(SelectOrder);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetTablesWhereList(string strWhere, string table, string SelectOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * ");
            // table is written directly before with(nolock), so it must be a single table or view
            // name, and the hint applies to that object.
            strSql.Append("FROM ").Append(table).Append(" with(nolock) ");
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(" where ").Append(strWhere);
            }
            if (!string.IsNullOrEmpty(SelectOrder))
            {
                strSql.Append(" order by ").Append(SelectOrder);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
        #endregion  BasicMethod
    }
}
