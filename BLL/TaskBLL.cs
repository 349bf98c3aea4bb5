/*
 * Business layer over the task data layer: it runs SMS/MMS task queries and statistics and turns
 * their results into Model objects. Nearly every method passes its arguments to the one TaskDao
 * held in dal. List methods then read the first table of the returned DataSet and turn each row
 * into a model, either through a DataTablesHelper method or by parsing columns inline. The
 * combined statistics methods run one SMS query and one MMS query, map both, and join the rows on
 * a key: user id, statistics time, or both. GetModelByCache keeps task models in
 * LTP.Common.DataCache, and StopZZTask and FinishStatus log any exception and report 0 instead of
 * throwing.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model;
using SQLServerDAL;
using Common;

namespace BLL
{
	public class TaskBLL
	{
		/// <summary>
		/// The only state of the class: one TaskDao per TaskBLL instance, built by this initializer
		/// before the constructor body runs. Every data access below goes through it, so callers
		/// need no setup call before using any method.
		/// </summary>
		private readonly TaskDao dal=new TaskDao();
        #region  BasicMethod
		/// <summary>
		/// Nothing to initialise here; dal is already assigned by its field initializer.
		/// </summary>
		public TaskBLL()
		{}
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        /// <param name="taskID"></param>
        /// <returns></returns>
        public bool Exists(int taskID)
        {
            // Returns the data layer's answer unchanged; this layer adds no validation of taskID.
            return dal.Exists(taskID);
        }

        /// <summary>
        /// Takes the parent task id as a string and returns the data layer's bool unchanged.
        /// </summary>
        public bool isExistInterfaceIsNull(string parenttaskid)
        {
            return dal.isExistInterfaceIsNull(parenttaskid);
        }

        /// <summary>
        /// Same shape as isExistInterfaceIsNull but calls the MMS variant of the data layer check.
        /// </summary>
        public bool isExistMmsInterfaceIsNull(string parenttaskid)
        {
            return dal.isExistMmsInterfaceIsNull(parenttaskid);
        }

        /// <summary>
        /// 查询是否已存在关联的任务
        /// </summary>
        /// <param name="interfaceID"></param>
        /// <returns></returns>
        public bool isExistTask(int interfaceID)
        {
            // Checks by interface id, not task id; the bool comes straight from the data layer.
            return dal.isExistTask(interfaceID);
        }

        /// <summary>
        /// Returns nothing, so unlike Delete the caller cannot see how many rows were affected.
        /// </summary>
        public void DeleteParent(int taskID)
        {
            dal.DeleteParent(taskID);
        }

        /// <summary>
        /// The SQL text goes to the data layer unchanged, and the single object it returns is
        /// handed back as is. The caller builds the whole statement and casts the result.
        /// </summary>
        public object  GetScar(String strsql)
        {
            return dal.GetScar(strsql);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int  Add(Model.task model)
		{
            // Returns the data layer's int result for the insert; this layer neither checks nor
            // changes the model.
            return dal.Add(model);
		}

        /// <summary>
        /// Calls the dal.Add overload whose parameter is a parenttask; C# picks it by the static
        /// type of model, so it is a different insert from Add(Model.task).
        /// </summary>
        public int AddParent(Model.parenttask model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int  Update(Model.task model)
		{
            // Returns the int the data layer reports for the update.
            return dal.Update(model);
		}

        public int UpdateSql(string sql)
        {
            // Runs caller-built SQL and returns the data layer's int. executeSql below runs SQL
            // the same way but returns nothing.
            return dal.UpdateSql(sql);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int  Delete(int taskID)
		{
            // Returns the int the data layer reports for the delete of this task id.
            return dal.Delete(taskID);
		}

        public void executeSql(string sql)
        {

            // No return value, so the caller cannot learn whether the statement changed anything.
            dal.executeSql(sql);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.task GetModel(int taskID)
        {
            // Reads straight from the data layer with no caching; GetModelByCache wraps this same
            // dal call.
            return dal.GetModel(taskID);
        }

        public Model.task GetModelLog(int taskID)
        {
            // Same id lookup as GetModel but through the data layer's log variant.
            return dal.GetModelLog(taskID);
        }

        public List<Model.parenttask> getParentMackStatusModel()
        {
            // Takes no filter; the data layer alone decides which parent tasks are returned.
            return dal.getParentMackStatusModel();
        }

        public Model.parenttask getParentStatusModel() {
            // Returns a single parent task that the data layer picks with no argument from this
            // layer.
            return dal.getParentStatusModel();
        }

        public Model.parenttask GetParentLogModel(int taskID) { 
            // Appending an empty string turns the int into its decimal text, because the data
            // layer method takes a string; for example taskID 42 is passed as "42".
            return dal.getParentLogModel(taskID + "");
        }

        public Model.parenttask GetParentLog2Model(string where)
        {
            // The where text is passed through unchanged to the second log lookup in the data
            // layer.
            return dal.getParentLog2Model(where);
        }

        public Model.parenttask GetParentModel(int taskID) {
            // Same int-to-string conversion as GetParentLogModel, for example 7 becomes "7", but
            // it calls getParentModel instead.
            return dal.getParentModel(taskID + "");
        }

        /// <summary>
        /// 按条件获取第一个父任务
        /// </summary>
        public Model.parenttask GetParentTop1Model(string where)
        {
            // Calls dal.GetParentModel with a capital G. Because C# names are case-sensitive, this
            // is a different method from the getParentModel calls used by the int and bool
            // overloads here.
            return dal.GetParentModel(where);
        }

        public List<Model.parenttask> GetParentModelForResort(string where)
        {
            // Passes the where text through and returns the data layer's list without further
            // mapping.
            return dal.getParentModelForResort(where);
        }

        public List<Model.parenttask> GetParentModel(bool isFirst)
        {
            // The bool overload returns a list, while the int overload above returns one parent
            // task; both reach the data layer's getParentModel with different argument types.
            return dal.getParentModel(isFirst);
        }

        public List<Model.parenttask> GetParentModelSort2(bool isFirst, string where)
        {
            // Passes both the flag and the where text through to the data layer's second sort
            // query.
            return dal.GetParentModelSort2(isFirst,where);
        }

        public Model.task GetModel()
        {
            // The parameterless overload returns whichever single task the data layer selects.
            return dal.GetModel();
        }

        public Model.task GetInterfaceModel(int interfaceid) {
            // Looks a task up by interface id rather than task id.
            return dal.GetInterfaceModel(interfaceid);
        }

        public bool isExistOtherTask(int parenttaskid, int taskid) {
            // Passes both ids through; the data layer decides what counts as another task under
            // that parent.
            return dal.isExistOtherTask(parenttaskid, taskid);
        }



        /// <summary>
        /// 得到一个对象实体，从缓存中。
        /// </summary>
        public Model.task GetModelByCache(int taskID)
        {
            // One cache entry per task id; for example id 7 is stored under "taskModel-7".
            string CacheKey = "taskModel-" + taskID;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            // The data layer is queried only on a cache miss; a hit returns the cached object
            // without touching the database.
            if (objModel == null)
            {
                // Any exception from the data layer, the config read or the cache write is
                // swallowed. If GetModel throws, objModel stays null and null is returned. If a
                // later step throws, the loaded model is still returned but is not cached.
                try
                {
                    objModel = dal.GetModel(taskID);
                    // Null results are not cached, so a missing id goes to the database again on
                    // every call.
                    if (objModel != null)
                    {
                        // The number of minutes comes from the "ModelCache" config setting; the
                        // expiry passed is now plus that many minutes, so a value of 30 gives an
                        // entry that lapses 30 minutes after loading.
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch{ }
            }
            // Casting null gives null. Any non-null object stored under this key must be a
            // Model.task, or the cast throws InvalidCastException.
            return (Model.task)objModel;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // Returns the raw DataSet, leaving the column layout to the caller.
            return dal.GetList(strWhere);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.parenttask> GetNewModelList(string strWhere)
        {
            // Uses the same data layer query as GetParentTaskModelList, but checks for a null
            // DataSet first.
            DataSet ds = dal.GetParentTaskModelList(strWhere);
            if (ds != null)
            {
                // Only the first table is mapped; any further tables in the set are ignored.
                return ParentDataNewTableToList(ds.Tables[0]);
            }
            else
            {
                // A null DataSet gives null, not an empty list, so callers must test for both.
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.parenttask> GetNewModelLists(string strWhere,string tops)
        {
            // tops is passed as a string; the data layer decides how it limits the row count.
            DataSet ds = dal.GetParentTaskModelLists(strWhere, tops);
            if (ds != null)
            {
                // Mapped with the same row converter as GetNewModelList.
                return ParentDataNewTableToList(ds.Tables[0]);
            }
            else
            {
                // Null DataSet from the data layer gives null here as well.
                return null;
            }
        }

        public bool GetNewModelListForCheck(string strWhere)
        {
            // The check runs in the data layer and only a bool comes back, with no rows mapped.
            return dal.GetParentTaskModelListForCheck(strWhere);
        }
        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere,string filedOrder)
        {
            // Top, filter and order text are all passed through; the result stays an unmapped
            // DataSet.
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.task> GetModelList(string strWhere)
        {
            // No null or table-count check: the data layer must return a set with at least one
            // table, or reading Tables[0] throws.
            DataSet ds =dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.task> GetModeLoglList(string strWhere)
        {
            // The log query is mapped with the same converter as the live task list, so rows are
            // expected to share its layout.
            DataSet ds = dal.GetLogList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.counttask> GetCountList(string strWhere)
        {
            // Uses the same data layer query as GetTaskCountList but maps rows through
            // DataTablesHelper.getcounttasks2 instead of reading only the total column.
            DataSet ds = dal.GetCountList(strWhere);
            return DataTableCountToList(ds.Tables[0]);
        }

        public List<Model.parenttask> FinishStatusTasks()
        {
            // Takes no filter; the rows are mapped with ParentDataTableToList.
            DataSet ds = dal.FinishStatusTasks();
            return ParentDataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 中止在执行的子任务为停止完成状态
        /// </summary>
        /// <param name="taskid"></param>
        /// <returns></returns>
        public int StopZZTask(int taskid, int userid,int num, out int interfaceid)
        {
            // On success the data layer's return value and interfaceid pass straight through.
            try
            {
                return dal.StopZZTask(taskid, userid, num, out interfaceid);
            }
            catch (Exception ex)
            {
                // The message, source and full text are logged separately, and then the exception
                // object is logged too, so a single failure writes four log entries.
                LogsHelper.Error("TaskBLL {0} # ", ex.Message);
                LogsHelper.Error("TaskBLL {0} # ", ex.Source);
                LogsHelper.Error("TaskBLL {0} # ", ex.ToString());
                LogsHelper.Error(ex);
                // C# requires the out parameter to be set on every path. Callers therefore see
                // interfaceid 0 and a return of 0 after any failure, and no exception reaches
                // them.
                interfaceid = 0;
                return 0;
            }
        }

        /// <summary>
        /// 置成完成状态
        /// </summary>
        /// <param name="taskid"></param>
        /// <returns></returns>
        public int FinishStatus(int taskid,string table,out int interfaceid)
        {
            try
            {
                // The table name is passed through to the data layer, which decides which table's
                // row it marks.
                return dal.FinishStatus(taskid, table, out interfaceid);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("TaskBLL {0} # ", ex.Message);
                LogsHelper.Error("TaskBLL {0} # ", ex.Source);
                LogsHelper.Error("TaskBLL {0} # ", ex.ToString());
                LogsHelper.Error(ex);
                // Same failure contract as StopZZTask: logged, interfaceid 0, return value 0.
                interfaceid = 0;
                return 0;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.counttask> GetTaskCountList(string strWhere)
        {
            // Only the total column is read from each row; see DataTableTaskCountToList.
            DataSet ds = dal.GetCountList(strWhere);
            return DataTableTaskCountToList(ds.Tables[0]);
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.countvoucher> GetVoucherCountList(string strWhere)
        {
            DataSet ds = dal.GetVoucherCountList(strWhere);
            // Mapped with DataTablesHelper.getcountvoucher through DataTableVoucherCountToList.
            return DataTableVoucherCountToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.counttask> GetInterfaceCountList(string strWhere)
        {
            DataSet ds = dal.GetInterfaceCountList(strWhere);
            // Interface statistics rows are mapped with DataTablesHelper.getcounttasks1.
            return DataTableInterfaceCountToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.parenttask> GetParentTaskModelList(string strWhere)
        {
            // Same query as GetNewModelList, but with no null check, so a null DataSet throws here
            // instead of giving null.
            DataSet ds = dal.GetParentTaskModelList(strWhere);
            return ParentDataNewTableToList(ds.Tables[0]);
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.parenttask> GetParentModelList(string strWhere)
        {
            // Uses the data layer's parent list query with the same row converter as
            // GetParentTaskModelList.
            DataSet ds = dal.GetParentList(strWhere);
            return ParentDataNewTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.parenttask> GetParentTask(string where)
        {
            DataSet ds = dal.GetParentTask(where);
            // Rows are mapped with the log converter, DataTablesHelper.getparenttasklogs1.
            return ParentDataLogTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// Converts each row of the table in order. An empty table gives an empty list, never null.
        /// </summary>
        public List<Model.parenttask> ParentDataLogTableToList(DataTable dt)
        {
            List<Model.parenttask> modelList = new List<Model.parenttask>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.parenttask model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.parenttask();
                    // The object created on the line above is replaced at once by the helper's
                    // result. Whatever the helper returns is added, because this converter has no
                    // null check.
                    model = DataTablesHelper.getparenttasklogs1(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        public List<Model.task> GetSubTask()
        {
            // Takes no filter; rows whose helper result is null are dropped by DataTableToList.
            DataSet ds = dal.GetSubTask();
            return DataTableToList(ds.Tables[0]);
        }



        /// <summary>
        /// Row-to-task converter shared by the task list, log list and sub task methods.
        /// </summary>
        public List<Model.task> DataTableToList(DataTable dt)
        {
            List<Model.task> modelList = new List<Model.task>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.task model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.gettaskalls(dt.Rows[n]);
                    // Rows the helper returns as null are skipped, so the list can be shorter than
                    // the table; for example 5 rows with one null result give 4 models.
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }


        /// <summary>
        /// Voucher count converter using DataTablesHelper.getcountvoucher. Every helper result is
        /// added without a null check.
        /// </summary>
        public List<Model.countvoucher> DataTableVoucherCountToList(DataTable dt)
        {
            List<Model.countvoucher> modelList = new List<Model.countvoucher>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.countvoucher model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.countvoucher();
                    model = DataTablesHelper.getcountvoucher(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }


        /// <summary>
        /// Interface count converter; each row goes through DataTablesHelper.getcounttasks1.
        /// </summary>
        public List<Model.counttask> DataTableInterfaceCountToList(DataTable dt)
        {
            List<Model.counttask> modelList = new List<Model.counttask>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.counttask model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.counttask();
                    model = DataTablesHelper.getcounttasks1(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }


        /// <summary>
        /// Builds each counttask inline and fills only total; every other field keeps its default.
        /// </summary>
        public List<Model.counttask> DataTableTaskCountToList(DataTable dt)
        {
            List<Model.counttask> modelList = new List<Model.counttask>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.counttask model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.counttask();
                    // A database NULL becomes "" through ToString, so a NULL total leaves
                    // model.total at its default. A text that is not an integer, such as "12.5",
                    // makes int.Parse throw FormatException.
                    if (dt.Rows[n]["total"].ToString() != "")
                    {
                        model.total = int.Parse(dt.Rows[n]["total"].ToString());
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// Converter used by GetCountList; each row goes through DataTablesHelper.getcounttasks2.
        /// </summary>
        public List<Model.counttask> DataTableCountToList(DataTable dt)
        {
            List<Model.counttask> modelList = new List<Model.counttask>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.counttask model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.counttask();
                    model = DataTablesHelper.getcounttasks2(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// Parent converter shared by the new-model, parent task and parent list queries, using
        /// DataTablesHelper.getparenttaskall2.
        /// </summary>
        public List<Model.parenttask> ParentDataNewTableToList(DataTable dt)
        {
            List<Model.parenttask> modelList = new List<Model.parenttask>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.parenttask model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.parenttask();
                    model = DataTablesHelper.getparenttaskall2(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// Parent converter using DataTablesHelper.getparenttaskv2; it serves FinishStatusTasks and
        /// GetPageParentTaskList.
        /// </summary>
        public List<Model.parenttask> ParentDataTableToList(DataTable dt)
        {
            List<Model.parenttask> modelList = new List<Model.parenttask>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.parenttask model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.parenttask();
                    model = DataTablesHelper.getparenttaskv2(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// Parent log converter using DataTablesHelper.getparenttaskv1; it serves the paged and
        /// filtered parent log queries.
        /// </summary>
        public List<Model.parenttask> ParentLogDataTableToList(DataTable dt)
        {
            List<Model.parenttask> modelList = new List<Model.parenttask>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.parenttask model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.parenttask();
                    model = DataTablesHelper.getparenttaskv1(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        #region ExtensionMethod
        /// <summary>
        /// Converts rows from the sub task user/interface view with
        /// DataTablesHelper.gettaskuserinterfaces1.
        /// </summary>
        public List<Model.taskuserinterface> DataTableToListTaskuserinterface(DataTable dt)
        {
            List<Model.taskuserinterface> modelList = new List<Model.taskuserinterface>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.taskuserinterface model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.taskuserinterface();
                    model = DataTablesHelper.gettaskuserinterfaces1(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// Log counterpart of the converter above, using DataTablesHelper.gettaskuserinterfaces2.
        /// </summary>
        public List<Model.taskuserinterface> DataTableToListTaskLoguserinterface(DataTable dt) {
            List<Model.taskuserinterface> modelList = new List<Model.taskuserinterface>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.taskuserinterface model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.taskuserinterface();
                    model = DataTablesHelper.gettaskuserinterfaces2(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获取全部数据
        /// </summary>
        public DataSet GetAllList()
        {
            // Goes through this class's GetList(string) rather than the data layer directly, so it
            // also returns an unmapped DataSet.
            return GetList("");
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.countvoucher> GetPageVoucherList(int PageSize, int PageIndex, string strWhere,string TableList, out int recordcount, string SelectOrder)
        {
            // Paged fetch with a fixed view name and key column. The data layer sets recordcount,
            // which is the caller's total for paging.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "user_voucher_view", "userid", SelectOrder, out recordcount);
            // A set with no tables gives null, but a table with no rows gives an empty list, so
            // callers need both checks.
            if (ds.Tables.Count == 0) return null; else return DataTableVoucherCountToList(ds.Tables[0]);
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.taskuserinterface> GetPageSubTaskLogList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // Same paged call, against the sub task log view with taskid as the key column.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "v2_sms_sub_task_log_u_i_view", "taskid", SelectOrder, out recordcount);
            // No tables gives null; otherwise rows go through the log user/interface converter.
            if (ds.Tables.Count == 0) return null; else return DataTableToListTaskLoguserinterface(ds.Tables[0]);
        }

        /// <summary>
        /// 获取数据列表
        /// </summary>
        public List<Model.taskuserinterface> GetSubTaskLogWhereList(string strWhere, string SelectOrder)
        {
            // Filtered and ordered but not paged, so every matching row of the log view is
            // returned.
            DataSet ds = dal.GetTablesWhereList(strWhere, "v2_sms_sub_task_log_u_i_view", SelectOrder);
            // Uses the "all" converter below instead of the paged log converter, so the two sub
            // task log lists can differ in which fields are filled.
            if (ds.Tables.Count == 0) return null; else return DataTableToListTaskLoguserinterfaceall(ds.Tables[0]);
        }

        /// <summary>
        /// Each row goes through DataTablesHelper.getsubtasklogalls, with no null check.
        /// </summary>
        public List<Model.taskuserinterface> DataTableToListTaskLoguserinterfaceall(DataTable dt)
        {
            List<Model.taskuserinterface> modelList = new List<Model.taskuserinterface>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.taskuserinterface model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.taskuserinterface();
                    model = DataTablesHelper.getsubtasklogalls(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.taskuserinterface> GetPageSubTaskList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // Paged fetch over the live sub task view; the rows use gettaskuserinterfaces1.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "v2_sms_sub_task_u_i_view", "taskid", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null; else return DataTableToListTaskuserinterface(ds.Tables[0]);
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.parenttask> GetPageParentTaskLogList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // Paged fetch over the parent task log view; the rows use ParentLogDataTableToList.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "v2_sms_task_log_u_view", "taskid", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null; else return ParentLogDataTableToList(ds.Tables[0]);
        }

        public List<Model.parenttask> GetParentTaskLogWhereList(string strWhere, string SelectOrder)
        {
            // Not paged; the data layer picks the source and applies the filter and order.
            DataSet ds = dal.GetParentTaskLogWhereList(strWhere, SelectOrder);
            if (ds.Tables.Count == 0) return null; else return ParentLogDataTableToList(ds.Tables[0]);
        }


        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.parenttask> GetPageParentTaskList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // Paged fetch over the live parent task view; the rows use ParentDataTableToList.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "v2_sms_task_u_view", "taskid", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null; else return ParentDataTableToList(ds.Tables[0]);
        }
        #endregion  ExtensionMethod

        #region 所有短彩全量统计

        /// <summary>
        /// Runs two separate queries, one per message type, each with its own filter, and then
        /// joins their rows on user id.
        /// </summary>
        public List<Model.countvoucher> GetAllVoucherCountList(string smsWhere, string mmsWhere)
        {
            DataSet smsds = dal.GetSmsVoucherCountList(smsWhere);
            DataSet mmsds = dal.GetMmsVoucherCountList(mmsWhere);

            return DataTableAllVoucherCountToList(smsds.Tables[0], mmsds.Tables[0]);
        }
        /// <summary>
        /// Joins SMS and MMS voucher rows on userid. If the SMS side is empty, the MMS list is
        /// returned as it is. If only the MMS side is empty, the SMS list is returned. Otherwise
        /// the lists are merged. Example: SMS users 1 and 2 with MMS users 2 and 3 give user 1 (SMS
        /// only), user 2 (SMS row now holding the MMS fields) and user 3 (MMS only), in that order.
        /// </summary>
        public List<Model.countvoucher> DataTableAllVoucherCountToList(DataTable smsdt, DataTable mmsdt)
        {
            List<Model.countvoucher> smsModelList = DataTableSmsVoucherCountToList(smsdt);
            List<Model.countvoucher> mmsModelList = DataTableMmsVoucherCountToList(mmsdt);

            if (smsModelList == null || smsModelList.Count == 0)
            {
                if (mmsModelList == null)
                {
                    return new List<Model.countvoucher>();
                }
                else
                {
                    return mmsModelList;
                }
            }
            else if (mmsModelList == null || mmsModelList.Count == 0)
            {
                if (smsModelList == null)
                {
                    return new List<Model.countvoucher>();
                }
                else
                {
                    return smsModelList;
                }
            }
            else
            {
                // Records every user id that found an MMS partner, so the second pass can leave
                // those MMS rows out.
                List<Int32> userids = new List<int>();
                List<Model.countvoucher> allModelList = new List<Model.countvoucher>();

                foreach (Model.countvoucher smsModel in smsModelList)
                {
                    // Linear search per SMS row, so the cost grows with the product of the two
                    // list sizes.
                    foreach (Model.countvoucher mmsModel in mmsModelList)
                    {
                        // Only the first MMS row with a matching userid is used; break stops the
                        // search there.
                        if (smsModel.userid == mmsModel.userid)
                        {
                            userids.Add(smsModel.userid);
                            // Changes the SMS model in place. The returned list holds the same
                            // objects as smsModelList, now carrying the MMS totals, money and
                            // average.
                            smsModel.mmsallvoucher = mmsModel.mmsallvoucher;
                            smsModel.mmsallmoney = mmsModel.mmsallmoney;
                            smsModel.mmsaverage = mmsModel.mmsaverage;
                            break;
                        }
                    }
                    // Every SMS row is kept, matched or not, so the SMS order leads the result.
                    allModelList.Add(smsModel);
                }
                foreach (Model.countvoucher mmsModel in mmsModelList)
                {
                    // An MMS row is added only if its userid never matched. A second MMS row for a
                    // matched user is therefore dropped as well, not appended.
                    if (!userids.Contains(mmsModel.userid))
                    {
                        allModelList.Add(mmsModel);
                    }
                }
                return allModelList;
            }
        }
        #endregion

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.countvoucher> GetSmsVoucherCountList(string strWhere)
        {
            DataSet ds = dal.GetSmsVoucherCountList(strWhere);
            // Rows go through DataTableSmsVoucherCountToList, which uses
            // DataTablesHelper.getcountvoucher2.
            return DataTableSmsVoucherCountToList(ds.Tables[0]);
        }


        /// <summary>
        /// SMS voucher converter. It is also the SMS half of GetAllVoucherCountList's join.
        /// </summary>
        public List<Model.countvoucher> DataTableSmsVoucherCountToList(DataTable dt)
        {
            List<Model.countvoucher> modelList = new List<Model.countvoucher>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.countvoucher model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.countvoucher();
                    model = DataTablesHelper.getcountvoucher2(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.countvoucher> GetMmsVoucherCountList(string strWhere)
        {
            DataSet ds = dal.GetMmsVoucherCountList(strWhere);
            // Mapped with the MMS converter, which may add a column to the returned table before
            // reading it.
            return DataTableMmsVoucherCountToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.countvoucher> GetVmsVoucherCountList(string strWhere)
        {
            DataSet ds = dal.GetVmsVoucherCountList(strWhere);
            // The Vms query reuses the MMS voucher converter, so its rows must match the MMS
            // column layout apart from the time column the converter can add.
            return DataTableMmsVoucherCountToList(ds.Tables[0]);
        }

        public List<Model.countvoucher> DataTableMmsVoucherCountToList(DataTable dt)
        {
            // 按用户统计的行没有时间列，彩信的转换要读取该列
            if (!dt.Columns.Contains("mmscreatetime")) dt.Columns.Add("mmscreatetime");
            // Once the column is added above, it stays on the caller's DataTable, and every
            // existing row holds DBNull in it.
            List<Model.countvoucher> modelList = new List<Model.countvoucher>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.countvoucher model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.countvoucher();
                    // DataTablesHelper.getcountvoucher6 is also used by
                    // DataTableMmsUnitVoucherStatisToList, which adds no column first.
                    model = DataTablesHelper.getcountvoucher6(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        #region 短信全量统计
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.countvoucher> GetSmsDayWholeVoucherStatisList(string strWhere)
        {
            // Daily whole-platform SMS statistics, mapped with DataTablesHelper.getcountvoucher3.
            DataSet ds = dal.GetSmsDayWholeVoucherStatisList(strWhere);
            return DataTableSmsWholeVoucherStatisToList(ds.Tables[0]);
        }

        /// <summary>
        /// Converter for the daily whole SMS rows; it is also the SMS half of
        /// GetAllDayWholeVoucherStatisList.
        /// </summary>
        public List<Model.countvoucher> DataTableSmsWholeVoucherStatisToList(DataTable dt)
        {
            List<Model.countvoucher> modelList = new List<Model.countvoucher>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.countvoucher model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.countvoucher();
                    model = DataTablesHelper.getcountvoucher3(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.countvoucher> GetSmsDayUnitVoucherStatisList(string strWhere)
        {
            // Daily per-user SMS statistics, mapped with DataTablesHelper.getcountvoucher4.
            DataSet ds = dal.GetSmsDayUnitVoucherStatisList(strWhere);
            return DataTableSmsUnitVoucherStatisToList(ds.Tables[0]);
        }

        /// <summary>
        /// Converter for the daily per-user SMS rows; it is also the SMS half of the daily per-user
        /// join.
        /// </summary>
        public List<Model.countvoucher> DataTableSmsUnitVoucherStatisToList(DataTable dt)
        {
            List<Model.countvoucher> modelList = new List<Model.countvoucher>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.countvoucher model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.countvoucher();
                    model = DataTablesHelper.getcountvoucher4(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        #endregion
        #region 彩信全量统计
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.countvoucher> GetMmsDayWholeVoucherStatisList(string strWhere)
        {
            // Daily whole-platform MMS statistics, mapped with DataTablesHelper.getcountvoucher5.
            DataSet ds = dal.GetMmsDayWholeVoucherStatisList(strWhere);
            return DataTableMmsWholeVoucherStatisToList(ds.Tables[0]);
        }

        /// <summary>
        /// Converter for the daily whole MMS rows; it is also the MMS half of the daily whole join.
        /// </summary>
        public List<Model.countvoucher> DataTableMmsWholeVoucherStatisToList(DataTable dt)
        {
            List<Model.countvoucher> modelList = new List<Model.countvoucher>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.countvoucher model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.countvoucher();
                    model = DataTablesHelper.getcountvoucher5(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.countvoucher> GetMmsDayUnitVoucherStatisList(string strWhere)
        {
            // Daily per-user MMS statistics, mapped with DataTablesHelper.getcountvoucher6.
            DataSet ds = dal.GetMmsDayUnitVoucherStatisList(strWhere);
            return DataTableMmsUnitVoucherStatisToList(ds.Tables[0]);
        }

        /// <summary>
        /// Uses the same helper as DataTableMmsVoucherCountToList but without adding a time column
        /// first.
        /// </summary>
        public List<Model.countvoucher> DataTableMmsUnitVoucherStatisToList(DataTable dt)
        {
            List<Model.countvoucher> modelList = new List<Model.countvoucher>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.countvoucher model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.countvoucher();
                    model = DataTablesHelper.getcountvoucher6(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        #endregion

        #region 短信日报的短彩全量统计
        /// <summary>
        /// Two daily whole queries with separate filters, joined on statistics time.
        /// </summary>
        public List<Model.countvoucher> GetAllDayWholeVoucherStatisList(string smsWhere, string mmsWhere)
        {
            DataSet smsds = dal.GetSmsDayWholeVoucherStatisList(smsWhere);
            DataSet mmsds = dal.GetMmsDayWholeVoucherStatisList(mmsWhere);

            return DataTableAllWholeVoucherStatisToList(smsds.Tables[0], mmsds.Tables[0]);
        }
        /// <summary>
        /// Same join pattern as the voucher merge, but keyed on statistime. Keys match only when
        /// the strings are exactly equal: SMS times T1 and T2 with MMS times T2 and T3 give T1, T2
        /// (merged) and T3, while the same moment written in two formats would not match.
        /// </summary>
        public List<Model.countvoucher> DataTableAllWholeVoucherStatisToList(DataTable smsdt, DataTable mmsdt)
        {
            List<Model.countvoucher> smsModelList = DataTableSmsWholeVoucherStatisToList(smsdt);
            List<Model.countvoucher> mmsModelList = DataTableMmsWholeVoucherStatisToList(mmsdt);

            if (smsModelList == null || smsModelList.Count == 0)
            {
                if (mmsModelList == null)
                {
                    return new List<Model.countvoucher>();
                }
                else
                {
                    return mmsModelList;
                }
            }
            else if (mmsModelList == null || mmsModelList.Count == 0)
            {
                if (smsModelList == null)
                {
                    return new List<Model.countvoucher>();
                }
                else
                {
                    return smsModelList;
                }
            }
            else
            {
                // Collects the statistime of each matched SMS row, so MMS rows already merged are
                // not appended again.
                List<string> statimes = new List<string>();
                List<Model.countvoucher> allModelList = new List<Model.countvoucher>();

                foreach (Model.countvoucher smsModel in smsModelList)
                {
                    foreach (Model.countvoucher mmsModel in mmsModelList)
                    {
                        if (smsModel.statistime == mmsModel.statistime)
                        {
                            // Only the first MMS row with this time is copied; break ends the
                            // search.
                            statimes.Add(smsModel.statistime);
                            smsModel.mmsallvoucher = mmsModel.mmsallvoucher;
                            smsModel.mmsallmoney = mmsModel.mmsallmoney;
                            smsModel.mmsaverage = mmsModel.mmsaverage;
                            break;
                        }
                    }
                    // Every SMS row goes into the result, with or without MMS figures attached.
                    allModelList.Add(smsModel);
                }
                foreach (Model.countvoucher mmsModel in mmsModelList)
                {
                    // MMS rows whose time never matched are appended after all SMS rows.
                    if (!statimes.Contains(mmsModel.statistime))
                    {
                        allModelList.Add(mmsModel);
                    }
                }
                return allModelList;
            }
        }
        #endregion

        #region 短信日报的短彩单位统计
        /// <summary>
        /// Two daily per-user queries, joined on user and statistics time together.
        /// </summary>
        public List<Model.countvoucher> GetAllDayUnitVoucherStatisList(string smsWhere, string mmsWhere)
        {
            DataSet smsds = dal.GetSmsDayUnitVoucherStatisList(smsWhere);
            DataSet mmsds = dal.GetMmsDayUnitVoucherStatisList(mmsWhere);

            return DataTableAllUnitVoucherStatisToList(smsds.Tables[0], mmsds.Tables[0]);
        }
        /// <summary>
        /// Joins on userid and statistime together, so the same user on two different days gives
        /// two separate rows. The key is held as a single string.
        /// </summary>
        public List<Model.countvoucher> DataTableAllUnitVoucherStatisToList(DataTable smsdt, DataTable mmsdt)
        {
            List<Model.countvoucher> smsModelList = DataTableSmsUnitVoucherStatisToList(smsdt);
            List<Model.countvoucher> mmsModelList = DataTableMmsUnitVoucherStatisToList(mmsdt);

            if (smsModelList == null || smsModelList.Count == 0)
            {
                if (mmsModelList == null)
                {
                    return new List<Model.countvoucher>();
                }
                else
                {
                    return mmsModelList;
                }
            }
            else if (mmsModelList == null || mmsModelList.Count == 0)
            {
                if (smsModelList == null)
                {
                    return new List<Model.countvoucher>();
                }
                else
                {
                    return smsModelList;
                }
            }
            else
            {
                List<string> statimes = new List<string>();
                List<Model.countvoucher> allModelList = new List<Model.countvoucher>();

                foreach (Model.countvoucher smsModel in smsModelList)
                {
                    foreach (Model.countvoucher mmsModel in mmsModelList)
                    {
                        // Both fields must be equal; a matching user with a different time does
                        // not merge.
                        if (smsModel.userid == mmsModel.userid && smsModel.statistime == mmsModel.statistime)
                        {
                            // Composite key in the form user id, underscore, time; for example
                            // user 5 at time T1 gives "5_T1". A null statistime adds nothing to
                            // the string, giving "5_".
                            string str = smsModel.userid + "_" + smsModel.statistime;
                            statimes.Add(str);
                            smsModel.mmsallvoucher = mmsModel.mmsallvoucher;
                            smsModel.mmsallmoney = mmsModel.mmsallmoney;
                            smsModel.mmsaverage = mmsModel.mmsaverage;
                            break;
                        }
                    }
                    allModelList.Add(smsModel);
                }
                foreach (Model.countvoucher mmsModel in mmsModelList)
                {
                    // Builds the key the same way as the match step, so the Contains check
                    // compares like with like.
                    string str = mmsModel.userid + "_" + mmsModel.statistime;
                    if (!statimes.Contains(str))
                    {
                        allModelList.Add(mmsModel);
                    }
                }
                return allModelList;
            }
        }
        #endregion

        #region 短信月报的短彩全量统计
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.countvoucher> GetSmsMonthWholeVoucherStatisList(string strWhere)
        {
            // Monthly whole-platform SMS statistics, parsed inline below instead of through a
            // helper.
            DataSet ds = dal.GetSmsMonthWholeVoucherStatisList(strWhere);
            return DataTableSmsMonthWholeVoucherStatisToList(ds.Tables[0]);
        }

        /// <summary>
        /// Builds each countvoucher from the smscreatetime, smsvoucher and smsmoney columns; every
        /// other field keeps its default.
        /// </summary>
        public List<Model.countvoucher> DataTableSmsMonthWholeVoucherStatisToList(DataTable dt)
        {
            List<Model.countvoucher> modelList = new List<Model.countvoucher>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.countvoucher model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.countvoucher();
                    // A NULL or empty time leaves statistime at its default, and such a row cannot
                    // match any MMS row in the merge.
                    if (dt.Rows[n]["smscreatetime"].ToString() != "")
                    {
                        model.statistime = dt.Rows[n]["smscreatetime"].ToString();
                    }
                    if (dt.Rows[n]["smsvoucher"].ToString() != "")
                    {
                        // int.Parse throws FormatException on text that is not an integer; nothing
                        // here catches it.
                        model.smsallvoucher = int.Parse(dt.Rows[n]["smsvoucher"].ToString());
                        if (dt.Rows[n]["smsmoney"].ToString() != "")
                        {
                            model.smsallmoney = float.Parse(dt.Rows[n]["smsmoney"].ToString());
                            // Average is money divided by vouchers, formatted to three decimals:
                            // smsvoucher "4" and smsmoney "1.5" give 1.5/4 = 0.375, so "0.375".
                            // The division is done in float, so a voucher count of 0 gives
                            // infinity or NaN text instead of an exception.
                            model.smsaverage = (model.smsallmoney / model.smsallvoucher).ToString("0.000");
                        }
                        else
                        {
                            model.smsallmoney = 0;
                            // With vouchers but no money value, the average is set to "0", not
                            // "0.000" as in the branch below.
                            model.smsaverage = "0";
                        }
                    }
                    else
                    {
                        model.smsallvoucher = 0;
                        model.smsallmoney = 0;
                        // With no voucher value, all three SMS figures are zeroed and the average
                        // is "0.000".
                        model.smsaverage = "0.000";
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.countvoucher> GetSmsMonthUnitVoucherStatisList(string strWhere)
        {
            // Monthly per-user SMS statistics, parsed inline by the converter below.
            DataSet ds = dal.GetSmsMonthUnitVoucherStatisList(strWhere);
            return DataTableSmsMonthUnitVoucherStatisToList(ds.Tables[0]);
        }

        /// <summary>
        /// Same parsing as the monthly whole converter, plus userid and five account text fields
        /// per row.
        /// </summary>
        public List<Model.countvoucher> DataTableSmsMonthUnitVoucherStatisToList(DataTable dt)
        {
            List<Model.countvoucher> modelList = new List<Model.countvoucher>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.countvoucher model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.countvoucher();
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        // userid is set only when the column holds text; otherwise it keeps its
                        // default and can only join another row that also kept the default.
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    if (dt.Rows[n]["smscreatetime"].ToString() != "")
                    {
                        model.statistime = dt.Rows[n]["smscreatetime"].ToString();
                    }
                    if (dt.Rows[n]["smsvoucher"].ToString() != "")
                    {
                        model.smsallvoucher = int.Parse(dt.Rows[n]["smsvoucher"].ToString());
                        if (dt.Rows[n]["smsmoney"].ToString() != "")
                        {
                            model.smsallmoney = float.Parse(dt.Rows[n]["smsmoney"].ToString());
                            model.smsaverage = (model.smsallmoney / model.smsallvoucher).ToString("0.000");
                        }
                        else
                        {
                            model.smsallmoney = 0;
                            model.smsaverage = "0";
                        }
                    }
                    else
                    {
                        model.smsallvoucher = 0;
                        model.smsallmoney = 0;
                        model.smsaverage = "0.000";
                    }
                    // These columns are read without a guard: DBNull becomes "", and a column that
                    // does not exist in the table makes the row indexer throw ArgumentException.
                    model.account = dt.Rows[n]["account"].ToString();
                    model.company = dt.Rows[n]["company"].ToString();
                    model.serviceaccount = dt.Rows[n]["serviceaccount"].ToString();
                    model.financialaccount = dt.Rows[n]["financialaccount"].ToString();
                    model.businessaccount = dt.Rows[n]["businessaccount"].ToString();
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        #endregion

        #region 彩信月报的短彩全量统计
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.countvoucher> GetMmsMonthWholeVoucherStatisList(string strWhere)
        {
            // Monthly whole-platform MMS statistics, parsed inline by the converter below.
            DataSet ds = dal.GetMmsMonthWholeVoucherStatisList(strWhere);
            return DataTableMmsMonthWholeVoucherStatisToList(ds.Tables[0]);
        }

        /// <summary>
        /// MMS mirror of the monthly whole SMS converter, reading mmscreatetime, mmsvoucher and
        /// mmsmoney into the mms fields.
        /// </summary>
        public List<Model.countvoucher> DataTableMmsMonthWholeVoucherStatisToList(DataTable dt)
        {
            List<Model.countvoucher> modelList = new List<Model.countvoucher>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.countvoucher model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.countvoucher();
                    if (dt.Rows[n]["mmscreatetime"].ToString() != "")
                    {
                        model.statistime = dt.Rows[n]["mmscreatetime"].ToString();
                    }
                    if (dt.Rows[n]["mmsvoucher"].ToString() != "")
                    {
                        model.mmsallvoucher = int.Parse(dt.Rows[n]["mmsvoucher"].ToString());
                        if (dt.Rows[n]["mmsmoney"].ToString() != "")
                        {
                            model.mmsallmoney = float.Parse(dt.Rows[n]["mmsmoney"].ToString());
                            // Same formula as the SMS side: mmsmoney "2" and mmsvoucher "8" give
                            // 0.25, so "0.250".
                            model.mmsaverage = (model.mmsallmoney / model.mmsallvoucher).ToString("0.000");
                        }
                        else
                        {
                            model.mmsallmoney = 0;
                            // Vouchers but no money value give an average of "0"; no vouchers at
                            // all give "0.000" below.
                            model.mmsaverage = "0";
                        }
                    }
                    else
                    {
                        model.mmsallvoucher = 0;
                        model.mmsallmoney = 0;
                        model.mmsaverage = "0.000";
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.countvoucher> GetMmsMonthUnitVoucherStatisList(string strWhere)
        {
            // Monthly per-user MMS statistics, parsed inline by the converter below.
            DataSet ds = dal.GetMmsMonthUnitVoucherStatisList(strWhere);
            return DataTableMmsMonthUnitVoucherStatisToList(ds.Tables[0]);
        }

        /// <summary>
        /// MMS mirror of the monthly per-user SMS converter, with the same unguarded account text
        /// columns.
        /// </summary>
        public List<Model.countvoucher> DataTableMmsMonthUnitVoucherStatisToList(DataTable dt)
        {
            List<Model.countvoucher> modelList = new List<Model.countvoucher>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.countvoucher model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.countvoucher();
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    if (dt.Rows[n]["mmscreatetime"].ToString() != "")
                    {
                        model.statistime = dt.Rows[n]["mmscreatetime"].ToString();
                    }
                    if (dt.Rows[n]["mmsvoucher"].ToString() != "")
                    {
                        model.mmsallvoucher = int.Parse(dt.Rows[n]["mmsvoucher"].ToString());
                        if (dt.Rows[n]["mmsmoney"].ToString() != "")
                        {
                            model.mmsallmoney = float.Parse(dt.Rows[n]["mmsmoney"].ToString());
                            model.mmsaverage = (model.mmsallmoney / model.mmsallvoucher).ToString("0.000");
                        }
                        else
                        {
                            model.mmsallmoney = 0;
                            model.mmsaverage = "0";
                        }
                    }
                    else
                    {
                        model.mmsallvoucher = 0;
                        model.mmsallmoney = 0;
                        model.mmsaverage = "0.000";
                    }
                    // The account, company and three account-type fields are copied as text; a
                    // missing column throws, and NULL becomes "".
                    model.account = dt.Rows[n]["account"].ToString();
                    model.company = dt.Rows[n]["company"].ToString();
                    model.serviceaccount = dt.Rows[n]["serviceaccount"].ToString();
                    model.financialaccount = dt.Rows[n]["financialaccount"].ToString();
                    model.businessaccount = dt.Rows[n]["businessaccount"].ToString();
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        #endregion

        #region 短信月报的短彩全量统计
        /// <summary>
        /// Two monthly whole queries with separate filters, joined on statistics time.
        /// </summary>
        public List<Model.countvoucher> GetAllMonthWholeVoucherStatisList(string smsWhere, string mmsWhere)
        {
            DataSet smsds = dal.GetSmsMonthWholeVoucherStatisList(smsWhere);
            DataSet mmsds = dal.GetMmsMonthWholeVoucherStatisList(mmsWhere);
            return DataTableAllMonthWholeVoucherStatisToList(smsds.Tables[0], mmsds.Tables[0]);
        }
        /// <summary>
        /// Monthly counterpart of the daily whole join: statistime is the only key, and unmatched
        /// MMS months are appended after the SMS months.
        /// </summary>
        public List<Model.countvoucher> DataTableAllMonthWholeVoucherStatisToList(DataTable smsdt, DataTable mmsdt)
        {
            List<Model.countvoucher> smsModelList = DataTableSmsMonthWholeVoucherStatisToList(smsdt);
            List<Model.countvoucher> mmsModelList = DataTableMmsMonthWholeVoucherStatisToList(mmsdt);

            if (smsModelList == null || smsModelList.Count == 0)
            {
                if (mmsModelList == null)
                {
                    return new List<Model.countvoucher>();
                }
                else
                {
                    return mmsModelList;
                }
            }
            else if (mmsModelList == null || mmsModelList.Count == 0)
            {
                if (smsModelList == null)
                {
                    return new List<Model.countvoucher>();
                }
                else
                {
                    return smsModelList;
                }
            }
            else
            {
                // Holds the matched times; an MMS row whose time is in this list was already
                // merged into an SMS row.
                List<string> statimes = new List<string>();
                List<Model.countvoucher> allModelList = new List<Model.countvoucher>();

                foreach (Model.countvoucher smsModel in smsModelList)
                {
                    foreach (Model.countvoucher mmsModel in mmsModelList)
                    {
                        if (smsModel.statistime == mmsModel.statistime)
                        {
                            statimes.Add(smsModel.statistime);
                            // The MMS figures are written onto the SMS object, which already holds
                            // its own SMS figures from parsing.
                            smsModel.mmsallvoucher = mmsModel.mmsallvoucher;
                            smsModel.mmsallmoney = mmsModel.mmsallmoney;
                            smsModel.mmsaverage = mmsModel.mmsaverage;
                            break;
                        }
                    }
                    allModelList.Add(smsModel);
                }
                foreach (Model.countvoucher mmsModel in mmsModelList)
                {
                    if (!statimes.Contains(mmsModel.statistime))
                    {
                        allModelList.Add(mmsModel);
                    }
                }
                return allModelList;
            }
        }
        #endregion

        #region 短信月报的短彩单位统计
        /// <summary>
        /// Two monthly per-user queries, joined on user and month together.
        /// </summary>
        public List<Model.countvoucher> GetAllMonthUnitVoucherStatisList(string smsWhere, string mmsWhere)
        {
            DataSet smsds = dal.GetSmsMonthUnitVoucherStatisList(smsWhere);
            DataSet mmsds = dal.GetMmsMonthUnitVoucherStatisList(mmsWhere);
            return DataTableAllMonthUnitVoucherStatisToList(smsds.Tables[0], mmsds.Tables[0]);
        }
        /// <summary>
        /// Monthly counterpart of the daily per-user join, keyed on a combined user id and time
        /// string.
        /// </summary>
        public List<Model.countvoucher> DataTableAllMonthUnitVoucherStatisToList(DataTable smsdt, DataTable mmsdt)
        {
            List<Model.countvoucher> smsModelList = DataTableSmsMonthUnitVoucherStatisToList(smsdt);
            List<Model.countvoucher> mmsModelList = DataTableMmsMonthUnitVoucherStatisToList(mmsdt);

            if (smsModelList == null || smsModelList.Count == 0)
            {
                if (mmsModelList == null)
                {
                    return new List<Model.countvoucher>();
                }
                else
                {
                    return mmsModelList;
                }
            }
            else if (mmsModelList == null || mmsModelList.Count == 0)
            {
                if (smsModelList == null)
                {
                    return new List<Model.countvoucher>();
                }
                else
                {
                    return smsModelList;
                }
            }
            else
            {
                List<string> statimes = new List<string>();
                List<Model.countvoucher> allModelList = new List<Model.countvoucher>();

                foreach (Model.countvoucher smsModel in smsModelList)
                {
                    foreach (Model.countvoucher mmsModel in mmsModelList)
                    {
                        if (smsModel.userid == mmsModel.userid && smsModel.statistime == mmsModel.statistime)
                        {
                            // Key example: user 12 in month M3 gives "12_M3"; the MMS pass below
                            // builds its keys the same way.
                            string str = smsModel.userid + "_" + smsModel.statistime;
                            statimes.Add(str);
                            smsModel.mmsallvoucher = mmsModel.mmsallvoucher;
                            smsModel.mmsallmoney = mmsModel.mmsallmoney;
                            smsModel.mmsaverage = mmsModel.mmsaverage;
                            break;
                        }
                    }
                    allModelList.Add(smsModel);
                }
                foreach (Model.countvoucher mmsModel in mmsModelList)
                {
                    // MMS rows for a user-and-month pair that never matched are appended after all
                    // SMS rows.
                    string str = mmsModel.userid + "_" + mmsModel.statistime;
                    if (!statimes.Contains(str))
                    {
                        allModelList.Add(mmsModel);
                    }
                }
                return allModelList;
            }
        }
        #endregion

        /// <summary>
        /// 获取数据列表
        /// </summary>
        public List<Model.parenttask> GetPageParentListsSlq(string strWhere)
        {

            // No tables gives null; otherwise rows go through the inline converter below.
            DataSet ds = dal.GetParentListsSql(strWhere);
            if (ds.Tables.Count == 0) return null; else return ParentDataNewTableToListSql(ds.Tables[0]);
        }

        /// <summary>
        /// Fills only task id, user id, name, content, the four mobile text fields, mobiles, klnum
        /// and message count; every other parenttask field keeps its default.
        /// </summary>
        public List<Model.parenttask> ParentDataNewTableToListSql(DataTable dt)
        {
            List<Model.parenttask> modelList = new List<Model.parenttask>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.parenttask model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.parenttask();
                    // taskID and userid are guarded against NULL or empty text and keep their
                    // defaults if it is missing.
                    if (dt.Rows[n]["taskID"].ToString() != "")
                    {
                        model.taskID = int.Parse(dt.Rows[n]["taskID"].ToString());
                    }
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    model.taskName = dt.Rows[n]["taskName"].ToString();
                    model.msgContent = dt.Rows[n]["msgContent"].ToString();
                    model.klmobile = dt.Rows[n]["klmobile"].ToString();
                    model.ydmobile = dt.Rows[n]["ydmobile"].ToString();
                    model.dxmobile = dt.Rows[n]["dxmobile"].ToString();
                    model.ltmobile = dt.Rows[n]["ltmobile"].ToString();
                    model.mobiles = dt.Rows[n]["mobiles"].ToString();
                    // klnum and MsgCount are parsed without a guard, so a NULL or empty value
                    // throws FormatException and stops the whole conversion.
                    model.klnum = int.Parse(dt.Rows[n]["klnum"].ToString());
                    model.msgCount = int.Parse(dt.Rows[n]["MsgCount"].ToString());
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获取数据列表
        /// </summary>
        public List<Model.parenttask> GetPageParentListsUserid(string strWhere)
        {

            // No tables gives null; otherwise only user ids are taken from the rows.
            DataSet ds = dal.GetParentListsUserid(strWhere);
            if (ds.Tables.Count == 0) return null; else return ParentDataNewTableToListUserid(ds.Tables[0]);
        }

        /// <summary>
        /// Each model carries only userid; rows with an empty userid still produce a model holding
        /// the default id.
        /// </summary>
        public List<Model.parenttask> ParentDataNewTableToListUserid(DataTable dt)
        {
            List<Model.parenttask> modelList = new List<Model.parenttask>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.parenttask model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.parenttask();
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获取数据列表
        /// </summary>
        public List<Model.parenttask> GetPageParentListsUserMobile(string strWhere)
        {

            // No tables gives null; otherwise user id and mobiles are read from each row.
            DataSet ds = dal.GetParentListsUserMobile(strWhere);
            if (ds.Tables.Count == 0) return null; else return ParentDataNewTableToListUserMobile(ds.Tables[0]);
        }

        /// <summary>
        /// Fills only userid and mobiles, each only when the column holds text.
        /// </summary>
        public List<Model.parenttask> ParentDataNewTableToListUserMobile(DataTable dt)
        {
            List<Model.parenttask> modelList = new List<Model.parenttask>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.parenttask model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.parenttask();
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    if (dt.Rows[n]["mobiles"].ToString() != "")
                    {
                        model.mobiles = dt.Rows[n]["mobiles"].ToString();
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }


        /// <summary>
        /// 获取数据列表
        /// </summary>
        public List<Model.parenttask> GetParentTaskLogList(string strWhere, string TableList)
        {
            // The TableList text goes to the data layer with the filter; no tables gives null.
            DataSet ds = dal.GetParentTaskLogList(strWhere, TableList);
            if (ds.Tables.Count == 0) return null; else return GetParentTaskLogListModel(ds.Tables[0]);
        }

        /// <summary>
        /// Rows go through DataTablesHelper.getparenttaskall3, and rows for which it returns null
        /// are skipped.
        /// </summary>
        public List<Model.parenttask> GetParentTaskLogListModel(DataTable dt)
        {
            List<Model.parenttask> modelList = new List<Model.parenttask>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.parenttask model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getparenttaskall3(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获取数据列表
        /// </summary>
        public List<Model.parenttask> GetParentTaskLogallsList(string strWhere, string TableList)
        {
            // Unlimited variant; the Tops method below adds a row cap but shares the same
            // converter.
            DataSet ds = dal.GetParentTaskLogallsList(strWhere, TableList);
            if (ds.Tables.Count == 0) return null; else return GetParentTaskLogallsListModel(ds.Tables[0]);
        }


        /// <summary>
        /// 获取数据列表
        /// </summary>
        public List<Model.parenttask> GetParentTaskLogallsListTops(int tops, string strWhere, string TableList)
        {
            // tops is passed as an int here, unlike GetNewModelLists, which passes its limit as a
            // string.
            DataSet ds = dal.GetParentTaskLogallsListTop(tops, strWhere, TableList);
            if (ds.Tables.Count == 0) return null; else return GetParentTaskLogallsListModel(ds.Tables[0]);
        }


        /// <summary>
        /// Rows go through DataTablesHelper.getparenttaskall4; null results are dropped, so the
        /// list can be shorter than the table.
        /// </summary>
        public List<Model.parenttask> GetParentTaskLogallsListModel(DataTable dt)
        {
            List<Model.parenttask> modelList = new List<Model.parenttask>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.parenttask model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getparenttaskall4(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }


        #endregion  BasicMethod
	}
}
