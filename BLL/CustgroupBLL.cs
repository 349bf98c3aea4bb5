using System;
using System.Data;
using System.Collections.Generic;
using Model;
namespace BLL
{
	/// <summary>
	/// Custgroup
	/// </summary>
	public class CustgroupBLL
	{
		private readonly SQLServerDAL.CustgroupDao dal=new SQLServerDAL.CustgroupDao();
		public CustgroupBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.Custgroup model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.Custgroup model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int custgroupid)
		{
			return dal.Delete(custgroupid);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.Custgroup GetModel(int custgroupid)
		{
			return dal.GetModel(custgroupid);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.Custgroup> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.Custgroup> DataTableToList(DataTable dt)
		{
			List<Model.Custgroup> modelList = new List<Model.Custgroup>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.Custgroup model;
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
		public List<Model.Custgroup> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
		{
			DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_custgroup", "custgroupid", SelectOrder, out recordcount);
			if (ds.Tables.Count == 0) return null;
			return DataTableToList(ds.Tables[0]);
		}

		#endregion  BasicMethod
	}
}
