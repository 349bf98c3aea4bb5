/*
 * Business-layer access to exconfig parameter records. Almost every method passes its arguments
 * straight to one data-access object and returns its result unchanged. GetModelByCache adds a
 * read-through cache keyed by id, with an expiry read from configuration. The list methods turn
 * the first table of a returned DataSet into model objects, and each of them hands every row to
 * the same DataTablesHelper mapping. GetModelByCache and GetPageList catch exceptions and log
 * them, so their callers see null instead of an exception.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
namespace BLL
{
	/// <summary>
	/// tblExconfigParamsBLL
	/// </summary>
	public class TblExconfigParamsBLL
	{
		/// <summary>
		/// Each BLL instance creates its own DAO, and every method below goes through this one
		/// instance.
		/// </summary>
		private readonly SQLServerDAL.TblExconfigParamsDao dal=new SQLServerDAL.TblExconfigParamsDao();
		public TblExconfigParamsBLL()
		{}
       
		#region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
		public bool Exists(int id)
		{
			return dal.Exists(id);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Model.TblExconfigParams model)
        {
            return dal.Add(model);
        }
        /// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.TblExconfigParams model)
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
		public Model.TblExconfigParams GetModel(int id)
		{
            return dal.GetModel(id);
		}

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblExconfigParams GetUModel(int userid)
        {
            return dal.GetUModel(userid);
        }
		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Model.TblExconfigParams GetModelByCache(int id)
		{
			
			// The key is the prefix plus the id, so id 7 gives "tbl_whiteModel-7". Other code that
			// reads or clears this cache entry must build the key the same way.
			string CacheKey = "tbl_whiteModel-" + id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			// The database is read only on a cache miss. A null result is never stored, so an id
			// with no record goes to the database on every call.
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(id);
					if (objModel != null)
					{
						// The "ModelCache" setting gives the lifetime in minutes as an absolute
						// expiry, and TimeSpan.Zero turns off sliding expiry. With a setting of
						// 30, an entry stored at 10:00 expires at 10:30 whether or not it is read.
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch(Exception ex)
                {
                    // Any exception is logged three times (message, source, full text) and then
                    // swallowed. objModel keeps its value: null if GetModel threw, or the loaded
                    // but uncached model if SetCache threw.
                    Common.LogsHelper.Error("TblExconfigParamsBLL # {0}", ex.Message);
                    Common.LogsHelper.Error("TblExconfigParamsBLL # {0}", ex.Source);
                    Common.LogsHelper.Error("TblExconfigParamsBLL # {0}", ex.ToString());
                }
			}
			// A null from a miss or a failed load passes through the cast, so callers must check
			// for null.
			return (Model.TblExconfigParams)objModel;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}

        public DataSet GetCollectWhiteList(string startNum)
        {
            return dal.GetCollectWhiteList(startNum);
        }
        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<TblExconfigParams> GetModelList(string strWhere)
        {
            // The DAO result must contain at least one table, because Tables[0] is read without a
            // count check.
            DataSet ds = dal.GetList(strWhere);
            return WhiteDealDataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 后去全部信息
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<TblExconfigParams> DataTableToList(DataTable dt)
        {
            // Rows the helper maps to null are skipped, so the list can be shorter than the table.
            // An empty table gives an empty list, not null.
            List<TblExconfigParams> modelList = new List<TblExconfigParams>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                TblExconfigParams model;

                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblExconfigParamsAll(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }

                }

            }

            return modelList;

        }



        /// <summary>
        /// The row handling is identical to DataTableToList. This is the converter GetModelList
        /// uses.
        /// </summary>
        public List<TblExconfigParams> WhiteDealDataTableToList(DataTable dt)
        {
            List<TblExconfigParams> modelList = new List<TblExconfigParams>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                TblExconfigParams model;

                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblExconfigParamsAll(dt.Rows[n]);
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
			// The empty string is passed down as the filter condition.
			return GetList("");
		}
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<TblExconfigParams> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // The view name "white_user_view" and the key column "id" are fixed. The DAO sets
                // recordcount through the out parameter.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "white_user_view", "id", SelectOrder, out recordcount);
                // A result with no tables returns null, not an empty list, so callers must handle
                // both null and an empty list.
                if (ds.Tables.Count == 0)
                {
                    return null;
                }
                return DataTableToList(ds.Tables[0]);
            }
            catch(Exception ex)
            {
                Common.LogsHelper.Error("WhiteBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("WhiteBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("WhiteBLL {0} # ", ex.ToString());
                // The out parameter must be assigned before leaving through the catch, so the
                // record count is reported as zero together with the null list.
                recordcount = 0;
                return null;
            }
        }

        /// <summary>
        /// This works like GetModelList but loads rows through the DAO's userid query. It also
        /// reads Tables[0] without a check.
        /// </summary>
        public List<TblExconfigParams> GetModelListUserid(string strWhere)
        {
            DataSet ds = dal.GetListUserid(strWhere);
            return WhiteDealDataTableToListUserid(ds.Tables[0]);
        }
        public List<TblExconfigParams> WhiteDealDataTableToListUserid(DataTable dt)
        {
            List<TblExconfigParams> modelList = new List<TblExconfigParams>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                TblExconfigParams model;

                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblExconfigParamsAll(dt.Rows[n]);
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
