using System;
using System.Collections.Generic;

using System.Data;

namespace BLL
{
	/// <summary>
	/// tbl_news_tips_BLL
	/// </summary>
	public class TblNewsTipsBLL
	{
		private readonly SQLServerDAL.TblNewsTipsDao dal = new SQLServerDAL.TblNewsTipsDao();
		public TblNewsTipsBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblNewsTips model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.TblNewsTips model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int newid)
		{
			dal.Delete(newid);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.TblNewsTips GetModel(int newid)
		{
			return dal.GetModel(newid);
		}

		/// <summary>
		/// 将DataTable的List复制到新的Model对象LIST中
		/// </summary>
		public List<Model.TblNewsTips> DataTableToList(DataTable dt)
		{
			List<Model.TblNewsTips> modelList = new List<Model.TblNewsTips>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.TblNewsTips model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = Common.DataTablesHelper.getTblNewsTips(dt.Rows[n]);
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
		public List<Model.TblNewsTips> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
		{
			DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_news_tips", "newid", SelectOrder, out recordcount);
			if (ds.Tables.Count == 0)
				return null;
			return DataTableToList(ds.Tables[0]);
		}
		#endregion  ExtensionMethod
	}
}
