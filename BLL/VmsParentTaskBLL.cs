using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
using SQLServerDAL;
namespace BLL
{
    /// <summary>
    /// vmsparenttask: the voice tasks (tbl_vms_task); the voice counterpart of ParentMMSTaskBLL.
    /// </summary>
    public class VmsParentTaskBLL
    {
        private readonly VmsParentTaskDao dal = new VmsParentTaskDao();
        public VmsParentTaskBLL()
        { }
        #region  BasicMethod

        /// <summary>
        /// 终止ZZVMS任务
        /// </summary>
        public int StopZZVMSTask(int TaskID, int UserID, ref int interfaceid)
        {
            try
            {
                return dal.StopZZVMSTask(TaskID, UserID, out interfaceid);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("VmsParentTaskBLL {0} # ", ex.Message);
                LogsHelper.Error("VmsParentTaskBLL {0} # ", ex.Source);
                LogsHelper.Error("VmsParentTaskBLL {0} # ", ex.ToString());
                interfaceid = 0;
                return 0;
            }
        }

        /// <summary>
        /// 判断该父任务下是否存在其它没有全部完成的子任务
        /// </summary>
        public bool isExistOtherTask(int parenttaskid, int taskid)
        {
            return dal.isExistOtherTask(parenttaskid, taskid);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.vmsparenttask GetModel(int TaskID)
        {
            return dal.GetModel(TaskID);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.vmsparenttask> DataTableToList(DataTable dt)
        {
            List<Model.vmsparenttask> modelList = new List<Model.vmsparenttask>();
            int rowsCount = dt.Rows.Count;
            for (int n = 0; n < rowsCount; n++)
            {
                modelList.Add(dal.DataRowToModel(dt.Rows[n]));
            }
            return modelList;
        }

        /// <summary>
        /// 获得前几行数据(分页)
        /// </summary>
        public List<Model.vmsparenttask> GetPageParentList(int PageSize, int PageIndex, string strWhere, string TableList, ref int recordcount, string SelectOrder)
        {
            // Pages are read from user_vms_view (tbl_vms_task with the user's account), keyed on taskid.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "user_vms_view", "taskid", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null;

            return DataTableToList(ds.Tables[0]);
        }
        #endregion  BasicMethod

        #region ExtensionMethod
        /// <summary>
        /// 执行sql语句
        /// </summary>
        public void executeSql(string sql)
        {
            dal.executeSql(sql);
        }
        #endregion ExtensionMethod
    }
}
