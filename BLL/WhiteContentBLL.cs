using System;
using System.Data;
using System.Collections.Generic;
using Model;
namespace BLL
{
	/// <summary>
	/// whiteContent
	/// </summary>
	public class WhiteContentBLL
	{
		private readonly SQLServerDAL.WhiteContentDao dal=new SQLServerDAL.WhiteContentDao();
		public WhiteContentBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.whiteContent model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.whiteContent model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.whiteContent GetModel(int id)
		{
			return dal.GetModel(id);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.whiteContent> DataTableToList(DataTable dt)
		{
			List<Model.whiteContent> modelList = new List<Model.whiteContent>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.whiteContent model;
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
		public List<Model.whiteContent> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
		{
			DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_white_content", "id", SelectOrder, out recordcount);
			if (ds.Tables.Count == 0) return null;
			return DataTableToList(ds.Tables[0]);
		}

		#endregion  BasicMethod
	}
}
