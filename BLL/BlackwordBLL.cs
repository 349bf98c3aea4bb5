/*
 * Gives callers a business layer over the blackword data, passing each call straight to one
 * private BlackwordDao and adding two things of its own: a cached single-record read and
 * conversion of DataSet results into lists of Model.blackword. GetModelList and GetPageList both
 * fetch through the data object and then hand the first table to DataTableToList, which maps the
 * rows one at a time.
 */
using System;  
using System.Data;  
using System.Collections.Generic;
using Model;
namespace BLL
{
	/// <summary>
	/// blackword
	/// </summary>
	public class BlackwordBLL
	{
		/// <summary>
		/// One data access object per BLL instance, created with the instance and used by every
		/// method.
		/// </summary>
		private readonly SQLServerDAL.BlackwordDao dal=new SQLServerDAL.BlackwordDao();



		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
            return dal.GetMaxId();
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int userid)
		{

            return dal.Exists(userid);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Model.blackword model)
        {

            return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int update(Model.blackword model)
		{
			return dal.update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(string mobile)
		{
			
			return dal.Delete(mobile);
		}

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Deletes(string sql)
        {

            return dal.Deletes(sql);
        }

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.blackword GetModel(int userid)
		{
			
			return dal.GetModel(userid);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public Model.blackword GetModel()
		{
			
			return dal.GetModel();
		}

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Model.blackword GetModelByCache(string mobile,int userid)
		{
			
			// The key joins mobile and userid with no separator, so mobile "138" and userid 5 give
			// "blackwordModel-1385"; only userid reaches the data layer, and mobile only varies
			// the key.
			string CacheKey = "blackwordModel-" + mobile+userid;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				// Any exception from the load or the cache store is swallowed: a failed load
				// returns null, while a load that succeeded before SetCache threw still returns
				// the model uncached.
				try
				{
					objModel = dal.GetModel(userid);
					// A null result is not cached, so a missing record is queried again on every
					// call.
					if (objModel != null)
					{
						// The "blackwordModelCache" config value sets how many minutes ahead of
						// now the stored time is; for 30 it is 30 minutes after the insert.
						int blackwordModelCache = LTP.Common.ConfigHelper.GetConfigInt("blackwordModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(blackwordModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			return (Model.blackword)objModel;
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
		public List<Model.blackword> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// There is no check for an empty DataSet here, so Tables[0] throws if the data layer
			// returns no table.
			return DataTableToList(ds.Tables[0]);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.blackword> DataTableToList(DataTable dt)
		{
			List<Model.blackword> modelList = new List<Model.blackword>();
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{
				Model.blackword model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.blackword(); 
					// Rows are mapped in table order and appended as the helper returns them, with
					// no null check.
					model=Common.DataTablesHelper.getblackword(dt.Rows[n]);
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
		public List<Model.blackword> GetPageList(int PageSize,int PageIndex,string strWhere, string TableList, out int recordcount, string SelectOrder)
		{
			// The table name and key column are fixed here, and recordcount is whatever the data
			// layer reports; callers must handle both null (no table returned) and an empty list.
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere, TableList, "tbl_blackword", "id", SelectOrder,out recordcount);
			if (ds.Tables.Count == 0) return null;
			return DataTableToList(ds.Tables[0]);
		}
	}
}
