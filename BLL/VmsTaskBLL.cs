/*
 * Business-layer wrapper for vmstask records stored in tbl_vms_task and keyed by taskid. Every
 * method forwards to one VmsTaskDao, and row mapping uses dal.DataRowToModel rather than
 * DataTablesHelper. Update, Delete and DeleteList return bool, where the other classes here return
 * int. GetPageList logs failures and returns null with a zero count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common;
using Model;
using LTP.Common;
using SQLServerDAL;

namespace BLL
{
	/// <summary>
	/// 数据访问类:vmstask
	/// </summary>
	public class VmsTaskBLL
	{
		/// <summary>
		/// One DAO per BLL instance; no other state exists.
		/// </summary>
		private readonly SQLServerDAL.VmsTaskDao dal=new SQLServerDAL.VmsTaskDao();
		public VmsTaskBLL()
		{}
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
		public int Add(Model.vmstask model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Model.vmstask model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int TaskID)
		{
			
			return dal.Delete(TaskID);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string TaskIDlist )
		{
			// TaskIDlist is handed over as a single string, so its expected format is set by the
			// DAO.
			return dal.DeleteList(TaskIDlist );
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.vmstask GetModel(int TaskID)
		{
			
			return dal.GetModel(TaskID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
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
		/// 获得数据列表
		/// </summary>
		public List<Model.vmstask> DataTableToList(DataTable dt)
		{
			List<Model.vmstask> modelList = new List<Model.vmstask>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.vmstask model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Mapping is done by the DAO itself, and null results are skipped, so the list
					// may be shorter than the table.
					model = dal.DataRowToModel(dt.Rows[n]);
					if (model != null)
					{
						modelList.Add(model);
					}
				}
			}
			return modelList;
		}

		/// <summary>
		/// 获得全部数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			return GetList("");
		}
		/// <summary>
		/// 获得记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return dal.GetRecordCount(strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			// Raw DataSet paging by start and end index, separate from the page-size based
			// GetPageList.
			return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
		}
		
	   /// <summary>
       /// 分页获取数据列表
       /// </summary>
        public List<Model.vmstask> GetPageList(int PageSize,int PageIndex,string strWhere,string TableList,out int recordcount,string SelectOrder)
        {
            try
            {
                // The table name tbl_vms_task and key taskid are fixed here; the other arguments
                // come from the caller.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_vms_task", "taskid", SelectOrder, out recordcount);
                // Null for a missing table, and an empty list for a table with no rows.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception e)
            {
                // Logs three entries; unlike the other classes, it makes no LogsHelper.Error(e)
                // call.
                LogsHelper.Error("VmsTaskBLL {0} # ", e.Message);
                LogsHelper.Error("VmsTaskBLL {0} # ", e.Source);
                LogsHelper.Error("VmsTaskBLL {0} # ", e.ToString());
                // The out parameter must be set on this path too, so it is zeroed before returning
                // null.
                recordcount = 0;
                return null;
            }
        }
	    #endregion  BasicMethod
	}
}
