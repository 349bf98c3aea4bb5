/*
 * Business layer for news relation records, forwarding each call to one NewsRelationDao created
 * with the object. The keyed calls Exists, Delete and GetModel take a parameter named newid rather
 * than the row id. List queries go through DataTableToList, which parses six columns of each row
 * into a newsRelation and skips any column whose text is empty, so that field keeps its default.
 * GetPageList fixes the table name and key column for the dao's paging query and returns null when
 * no table comes back.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model;
using SQLServerDAL;
using Common;
namespace BLL
{
	/// <summary>
	/// newsRelationBLL
	/// </summary>
	public class NewsRelationBLL
	{
		private readonly NewsRelationDao dal=new NewsRelationDao();
		public NewsRelationBLL()
		{}
		#region  BasicMethod
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int newid)
		{
			return dal.Exists(newid);
		}
		public List<newsRelation> GetTipList(string where)
		{
            // Like GetModelList, this reads Tables[0] with no table-count check, so a DataSet
            // without tables throws here; zero rows gives an empty list.
            DataSet dss = dal.GetTipList(where);
            return DataTableToList(dss.Tables[0]);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.newsRelation model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.newsRelation model)
		{
			return dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int newid)
		{
			
			return dal.Delete(newid);
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.newsRelation GetModel(int newid)
		{
			
			return dal.GetModel(newid);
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
		public List<Model.newsRelation> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 将DataTable转成list
		/// </summary>
		public List<Model.newsRelation> DataTableToList(DataTable dt)
		{
			List<Model.newsRelation> modelList = new List<Model.newsRelation>();
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{
				Model.newsRelation model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.newsRelation();
					// Every column uses the same guard. DBNull becomes "" through ToString, which
					// leaves the field at its default, and only non-empty text is parsed, so a
					// non-numeric value still throws.
					if(dt.Rows[n]["id"].ToString()!="")
					{
						model.id=int.Parse(dt.Rows[n]["id"].ToString());
					}
					if(dt.Rows[n]["newid"].ToString()!="")
					{
						model.newid=int.Parse(dt.Rows[n]["newid"].ToString());
					}
					if(dt.Rows[n]["userid"].ToString()!="")
					{
						model.userid=int.Parse(dt.Rows[n]["userid"].ToString());
					}
					if(dt.Rows[n]["optuserid"].ToString()!="")
					{
						model.optuserid=int.Parse(dt.Rows[n]["optuserid"].ToString());
					}
					if(dt.Rows[n]["isact"].ToString()!="")
					{
						model.isact=int.Parse(dt.Rows[n]["isact"].ToString());
					}
					if(dt.Rows[n]["createtime"].ToString()!="")
					{
						// When the column holds a DateTime, both its ToString and DateTime.Parse
						// use the current culture, so the round trip keeps the value but drops
						// fractional seconds.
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
			// Passes an empty filter to GetList, so what comes back for an empty where clause is
			// decided by the dao.
			return GetList("");
		}

        /// <summary>
        /// 获取分页数据列表
        /// </summary>
        public List<Model.newsRelation> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // "tbl_news_relation" and "id" are fixed here; recordcount comes from the dao through
            // the out parameter, and exceptions are not caught.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_news_relation", "id", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }
		#endregion  BasicMethod
	}
}
