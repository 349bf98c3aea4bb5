using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
using SQLServerDAL;
namespace BLL
{
    /// <summary>
    /// vmstask: the voice sub tasks (tbl_vms_sub_task); the voice counterpart of MMSTaskBLL,
    /// whose count-row mappings it shares.
    /// </summary>
    public class VMSTaskBLL
    {
        private readonly VMSTaskDao dal = new VMSTaskDao();
        public VMSTaskBLL()
        { }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.vmstask GetModel(int SubTaskID)
        {
            return dal.GetModel(SubTaskID);
        }

        /// <summary>
        /// 得到每个接口的个数
        /// </summary>
        public List<Model.counttask> GetInterfaceCountList(string strWhere)
        {
            DataSet ds = dal.GetInterfaceCountList(strWhere);
            return new MMSTaskBLL().DataTableInterfaceCountToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.vmstask> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 将相应的值转换为list
        /// </summary>
        public List<Model.vmstask> DataTableToList(DataTable dt)
        {
            List<Model.vmstask> modelList = new List<Model.vmstask>();
            int rowsCount = dt.Rows.Count;
            for (int n = 0; n < rowsCount; n++)
            {
                modelList.Add(dal.DataRowToModel(dt.Rows[n]));
            }
            return modelList;
        }

        /// <summary>
        /// 分页获取每个任务的状态统计
        /// </summary>
        public List<Model.mmsstatuscount> GetPageStatusList(int PageSize, int PageIndex, string strWhere, string TableList, ref int recordcount, string SelectOrder)
        {
            // vms_status_view: the status counts of each voice task, as mms_status_view for MMS
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "vms_status_view", "TaskID", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null;
            return new MMSTaskBLL().DataTableToMMSStatusCountList(ds.Tables[0]);
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.vmstask> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, ref int recordcount, string SelectOrder)
        {
            // tbl_vms_sub_task with the user's company and the interface name
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "vmstask_user_interface_view", "SubTaskID", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }
    }
}
