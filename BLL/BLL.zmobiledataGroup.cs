/*
 * Business layer for zmobiledatagroup records. The max-id, exists, add, update, delete and query
 * calls are forwarded to ZmobiledataGroupDao, and paging targets "tbl_zmobiledata_group" keyed by
 * "id". DataTableToList builds models from rows, parsing id, userid and createtime only when their
 * cells are non-empty. Exceptions from the DAO or from parsing are not caught.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
namespace BLL
{
	/// <summary>
	/// 业务逻辑类zmobiledatagroup 的摘要说明。
	/// </summary>
	public class ZmobiledataGroupBLL
	{
		private readonly SQLServerDAL.ZmobiledataGroupDao dal=new SQLServerDAL.ZmobiledataGroupDao();
		public ZmobiledataGroupBLL()
		{}
		#region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // Returns whatever maximum-id value the DAO computes. No check is made here.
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
        public int Add(Model.zmobiledatagroup model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public int Update(Model.zmobiledatagroup model)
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
		public Model.zmobiledatagroup GetModel(int id)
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
		public List<Model.zmobiledatagroup> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the DataSet is converted.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.zmobiledatagroup> DataTableToList(DataTable dt)
		{
			List<Model.zmobiledatagroup> modelList = new List<Model.zmobiledatagroup>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.zmobiledatagroup model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.zmobiledatagroup();
					// A DBNull cell turns into "" through ToString, so the parse is skipped and
					// the property keeps its default. Malformed text throws.
					if(dt.Rows[n]["id"].ToString()!="")
					{
						model.id=int.Parse(dt.Rows[n]["id"].ToString());
					}
					model.zgname=dt.Rows[n]["zgname"].ToString();
					model.zgdocs=dt.Rows[n]["zgdocs"].ToString();
					if(dt.Rows[n]["userid"].ToString()!="")
					{
						model.userid=int.Parse(dt.Rows[n]["userid"].ToString());
					}
					if(dt.Rows[n]["createtime"].ToString()!="")
					{
						// DateTime.Parse reads the text with the current culture, the same culture
						// that DataRow's ToString used to write it.
						model.createtime=DateTime.Parse(dt.Rows[n]["createtime"].ToString());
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
		public List<Model.zmobiledatagroup> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, ref int recordcount, string SelectOrder)
		{
			DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_zmobiledata_group", "id", SelectOrder, out recordcount);
            // A DataSet with no tables yields null instead of an empty list.
            if (ds.Tables.Count == 0) return null;
			return DataTableToList(ds.Tables[0]);
		}
	
		#endregion  BasicMethod
	}
}
