/*
 * Business-layer wrapper for tbl_ex_scusmanageinfos records, built around one
 * TblExScusmanageinfosDao that receives almost every call. Returned DataSets become model lists
 * through DataTablesHelper.getTblExScusmanageinfoss, and null mappings are skipped.
 * GetModelByCache caches single records by id for a configured number of minutes. GetPageList
 * turns any DAO exception into a logged null result with a zero count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common;
using Model;
using SQLServerDAL;

namespace BLL
{
	/// <summary>
	/// 数据访问类:TblExScusmanageinfos
	/// </summary>
	public class TblExScusmanageinfosBLL
	{
		/// <summary>
		/// Each instance owns a separate DAO, and no other fields exist.
		/// </summary>
		private readonly SQLServerDAL.TblExScusmanageinfosDao dal=new SQLServerDAL.TblExScusmanageinfosDao();
		public TblExScusmanageinfosBLL()
		{
				
		}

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
		public int Add(Model.TblExScusmanageinfos model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.TblExScusmanageinfos model)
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
		public Model.TblExScusmanageinfos GetModel(int id)
		{
			return dal.GetModel(id);
		}
        /// <summary>
        /// Parameterless lookup; the selection rule lives entirely in dal.GetUModel.
        /// </summary>
        public Model.TblExScusmanageinfos GetUModel()
        {
            return dal.GetUModel();
        }
		
		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Model.TblExScusmanageinfos GetModelByCache(int id)
		{
			// Table name plus id forms the key; for example, id 15 maps to
			// tbl_ex_scusmanageinfos-15.
			string CacheKey = "tbl_ex_scusmanageinfos-" + id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			// The DAO is consulted only on a miss. Because null results are not cached, repeated
			// lookups of an absent id always query again.
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(id);
					if (objModel != null)
					{
						// ModelCache sets the lifetime in minutes. A value of 60 stores the entry
						// with now plus 60 minutes and a zero TimeSpan.
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch (Exception e)
				{
                    // The failure is logged and not rethrown. The caller receives null if loading
                    // failed, or the loaded model if only the cache step threw.
                    LogsHelper.Error("TblExScusmanageinfosBLL # {0}", e.Message);
                    LogsHelper.Error("TblExScusmanageinfosBLL # {0}", e.Source);
                    LogsHelper.Error("TblExScusmanageinfosBLL # {0}", e.ToString());
					LogsHelper.Error(e);
				}
			}
			// Null survives the cast, so callers cannot tell a missing row from a swallowed error.
			return (Model.TblExScusmanageinfos)objModel;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
        /// <summary>
        /// 获得采集白名单信息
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
		public List<Model.TblExScusmanageinfos> GetModelList(string strWhere)
		{
			// Requires the DataSet to contain at least one table; the filter text is passed
			// through as is.
			DataSet ds = dal.GetList(strWhere);
			return WhiteDealDataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.TblExScusmanageinfos> DataTableToList(DataTable dt)
		{
			// Maps rows in order and skips any the helper returns as null. Zero rows produce an
			// empty list, not null.
			List<Model.TblExScusmanageinfos> modelList = new List<Model.TblExScusmanageinfos>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.TblExScusmanageinfos model;
				for (int n = 0; n < rowsCount; n++)
				{
                    model = DataTablesHelper.getTblExScusmanageinfoss(dt.Rows[n]);
                    if (model != null)
                    {
						modelList.Add(model);
					}
				}
			}
			return modelList;
		}
        /// <summary>
        /// 获得并处理数据列表
        /// </summary>
        public List<Model.TblExScusmanageinfos> WhiteDealDataTableToList(DataTable dt)
        {
            // Identical mapping to DataTableToList; GetModelList uses this one, and GetPageList
            // uses DataTableToList.
            List<Model.TblExScusmanageinfos> modelList = new List<Model.TblExScusmanageinfos>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExScusmanageinfos model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblExScusmanageinfoss(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

		/// <summary>
		/// 获得全部数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// Delegates to this class's GetList(string), so any change there carries over.
			return GetList("");
		}
    
	   /// <summary>
       /// 分页获取数据列表
       /// </summary>
        public List<Model.TblExScusmanageinfos> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        { 
            try
            {
                // The table name and key column are fixed here, and recordcount is set by the DAO.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_ex_scusmanageinfos", "id", SelectOrder, out recordcount);
                // Returns null when the DataSet has no table, but an empty list when the table has
                // no rows.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception e)
            {
                LogsHelper.Error("TblExScusmanageinfosBLL {0} # ", e.Message);
                LogsHelper.Error("TblExScusmanageinfosBLL {0} # ", e.Source);
                LogsHelper.Error("TblExScusmanageinfosBLL {0} # ", e.ToString());
                LogsHelper.Error(e);
                // The out parameter must be assigned before returning, so failures report zero
                // records.
                recordcount = 0;
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表过滤相同户身份证号
        /// </summary>
        public List<Model.TblExScusmanageinfos> GetModelListUserid(string strWhere)
        {

            // Only the DAO query differs from GetModelList. This class drops no rows beyond null
            // mappings.
            DataSet ds = dal.GetListUserid(strWhere);
            return WhiteDealDataTableToListUserid(ds.Tables[0]);
        }
        /// <summary>
        /// 获得并处理过滤相同户身份证号
        /// </summary>
        public List<Model.TblExScusmanageinfos> WhiteDealDataTableToListUserid(DataTable dt)
        {
            // Same conversion loop, reached through GetModelListUserid.
            List<Model.TblExScusmanageinfos> modelList = new List<Model.TblExScusmanageinfos>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExScusmanageinfos model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblExScusmanageinfoss(dt.Rows[n]);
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
