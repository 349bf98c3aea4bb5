using System.Data;
using System.Collections.Generic;
using Model;
namespace BLL
{
	/// <summary>
	/// 充值套餐 (tbl_package)
	/// </summary>
	public class PackageBLL
	{
		private readonly SQLServerDAL.PackageDao dal=new SQLServerDAL.PackageDao();
		public PackageBLL()
		{}
		#region  BasicMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Model.package model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.package model)
		{
			return dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			return dal.Delete(id);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.package GetModel(int id)
		{
			return dal.GetModel(id);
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
		public List<Model.package> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.package> DataTableToList(DataTable dt)
		{
			List<Model.package> modelList = new List<Model.package>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.package model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = Common.DataTablesHelper.getpackages(dt.Rows[n]);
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
