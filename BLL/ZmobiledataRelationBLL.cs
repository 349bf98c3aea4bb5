using System;
using System.Data;
using System.Collections.Generic;
using Model;
namespace BLL
{
	/// <summary>
	/// zmobiledatarelation
	/// </summary>
	public class ZmobiledataRelationBLL
	{
		private readonly SQLServerDAL.ZmobiledataRelationDao dal=new SQLServerDAL.ZmobiledataRelationDao();
		public ZmobiledataRelationBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Model.zmobiledatarelation model)
		{
			dal.Add(model);
		}

		/// <summary>
		/// 删除一组的全部数据
		/// </summary>
		public void Delete(int groupid)
		{
			dal.Delete(groupid);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.zmobiledatarelation GetModel(int userid, int groupid)
		{
			return dal.GetModel(userid, groupid);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.zmobiledatarelation> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.zmobiledatarelation> DataTableToList(DataTable dt)
		{
			List<Model.zmobiledatarelation> modelList = new List<Model.zmobiledatarelation>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.zmobiledatarelation model;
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

		#endregion  BasicMethod
	}
}
