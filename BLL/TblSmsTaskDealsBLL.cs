using System;
using System.Collections.Generic;

using System.Data;

namespace BLL
{
	/// <summary>
	/// tbl_ex_smstaskdeals_BLL
	/// </summary>
	public class TblSmsTaskDealsBLL
	{
		private readonly SQLServerDAL.TblSmsTaskDealsDao dal = new SQLServerDAL.TblSmsTaskDealsDao();
		public TblSmsTaskDealsBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			return dal.Delete(id);
		}

		/// <summary>
		/// 将DataTable的List复制到新的Model对象LIST中
		/// </summary>
		public List<Model.TblSmsTaskDeals> DataTableToList(DataTable dt)
		{
			List<Model.TblSmsTaskDeals> modelList = new List<Model.TblSmsTaskDeals>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.TblSmsTaskDeals model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = Common.DataTablesHelper.getTblSmsTaskDealss(dt.Rows[n]);
					modelList.Add(model);
				}
			}
			return modelList;
		}
		#endregion  BasicMethod
		#region  ExtensionMethod
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public List<Model.TblSmsTaskDeals> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, ref int recordcount, string SelectOrder)
		{
			DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_ex_smstaskdeals", "id", SelectOrder, out recordcount);
			if (ds.Tables.Count == 0)
				return null;
			return DataTableToList(ds.Tables[0]);
		}
		#endregion  ExtensionMethod
	}
}
