/*
 * Business layer for per-user configuration records of type TblExconfigParams: most methods
 * forward to one TblSystemConfigDao, and list results are mapped row by row through
 * DataTablesHelper.getTblExconfigParamsAll. The three row mappers share that helper and drop rows
 * it returns null for, so they produce the same list from the same table. Failures in the cached
 * lookup and in paging are logged rather than thrown, and paging then returns null with
 * recordcount 0.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using Model;
using SQLServerDAL;
using Common;
namespace BLL
{
	/// <summary>
	/// 对接报备
	/// </summary>
	public class TblSystemConfigBLL
	{
		/// <summary>
		/// Created with each instance; the class holds no other state.
		/// </summary>
		private readonly TblSystemConfigDao dal=new TblSystemConfigDao();
		public TblSystemConfigBLL()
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
        /// 得到一个用户详细信息配置实体
        /// </summary>
        public Model.TblExconfigParams GetUModel(int userid)
        {
            // Looks up by userid rather than by the record id used by GetModel.
            return dal.GetUModel(userid);
        }

        /// <summary>
        /// 得到一个对象实体，并缓存
        /// </summary>
        public Model.TblExconfigParams GetModelByCache(int id)
        {
			// One cache entry per id, e.g. id 3 uses the key tbl_whiteModel-3.
			string CacheKey = "tbl_whiteModel-" + id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			// A miss reads the database; a null result is not stored, so a missing id is read
			// again on every call.
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(id);
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						// The absolute expiry handed to the cache is now plus ModelCache minutes.
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
                catch (Exception ex)
                {
                    // The error is logged and then dropped, so the method returns null as for a
                    // missing record.
                    LogsHelper.Error("TblExconfigParamsBLL # {0}", ex.Message);
                    LogsHelper.Error("TblExconfigParamsBLL # {0}", ex.Source);
                    LogsHelper.Error("TblExconfigParamsBLL # {0}", ex.ToString());
                }
			}
			return (Model.TblExconfigParams)objModel;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}

        /// <summary>
        /// 获得白名单数据列表
        /// </summary>
        public DataSet GetCollectWhiteList(string startNum)
        {
            return dal.GetCollectWhiteList(startNum);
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
		public List<Model.TblExconfigParams> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
            // Maps through WhiteDealDataTableToList, which converts rows exactly as
            // DataTableToList does.
            return WhiteDealDataTableToList(ds.Tables[0]);
		}
        /// <summary>
        /// Used by GetPageList; rows the helper maps to null are skipped, so the list can be
        /// shorter than the table.
        /// </summary>
        public List<Model.TblExconfigParams> DataTableToList(System.Data.DataTable dt)
		{
			List<Model.TblExconfigParams> modelList = new List<Model.TblExconfigParams>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
                Model.TblExconfigParams model = null;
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

        public List<Model.TblExconfigParams> WhiteDealDataTableToList(System.Data.DataTable dt)
        {
            List<Model.TblExconfigParams> modelList = new List<Model.TblExconfigParams>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExconfigParams model = null;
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
		/// 获得所有数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			return GetList("");
		}

        #region  分页BasicMethod
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblExconfigParams> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // Pages over white_user_view with id as the key column.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "white_user_view", "id", SelectOrder, out recordcount);
                // No result table gives null while recordcount keeps the DAO's value.
                if (ds.Tables.Count == 0)
                    return null;

                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("WhiteBLL {0} # ", ex.Message);
                LogsHelper.Error("WhiteBLL {0} # ", ex.Source);
                LogsHelper.Error("WhiteBLL {0} # ", ex.ToString());
                // The out parameter must be set on every path; after a failure callers get null
                // and 0, the same null as when no result table comes back.
                recordcount = 0;
                return null;
            }
        }
        #endregion  分页BasicMethod

        #region  StatusBasicMethod
        /// <summary>
        /// 获得用户数据列表
        /// </summary>
        public List<Model.TblExconfigParams> GetModelListUserid(string strWhere)
        {
            // Reads through the DAO's userid-specific list query and maps with the same helper as
            // the other lists.
            DataSet ds = dal.GetListUserid(strWhere);
            return WhiteDealDataTableToListUserid(ds.Tables[0]);
        }

        public List<Model.TblExconfigParams> WhiteDealDataTableToListUserid(System.Data.DataTable dt)
        {
            List<Model.TblExconfigParams> modelList = new List<Model.TblExconfigParams>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExconfigParams model = null;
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
        #endregion  StatusBasicMethod

		#endregion  BasicMethod
	}
}
