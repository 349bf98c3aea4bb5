using System;
using System.Data;
using System.Collections.Generic;
using Model;
namespace BLL
{
	/// <summary>
	/// white
	/// </summary>
	public class WhiteBLL
	{
		private readonly SQLServerDAL.WhiteDao dal=new SQLServerDAL.WhiteDao();
		public WhiteBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.white model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 更新一条数据（有id按id，否则按用户）
		/// </summary>
		public int Update(Model.white model)
		{
			if (model.id > 0)
			{
				return dal.Update(model);
			}
			return dal.UpdateU(model);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.white GetModel(int id)
		{
			return dal.GetModel(id);
		}

		/// <summary>
		/// 按用户得到一个对象实体
		/// </summary>
		public Model.white GetUModel(int userid)
		{
			return dal.GetUModel(userid);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.white> DataTableToList(DataTable dt)
		{
			List<Model.white> modelList = new List<Model.white>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.white model;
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
		public List<Model.white> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
		{
			DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "white_user_view", "id", SelectOrder, out recordcount);
			if (ds.Tables.Count == 0) return null;
			return DataTableToList(ds.Tables[0]);
		}

		/// <summary>
		/// 获得有白名单的用户
		/// </summary>
		public List<Model.white> GetModelListUserid(string strWhere)
		{
			DataSet ds = dal.GetListUserid(strWhere);
			return WhiteDealDataTableToListUserid(ds.Tables[0]);
		}

		/// <summary>
		/// 获得有白名单的用户
		/// </summary>
		public List<Model.white> WhiteDealDataTableToListUserid(DataTable dt)
		{
			List<Model.white> modelList = new List<Model.white>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.white model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.white();
					if (dt.Rows[n]["userid"].ToString() != "")
					{
						model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
					}
					modelList.Add(model);
				}
			}
			return modelList;
		}

		#endregion  BasicMethod
	}
}
