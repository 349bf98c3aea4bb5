/*
 * Acts as the business-layer front for one table's records, forwarding each call to a single
 * SQLServerDAL.TblExScstudentsignDao held for the object's lifetime. The list methods turn the
 * first table of the returned DataSet into model objects through DataTablesHelper. GetModelByCache
 * puts an in-memory cache in front of GetModel. GetPageList catches and logs failures and returns
 * null, while the other methods let data-layer exceptions reach the caller.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
namespace BLL
{
	/// <summary>
	/// 业务逻辑类TblExScstudentsignDao 的摘要说明。
	/// </summary>
	public class TblExScstudentsignBLL
	{
		/// <summary>
		/// One data-access object is created with each instance and used by every method.
		/// </summary>
		private readonly SQLServerDAL.TblExScstudentsignDao dal=new SQLServerDAL.TblExScstudentsignDao();
		public TblExScstudentsignBLL()
		{}
		#region  BasicMethod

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
		public int Add(Model.TblExScstudentsign model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.TblExScstudentsign model)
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
		public Model.TblExScstudentsign GetModel(int id)
		{
			
			return dal.GetModel(id);
		}
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblExScstudentsign GetUModel()
        {
            return dal.GetUModel();
        }
		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Model.TblExScstudentsign GetModelByCache(int id)
		{
			
			// The cache key joins a fixed prefix and the id, so each record is cached on its own;
			// id 42 gives "tbl_ex_scstudentsign-42".
			string CacheKey = "tbl_ex_scstudentsign-" + id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					// A null result is not cached, so ids with no record go to the database on
					// every call.
					objModel = dal.GetModel(id);
                    if (objModel != null)
                    {
                        // The lifetime in minutes comes from the ModelCache config value as an
                        // absolute expiry from now, and TimeSpan.Zero passes no sliding
                        // expiration. With a value of 5, the entry expires five minutes after it
                        // was loaded.
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
				}
				catch(Exception e){
                    // A failure while loading is logged four ways and swallowed. objModel is still
                    // null at that point, so the caller gets null just as for a missing record.
                    LogsHelper.Error("TblExScstudentsignBLL # {0}", e.Message);
                    LogsHelper.Error("TblExScstudentsignBLL # {0}", e.Source);
                    LogsHelper.Error("TblExScstudentsignBLL # {0}", e.ToString());
                    LogsHelper.Error(e);
                }
			}
			// Casting a null object yields a null model, so misses and failures both return null.
			return (Model.TblExScstudentsign)objModel;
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
        public DataSet GetCollectWhiteList(string startNum)
		{
			return dal.GetCollectWhiteList(startNum);
		}
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblExScstudentsign> GetModelList(string strWhere)
        {
            // Maps rows through WhiteDealDataTableToList. The DataSet must hold at least one
            // table, otherwise Tables[0] throws.
            DataSet ds = dal.GetList(strWhere);
            return WhiteDealDataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblExScstudentsign> DataTableToList(DataTable dt)
        {
            List<Model.TblExScstudentsign> modelList = new List<Model.TblExScstudentsign>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExScstudentsign model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Rows for which the helper returns null are skipped, so the list can be
                    // shorter than dt.Rows.Count. An empty table gives an empty list, never null.
                    model = DataTablesHelper.getTblExScstudentsigns(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblExScstudentsign> WhiteDealDataTableToList(DataTable dt)
        {
            List<Model.TblExScstudentsign> modelList = new List<Model.TblExScstudentsign>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExScstudentsign model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblExScstudentsigns(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// Passes an empty condition string through to the data layer's GetList.
			return GetList("");
		}

        /// <summary>
        /// get table data list page!
        /// </summary>
        /// <param name="PageSize">size</param>
        /// <param name="PageIndex">index</param>
        /// <param name="strWhere">Where</param>
        /// <param name="TableList">join select</param>
        /// <param name="recordcount">out all count</param>
        /// <returns>table data</returns>
        public List<Model.TblExScstudentsign> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // Table name and key column are fixed here. PageSize, PageIndex, strWhere,
                // TableList and SelectOrder go through to the data layer, which also sets
                // recordcount.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_ex_scstudentsign", "id", SelectOrder, out recordcount);
                // Returns null rather than an empty list when no table comes back. In that case
                // recordcount keeps whatever the data layer assigned.
                if (ds.Tables.Count == 0) { return null; }
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception e)
            {
                LogsHelper.Error("TblExScstudentsignBLL {0} # ", e.Message);
                LogsHelper.Error("TblExScstudentsignBLL {0} # ", e.Source);
                LogsHelper.Error("TblExScstudentsignBLL {0} # ", e.ToString());
                LogsHelper.Error(e);
                // An out parameter must be assigned on every path, so a failed query reports zero
                // records alongside the null list.
                recordcount = 0;
                return null;
            }
        }

        /// <summary>
        /// 按用户获得数据列表
        /// </summary>
        /// <param name="strWhere">Where</param>
        /// <returns>table data</returns>
        public List<Model.TblExScstudentsign> GetModelListUserid(string strWhere)
        {
            // Reads through the data layer's GetListUserid instead of GetList. The first table
            // must exist, and rows the helper maps to null are dropped.
            DataSet ds = dal.GetListUserid(strWhere);
            return WhiteDealDataTableToListUserid(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblExScstudentsign> WhiteDealDataTableToListUserid(DataTable dt)
        {
            List<Model.TblExScstudentsign> modelList = new List<Model.TblExScstudentsign>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExScstudentsign model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblExScstudentsigns(dt.Rows[n]);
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
