/*
 * Business-layer access to tbl_fileresource records through one FileResourceDao. Most methods pass
 * their arguments to the dao and return its result unchanged. The list methods add one step: they
 * turn the first table of the returned DataSet into FileResource objects through DataTableToList,
 * which copies id, phones and filename from each row. GetAllList goes through GetList with an
 * empty filter. GetPageList fixes the table and key column itself, so callers supply only paging,
 * filter, column list and order.
 */
using System.Data;
using System.Collections.Generic;
using Model;
using SQLServerDAL;
using Common;
namespace BLL
{
	/// <summary>
	/// fileresourceBLL
	/// </summary>
	public class FileResourceBLL
	{
		/// <summary>
		/// One dao is created with each BLL instance and shared by every method; the class keeps no
		/// other state.
		/// </summary>
		private readonly FileResourceDao dal=new FileResourceDao();
		public FileResourceBLL()
		{}
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			return dal.Exists(id);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Model.FileResource model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.FileResource model)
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
		public Model.FileResource GetModel(int id)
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
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.FileResource> GetModelList(string strWhere)
		{
			// Tables[0] is read with no table-count check, unlike GetPageList, so a DataSet
			// without tables throws here instead of giving null.
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 将DataTable转成list
		/// </summary>
		public List<Model.FileResource> DataTableToList(DataTable dt)
		{
			List<Model.FileResource> modelList = new List<Model.FileResource>();
			// With zero rows the loop is skipped and an empty list, not null, is returned.
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{
				Model.FileResource model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.FileResource();
					// id is parsed only when its text is non-empty, so a DBNull id (ToString gives
					// "") leaves model.id at its default; non-numeric text makes int.Parse throw.
					// phones and filename are copied as text, with DBNull becoming "".
					if(dt.Rows[n]["id"].ToString()!="")
					{
						model.id=int.Parse(dt.Rows[n]["id"].ToString());
					}
					model.phones=dt.Rows[n]["phones"].ToString();
					model.filename=dt.Rows[n]["filename"].ToString();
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
        /// 获取分页数据列表
        /// </summary>
        public List<Model.FileResource> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // The dao gets the fixed table "tbl_fileresource" and key "id" and fills recordcount;
            // no tables gives null rather than an empty list, so callers must handle both.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_fileresource", "id", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }
	}
}
