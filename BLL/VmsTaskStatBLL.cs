/*
 * Business layer for tbl_vms_task_stat records. Most members forward to one VmsTaskStatDao and
 * convert rows with dal.DataRowToModel. GetSumModelList is the exception: it runs the DAO's
 * summary query and builds each Model.vmstaskstat by hand in DataTableToGroupList, reading
 * aggregate columns by name. GetPageList logs paging failures and returns null with a zero count.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace BLL
{
	/// <summary>
	/// vmstaskstat
	/// </summary>
	public class VmsTaskStatBLL
	{
		private readonly SQLServerDAL.VmsTaskStatDao dal=new SQLServerDAL.VmsTaskStatDao();
		public VmsTaskStatBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			return dal.Exists(ID);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.vmstaskstat model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Model.vmstaskstat model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int ID)
		{
			
			return dal.Delete(ID);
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
		public Model.vmstaskstat GetModel(int ID)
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
        public List<Model.vmstaskstat> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.vmstaskstat> DataTableToList(DataTable dt)
		{
			List<Model.vmstaskstat> modelList = new List<Model.vmstaskstat>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
                Model.vmstaskstat model;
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
        /// 关联任务汇总统计
        /// </summary>
        public List<Model.vmstaskstat> GetSumModelList(string strWhere, string groupby)
        {
            DataSet ds = dal.GetSumModelList(strWhere, groupby);
            // The summary rows are not converted with dal.DataRowToModel; DataTableToGroupList
            // maps them column by column.
            return DataTableToGroupList(ds.Tables[0], groupby);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.vmstaskstat> DataTableToGroupList(DataTable dt, string groupby)
        {
            List<Model.vmstaskstat> modelList = new List<Model.vmstaskstat>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.vmstaskstat model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // A new model is created for every row, so every row is added; there is no
                    // null check as in DataTableToList.
                    model = new Model.vmstaskstat();
              
                    // Every column named below must exist in the result, or the DataRow indexer
                    // throws. A DBNull value gives "" from ToString, so the field keeps its
                    // default. For example, "12" sets TaskID to 12, while a null TaskID leaves it
                    // unset.
                    if (dt.Rows[n]["TaskID"].ToString() != "")
                    {
                        model.TaskID = int.Parse(dt.Rows[n]["TaskID"].ToString());
                    }
              
                    if (dt.Rows[n]["interfaceid"].ToString() != "")
                    {
                        model.InterfaceID = int.Parse(dt.Rows[n]["interfaceid"].ToString());
                    }
              
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.UserID = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
              
                    // CallingMobile is copied as text with no empty check, so a null value becomes
                    // "".
                    model.CallingMobile = dt.Rows[n]["CallingMobile"].ToString();
                    if (dt.Rows[n]["FeeTime"].ToString() != "")
                    {
                        model.FeeTime = int.Parse(dt.Rows[n]["FeeTime"].ToString());
                    }
                    if (dt.Rows[n]["CallTime"].ToString() != "")
                    {
                        model.CallTime = int.Parse(dt.Rows[n]["CallTime"].ToString());
                    }
                    // int.Parse needs whole numbers: a value such as "12.5", or one beyond the int
                    // range, throws and ends the whole conversion.
                    if (dt.Rows[n]["success"].ToString() != "")
                    {
                        model.Success = int.Parse(dt.Rows[n]["success"].ToString());
                    }
                    if (dt.Rows[n]["fails"].ToString() != "")
                    {
                        model.Fails = int.Parse(dt.Rows[n]["fails"].ToString());
                    }
                    if (dt.Rows[n]["totalcount"].ToString() != "")
                    {
                        model.Totalcount = int.Parse(dt.Rows[n]["totalcount"].ToString());
                    }
                    if (dt.Rows[n]["deductcount"].ToString() != "")
                    {
                        model.Deductcount = int.Parse(dt.Rows[n]["deductcount"].ToString());
                    }
                    if (dt.Rows[n]["deductTime"].ToString() != "")
                    {
                        model.Deducttime = int.Parse(dt.Rows[n]["deductTime"].ToString());
                    }
                    // Rows are added in table order, so the list keeps the order the DAO query
                    // returned.
                    modelList.Add(model);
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
        public List<Model.vmstaskstat> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // Passes "tbl_vms_task_stat" and key column "id" to the generic paged query;
                // recordcount is filled by the DAO.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_vms_task_stat", "id", SelectOrder, out  recordcount);
                // A result with no tables gives null; an empty table gives an empty list.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);

            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("VmsTaskStatBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("VmsTaskStatBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("VmsTaskStatBLL {0} # ", ex.ToString());
                // Errors are logged, the count is forced to 0 and null is returned instead of an
                // exception.
                recordcount = 0;
                return null;
            }
        }
		#endregion  BasicMethod
	}
}
