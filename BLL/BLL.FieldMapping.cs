/*
 * Passes field-mapping records between callers and FieldMappingDao, forwarding add, update,
 * delete, single-record and list queries unchanged. DataTableToList builds FieldMapping objects
 * from rows: the Id and IsEnable columns are parsed, and Name and CNName are copied as text. The
 * paged query targets "ml_fieldMapping" keyed by "id". Nothing here catches exceptions, so parse
 * and DAO errors reach the caller.
 */
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
namespace BLL
{
	/// <summary>
	/// 业务逻辑类FieldMapping 的摘要说明。
	/// </summary>
	public class FieldMappingBLL
	{
		private readonly SQLServerDAL.FieldMappingDao dal=new SQLServerDAL.FieldMappingDao();
		public FieldMappingBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Model.FieldMapping model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.FieldMapping model)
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
		public Model.FieldMapping GetModel(int id)
		{
			
			return dal.GetModel(id);
		}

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
		public DataSet GetList(int top,string where,string order)
		{
			return dal.GetList(top,where,order);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.FieldMapping> GetModelList(string where)
		{
			DataSet ds = dal.GetList(where);
			// Reads only the first table of the DataSet.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.FieldMapping> DataTableToList(DataTable dt)
		{
			List<Model.FieldMapping> modelList = new List<Model.FieldMapping>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				FieldMapping model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new FieldMapping();
					// An empty string, which is what a DBNull cell gives through ToString, skips
					// the parse and leaves Id at its default.
					if(dt.Rows[n]["Id"].ToString()!="")
					{
						model.Id=int.Parse(dt.Rows[n]["Id"].ToString());
					}
					model.Name=dt.Rows[n]["Name"].ToString();
					model.CNName=dt.Rows[n]["CNName"].ToString();
					if(dt.Rows[n]["IsEnable"].ToString()!="")
					{
						// bool.Parse accepts only "True" or "False" in any letter case, and that
						// is what a boolean cell produces through ToString. Numeric text such as
						// "1" would throw.
						model.IsEnable=bool.Parse(dt.Rows[n]["IsEnable"].ToString());
					}
					modelList.Add(model);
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
		/// 分页获取数据列表
		/// </summary>
		public List<Model.FieldMapping> GetPageList(int pageSize,int pageIndex,string where,string colnums,out int recordCount,string order)
		{
			DataSet ds = dal.GetList(pageSize, pageIndex, where, colnums, "ml_fieldMapping", "id", order, out recordCount);
            // Returns null when the DataSet has no tables, and an empty list when the first table
            // has no rows.
            if (ds.Tables.Count == 0) return null;
			return DataTableToList(ds.Tables[0]);
		}
	
		#endregion  BasicMethod
	}
}
