/*
 * Business layer for vmscallingmobile records over one VmsCallingMobileDao. Add returns an int,
 * while Update, Delete and DeleteList return the dao's bool, and one Update overload hands a SQL
 * string straight to the dao. Row conversion uses the dao's own DataRowToModel and drops rows it
 * maps to null. There are two paging routes: GetListByPage passes start and end indexes and
 * returns the raw DataSet, while GetPageList passes page size and index, converts the first table
 * to models, and returns null on error or when no table comes back.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model;
using SQLServerDAL;
namespace BLL
{
	/// <summary>
	/// vmscallingmobileBLL
	/// </summary>
	public class VmsCallingMobileBLL
	{
		private readonly VmsCallingMobileDao dal=new VmsCallingMobileDao();
		public VmsCallingMobileBLL()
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
		public int  Add(Model.vmscallingmobile model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Model.vmscallingmobile model)
		{
			return dal.Update(model);
		}
		/// <summary>
		/// 更新数据
		/// </summary>
		public bool Update(string sql)
		{
			// The string is passed to the dao as given, with no checks here.
			return dal.Update(sql);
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
			// The id list string is handed over unchanged; nothing here parses or checks it.
			return dal.DeleteList(IDlist );
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.vmscallingmobile GetModel(int ID)
		{
			
			return dal.GetModel(ID);
		}
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.vmscallingmobile GetDefualtModel(int interfaceid)
        {

            // Looks up by interfaceid rather than the record ID.
            return dal.GetDefualtModel(interfaceid);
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
		public List<Model.vmscallingmobile> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Tables[0] is read with no table-count check, so a DataSet without tables throws
			// here.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 将DataTable转成list
		/// </summary>
		public List<Model.vmscallingmobile> DataTableToList(DataTable dt)
		{
			List<Model.vmscallingmobile> modelList = new List<Model.vmscallingmobile>();
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{
				Model.vmscallingmobile model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Each row is mapped by the dao's DataRowToModel, and null results are
					// skipped, so the list may have fewer items than rows.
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
		/// 得到总行数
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
			// The caller gives startIndex and endIndex directly, instead of page size and number
			// as in GetPageList, and gets the DataSet unconverted.
			return dal.GetListByPage(strWhere,orderby,startIndex,endIndex);
		}

        /// <summary>
        /// 获取分页数据列表
        /// </summary>
        public List<Model.vmscallingmobile> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // "tbl_vms_callingmobile" and "id" are fixed here, and the dao sets recordcount on
                // success.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_vms_callingmobile", "id", SelectOrder, out recordcount);
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                // Errors are logged as message, source and full text, then reported as null with
                // recordcount 0. Callers cannot tell this apart from a DataSet without tables,
                // which also yields null.
                Common.LogsHelper.Error("VmsCallingMobileBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("VmsCallingMobileBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("VmsCallingMobileBLL {0} # ", ex.ToString());
                recordcount = 0;
                return null;
            }
        }
		#endregion  BasicMethod
	}
}
