/*
 * Business layer for NumberCity records. One NumberCityDao per instance handles every add, update,
 * delete and lookup. The list queries map rows to models holding Id, Name and ParentId, and paged
 * reads return null when no table comes back.
 */
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
using SQLServerDAL;
namespace BLL
{
	/// <summary>
	/// NumberCity
	/// </summary>
	public class NumberCityBLL
	{
		private readonly NumberCityDao dal=new NumberCityDao();
		public NumberCityBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.NumberCity model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.NumberCity model)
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
		public Model.NumberCity GetModel(int id)
		{
			
			return dal.GetModel(id);
		}


		#endregion  BasicMethod
		#region  ExtensionMethod
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string where)
		{
			return dal.GetList(where);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int top, string where, string order)
		{
			return dal.GetList(top, where, order);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.NumberCity> GetModelList(string where)
		{
			DataSet ds = dal.GetList(where);
			// The first table is read without a count check, so the DataSet must contain one.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 将相应的值转换为list
		/// </summary>
		public List<NumberCity> DataTableToList(DataTable dt)
		{
			List<NumberCity> modelList = new List<NumberCity>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				NumberCity tblDemo;
				for (int n = 0; n < rowsCount; n++)
				{
					tblDemo = new NumberCity();
                    // Id and ParentId are parsed only when their text is non-empty, so NULL, which
                    // prints as "", leaves the default. Name is copied as text, with NULL becoming
                    // "".
                    if (dt.Rows[n]["Id"].ToString() != "")
					{
                        tblDemo.Id = int.Parse(dt.Rows[n]["Id"].ToString());
					}
                    tblDemo.Name = dt.Rows[n]["Name"].ToString();
                    if (dt.Rows[n]["ParentId"].ToString() != "")
					{
                        tblDemo.ParentId = int.Parse(dt.Rows[n]["ParentId"].ToString());
					}
					// One model is added per row in table order; an empty table gives an empty
					// list, never null.
					modelList.Add(tblDemo);
				}
			}
			return modelList;
		}

		/// <summary>
		/// 获得所有记录
		/// </summary>
		public DataSet GetAllList()
		{
			return GetList("");
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public List<Model.NumberCity> GetPageList(int pageSize, int pageIndex, string @where, string colnums, out int recordCount, string order)
		{
            // The literals ml_numbercity and id go to the DAO along with the caller's filter,
            // columns and order; recordCount is filled by the DAO.
            DataSet ds = dal.GetList(pageSize, pageIndex, @where, colnums, "ml_numbercity", "id", order, out recordCount);
			if(ds.Tables.Count==0) return null;
			return DataTableToList(ds.Tables[0]);
		}
		#endregion  ExtensionMethod
	}
}
