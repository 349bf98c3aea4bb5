/*
 * Business-layer wrapper for group records. It hands existence checks, inserts, updates, deletes
 * and queries to one GroupDao instance. It adds two things of its own: a cached single-record
 * lookup, and the conversion of the first query table into Model.Group objects through
 * DataTableToList.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model;
using SQLServerDAL;
using LTP.Common;
namespace BLL
{
	/// <summary>
	/// Group
	/// </summary>
	public partial class GroupBLL
	{
		/// <summary>
		/// One data-access object per GroupBLL instance, used by every method, including the cached
		/// lookup when the cache misses.
		/// </summary>
		private readonly GroupDao dal=new GroupDao();
		public GroupBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int groupid)
		{
			return dal.Exists(groupid);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Model.Group model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.Group model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int groupid)
		{
			
			return dal.Delete(groupid);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.Group GetModel(int groupid)
		{
			
			return dal.GetModel(groupid);
		}

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Model.Group GetModelByCache(int groupid)
		{
			
			// The key embeds the id, so group 7 is cached under GroupModel-7. A hit returns the
			// stored object without touching the database.
			string CacheKey = "GroupModel-" + groupid;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(groupid);
					if (objModel != null)
					{
						// Lifetime in minutes comes from the ModelCache setting and is absolute,
						// with TimeSpan.Zero meaning no sliding window. If GetModel throws,
						// objModel stays null and null is returned. If only caching throws, the
						// model is still returned, just not cached.
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			return (Model.Group)objModel;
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
		public List<Model.Group> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// DataTable转换成List
		/// </summary>
		public List<Model.Group> DataTableToList(DataTable dt)
		{
			List<Model.Group> modelList = new List<Model.Group>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.Group model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.Group();
					// Empty text, which is what a database NULL becomes through ToString, leaves
					// the id at its default. Any other text that is not an int makes int.Parse
					// throw, which abandons the whole list.
					if(dt.Rows[n]["groupid"].ToString()!="")
					{
						model.groupid=int.Parse(dt.Rows[n]["groupid"].ToString());
					}
					model.groupname=dt.Rows[n]["groupname"].ToString();
					if(dt.Rows[n]["userid"].ToString()!="")
					{
						model.userid=int.Parse(dt.Rows[n]["userid"].ToString());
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
        public List<Model.Group> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList,out int recordcount,string SelectOrder)
        {
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_group","groupid", SelectOrder,out recordcount);
            // A result with no table gives null rather than an empty list, so callers must handle
            // both.
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }

		#endregion  BasicMethod
	}
}
