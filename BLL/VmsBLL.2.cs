/*
 * Business layer for tbl_vms records keyed by VmsID. Almost every method forwards directly to one
 * VmsDao. The list methods turn the DAO's DataSet into Model.vms objects with dal.DataRowToModel.
 * Update, Delete and DeleteList return the DAO's bool result as is. GetPageList adds logging
 * around the generic paged query.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace BLL
{
	/// <summary>
	/// vms
	/// </summary>
	public class VmsBLL
	{
		private readonly SQLServerDAL.VmsDao dal=new SQLServerDAL.VmsDao();
		public VmsBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int VmsID)
		{
			return dal.Exists(VmsID);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.vms model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Model.vms model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int VmsID)
		{
			
			return dal.Delete(VmsID);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string VmsIDlist )
		{
			return dal.DeleteList(VmsIDlist );
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.vms GetModel(int VmsID)
		{
			
			return dal.GetModel(VmsID);
		}
        /// <summary>
        /// 得到userid用户一个Vms对象实体
        /// </summary>
        public Model.vms GetModel(int VmsID,int userid)
        {

            // This overload takes both VmsID and userid, so the DAO can match the record and the
            // user in one lookup.
            return dal.GetModel(VmsID,userid);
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
        public List<Model.vms> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Assumes the DAO result has at least one table. There is no catch here, so errors
            // propagate to the caller.
            return DataTableToList(ds.Tables[0]);
        }
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.vms> DataTableToList(DataTable dt)
		{
			List<Model.vms> modelList = new List<Model.vms>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
                Model.vms model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Conversion is done by the DAO's own DataRowToModel, and rows it returns as
					// null are skipped.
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
        public List<Model.vms> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // Unlike the tables keyed by "id", this table's key column is passed as "VmsID".
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_vms", "VmsID", SelectOrder, out  recordcount);
                // No tables gives null, not an empty list.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);

            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("VmsBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("VmsBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("VmsBLL {0} # ", ex.ToString());
                // On any failure the three log lines are written, recordcount is forced to 0 and
                // null is returned.
                recordcount = 0;
                return null;
            }
        }
		#endregion  BasicMethod
	}
}
