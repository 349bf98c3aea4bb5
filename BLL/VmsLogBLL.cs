/*
 * Business layer for tbl_vms_log records. It forwards CRUD, counting and DataSet queries to one
 * VmsLogDao. It converts result tables to Model.vmslog lists through dal.DataRowToModel. Existence
 * checks use the pair ID and WeeKIndex. Delete can remove by ID alone or by that pair. GetPageList
 * logs paging failures and returns null with a zero count.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace BLL
{
	/// <summary>
	/// vmslog
	/// </summary>
	public class VmsLogBLL
	{
		private readonly SQLServerDAL.VmsLogDao dal=new SQLServerDAL.VmsLogDao();
		public VmsLogBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID,int WeeKIndex)
		{
			// Existence is tested on the combination of ID and WeeKIndex, not on ID alone.
			return dal.Exists(ID,WeeKIndex);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.vmslog model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Model.vmslog model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int ID)
		{
			
			// This overload deletes by ID alone; the one below also narrows the delete by
			// WeeKIndex.
			return dal.Delete(ID);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int ID,int WeeKIndex)
		{
			
			return dal.Delete(ID,WeeKIndex);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IDlist )
		{
			return dal.DeleteList(IDlist );
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.vmslog GetModel(int ID)
		{
			
			return dal.GetModel(ID);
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
        public List<Model.vmslog> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Tables[0] is read without a check, and exceptions are not caught here.
            return DataTableToList(ds.Tables[0]);
        }
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.vmslog> DataTableToList(DataTable dt)
		{
			List<Model.vmslog> modelList = new List<Model.vmslog>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
                Model.vmslog model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Rows that DataRowToModel turns into null are left out; an empty table yields
					// an empty list.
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
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			return GetList("");
		}

		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return dal.GetRecordCount(strWhere);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
		}

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <param name="PageSize">页大小</param>
        /// <param name="PageIndex">页数</param>
        /// <param name="strWhere">查询条件</param>
        /// <param name="TableList">查询表</param>
        /// <param name="recordcount">返回行数</param>
        /// <param name="SelectOrder">查询排序，如"id desc"</param>
        public List<Model.vmslog> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // The generic paged query gets "tbl_vms_log" as its table and "id" as its key
                // column.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_vms_log", "id", SelectOrder, out  recordcount);
                // No tables gives null, so callers must check for null as well as an empty list.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);

            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("VmsLogBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("VmsLogBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("VmsLogBLL {0} # ", ex.ToString());
                // On failure the out count is set to 0 and the method returns null after logging.
                recordcount = 0;
                return null;
            }
        }
		#endregion  BasicMethod
	}
}
