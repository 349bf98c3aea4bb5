/*
 * Wraps one SQLServerDAL.VmsSubTaskDao instance for sub-task records keyed by SubTaskID, and most
 * methods forward their arguments unchanged and return the data layer's result. The list methods
 * read the first table of the returned DataSet and build models through the data layer's own
 * DataRowToModel. GetPageList alone catches failures, logs them and returns null.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
namespace BLL
{
	/// <summary>
	/// 业务逻辑类VmsSubTaskDao 工单子表业务逻辑
	/// </summary>
	public class VmsSubTaskBLL
	{
		private readonly SQLServerDAL.VmsSubTaskDao dal=new SQLServerDAL.VmsSubTaskDao();
		public VmsSubTaskBLL()
		{}
		#region  BasicMethod
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int SubTaskID)
		{
			return dal.Exists(SubTaskID);
		}
		/// <summary>
		/// Returns the data layer's int result unchanged; unlike Update and Delete, this result is
		/// not a bool.
		/// </summary>
		public int  Add(Model.vmssubtask model){
			return dal.Add(model);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Model.vmssubtask model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int SubTaskID)
		{
			
			return dal.Delete(SubTaskID);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string SubTaskIDlist )
		{
			return dal.DeleteList(SubTaskIDlist );
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.vmssubtask GetModel(int SubTaskID)
		{
			
			return dal.GetModel(SubTaskID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.vmssubtask> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// The DataSet must contain at least one table, or Tables[0] throws.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.vmssubtask> DataTableToList(DataTable dt)
		{
			// Rows that DataRowToModel maps to null are left out, and an empty table gives an
			// empty list rather than null.
			List<Model.vmssubtask> modelList = new List<Model.vmssubtask>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.vmssubtask model;
				for (int n = 0; n < rowsCount; n++)
				{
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
			return dal.GetListByPage(strWhere,orderby,startIndex,endIndex);
		}
        public List<Model.vmssubtask> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // Uses the fixed table tbl_vms_sub_task and key column SubTaskID, while the data
                // layer fills recordcount.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_vms_sub_task", "SubTaskID", SelectOrder, out recordcount);
                // Null, not an empty list, signals that no table came back.
                if (ds.Tables.Count == 0) { return null; }
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception e)
            {
                LogsHelper.Error("VmsSubTaskBLL {0} # ", e.Message);
                LogsHelper.Error("VmsSubTaskBLL {0} # ", e.Source);
                LogsHelper.Error("VmsSubTaskBLL {0} # ", e.ToString());
                // recordcount must be set before returning, because an out parameter has to be
                // assigned on every path. The exception is logged as three messages: its text,
                // source and full string.
                recordcount = 0;
                return null;
            }
        }

        #endregion  BasicMethod
    }
}
