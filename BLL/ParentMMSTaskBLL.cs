/*
 * Gives callers one object for parent MMS task rows, and most methods pass their arguments
 * unchanged to a single ParentMMSTaskDao and return its result. StopZZMMSTask turns any exception
 * into log lines plus 0 results. GetModelByCache keeps models fetched from the DAO in
 * LTP.Common.DataCache under a key built from the task id. The list methods take the DAO's DataSet
 * and convert its first table with DataTableToList, which maps each row through
 * DataTablesHelper.getParentmmstasks.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SQLServerDAL;
using Model;
using Common;
namespace BLL
{
    /// <summary>
    /// ParentMMSTaskBLL
    /// </summary>
    public class ParentMMSTaskBLL
    {
        /// <summary>
        /// Each BLL instance builds its own DAO when it is constructed, and every method below
        /// works through this one field.
        /// </summary>
        private readonly ParentMMSTaskDao dal = new ParentMMSTaskDao();
        public ParentMMSTaskBLL()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int TaskID)
        {
            return dal.Exists(TaskID);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.parentmmstask model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Model.parentmmstask model)
        {
            dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int TaskID)
        {

            dal.Delete(TaskID);
        }
        /// <summary>
        /// 终止ZZMMS任务
        /// </summary>
        /// <param name="TaskID"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public int StopZZMMSTask(int TaskID, int UserID, out int interfaceid)
        {
            // When the DAO throws, three log lines record the message, the source and the full
            // exception text. C# requires an out parameter to be assigned on every path, so the
            // catch sets interfaceid to 0 before returning 0. A failure therefore looks the same
            // to callers as a genuine 0 result.
            try
            {
                return dal.StopZZMMSTask(TaskID, UserID, out interfaceid);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("ParentMMSTaskBLL {0} # ", ex.Message);
                LogsHelper.Error("ParentMMSTaskBLL {0} # ", ex.Source);
                LogsHelper.Error("ParentMMSTaskBLL {0} # ", ex.ToString());
                interfaceid = 0;
                return 0;
            }
        }

        /// <summary>
        /// 判断一个任务+用户是否存在其他报表中，以决润是否应修改发送状态
        /// </summary>
        /// <param name="parenttaskid"></param>
        /// <param name="taskid"></param>
        /// <returns></returns>
        public bool isExistOtherTask(int parenttaskid, int taskid)
        {
            // The DAO's bool is returned unchanged.
            return dal.isExistOtherTask(parenttaskid, taskid);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.parentmmstask GetModel(int TaskID)
        {

            return dal.GetModel(TaskID);
        }
        /// <summary>
        /// 得到最大父任务编号及总条数
        /// </summary>
        /// <returns></returns>
        public Model.parentmmstask getParentStatusModel()
        {
            return dal.getParentStatusModel();
        }

        /// <summary>
        /// 得到一个对象实体，从缓存中
        /// </summary>
        public Model.parentmmstask GetModelByCache(int TaskID)
        {

            // The key is the fixed prefix plus the task id, so TaskID 42 gives
            // "tbl_mms_taskModel-42". Anything else stored under this key must be a parentmmstask,
            // or the cast at the end throws.
            string CacheKey = "tbl_mms_taskModel-" + TaskID;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            if (objModel == null)
            {
                // The empty catch swallows every exception. If GetModel throws, objModel stays
                // null and null is returned. If only the config read or SetCache throws, the model
                // already fetched is returned but not cached.
                try
                {
                    objModel = dal.GetModel(TaskID);
                    if (objModel != null)
                    {
                        // ModelCache is read as minutes of absolute lifetime: with 30, the entry
                        // is set to expire 30 minutes from now, and TimeSpan.Zero is passed as the
                        // sliding span. A null from the DAO is never cached, so a missing task is
                        // queried again on every call.
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch { }
            }
            return (Model.parentmmstask)objModel;
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.parentmmstask> GetModelList(string strWhere)
        {
            // Tables[0] is read without checking the table count, so this relies on the DAO
            // returning at least one table.
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.parentmmstask> DataTableToList(DataTable dt)
        {
            // An empty table yields an empty list, never null. Rows for which the helper returns
            // null are dropped, so the list can be shorter than the table.
            List<Model.parentmmstask> modelList = new List<Model.parentmmstask>();

            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.parentmmstask model;
                for (int n = 0; n < rowsCount; n++)
                {

                    model = DataTablesHelper.getParentmmstasks(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }

                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetAllList()
        {
            // Passes an empty condition string to GetList; which rows come back depends on how the
            // DAO handles it.
            return GetList("");
        }

        /// <summary>
        /// 获得前几行数据(分页)
        /// </summary>
        public List<Model.parentmmstask> GetPageParentList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // Pages over the fixed source "user_mms_view" keyed on "taskid". TableList and
            // SelectOrder pass through unchanged, and recordcount is whatever the DAO reports.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "user_mms_view", "taskid", SelectOrder, out recordcount);
            // Null comes back when the DataSet has no tables, but an empty list when the first
            // table has no rows, so callers must handle both cases.
            if (ds.Tables.Count == 0) return null;

            return DataTableToList(ds.Tables[0]);
        }
        #endregion  BasicMethod

        #region ExtensionMethod
        /// <summary>
        /// 主动扫描数据库Main
        /// </summary>
        /// <returns></returns>
        public List<Model.parentmmstask> GetParentModel(bool isFirst)
        {
            return dal.GetParentModel(isFirst);
        }
        /// <summary>
        /// 主动扫描数据库MMS
        /// </summary>
        /// <returns></returns>
        public List<Model.parentmmstask> GetParentMmsModel(string where)
        {
            return dal.GetParentMmsModel(where);
        }
        /// <summary>
        /// 执行sql语句
        /// </summary>
        /// <param name="sql"></param>
        public void executeSql(string sql)
        {
            // The SQL text is handed to the DAO as given, and nothing is returned.
            dal.executeSql(sql);
        }
        #endregion ExtensionMethod
    }
}
