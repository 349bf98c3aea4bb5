using System;
using System.Data;
using System.Collections.Generic;
using Model;
namespace BLL
{
	/// <summary>
	/// zmobiledata
	/// </summary>
	public class ZmobiledataBLL
	{
		private readonly SQLServerDAL.ZmobiledataDao dal=new SQLServerDAL.ZmobiledataDao();
		public ZmobiledataBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.zmobiledata model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int id)
		{
			dal.Delete(id);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.zmobiledata GetModel(int id)
		{
			return dal.GetModel(id);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.zmobiledata> DataTableToList(DataTable dt)
		{
			List<Model.zmobiledata> modelList = new List<Model.zmobiledata>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.zmobiledata model;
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
		/// 分页获取数据列表
		/// </summary>
		public List<Model.zmobiledata> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
		{
			DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_zmobiledata", "id", SelectOrder, out recordcount);
			if (ds.Tables.Count == 0) return null;
			return DataTableToList(ds.Tables[0]);
		}

		#endregion  BasicMethod
	}
}
