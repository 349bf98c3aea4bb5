/*
 * Business layer for resend task records: every method forwards to one shared data-access object
 * and turns the returned DataSets into TblSmsTaskResend lists by mapping each row through
 * DataTablesHelper. Failures are handled in two ways: GetModelByCache, GetDictionMobiles and
 * GetPageList catch and log exceptions, then return null, an empty or partial result. The other
 * methods let exceptions reach the caller. GetModelByCache puts a shared cache in front of the
 * store, and GetDictionMobiles flattens comma-separated mobile lists into distinct numbers.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LTP.Common;
using Model;
using Common;
namespace BLL
{
	/// <summary>
	/// TblSmsTaskResend
	/// </summary>
	public class TblSmsTaskResendBLL
	{
        /// <summary>
        /// Each BLL instance creates its own data-access object, and every method below goes
        /// through it.
        /// </summary>
        private readonly SQLServerDAL.TblSmsTaskResendDao dal = new SQLServerDAL.TblSmsTaskResendDao();
		public TblSmsTaskResendBLL()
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
		public int Add(Model.TblSmsTaskResend model)
		{
           return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.TblSmsTaskResend model)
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
        public Model.TblSmsTaskResend GetModel(int id)
        {
         
            return dal.GetModel(id);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblSmsTaskResend GetUModel()
        {

            // Takes no key, so which record comes back is decided entirely by the data-access
            // call.
            return dal.GetUModel();
        }

        /// <summary>
        /// 得到一个对象实体，从缓存中
        /// </summary>
        public Model.TblSmsTaskResend GetModelByCache(int id)
        {
            // The key depends only on the id, so any caller of DataCache using the same string
            // shares this entry.
            string CacheKey = "tbl_clientright-" + id;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            if (objModel == null)
            {
                try
                {
                    // On a cache miss the record is read from the store; a null result is not
                    // cached, so an unknown id hits the store on every call.
                    objModel = dal.GetModel(id);
                    if (objModel != null)
                    {
                        // The expiry is absolute, in minutes from the ModelCache setting, with no
                        // sliding window; for example, a value of 30 drops the entry 30 minutes
                        // after loading, however often it is read.
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and swallowed, so objModel stays null and the caller
                    // receives null.
                    LogsHelper.Error("TbltaskstatusrepeatBLL # {0}", ex.Message);
                    LogsHelper.Error("TbltaskstatusrepeatBLL # {0}", ex.Source);
                    LogsHelper.Error("TbltaskstatusrepeatBLL # {0}", ex.ToString());
                }
            }
            // A cached object of another type under this key would make this cast throw
            // InvalidCastException.
            return (Model.TblSmsTaskResend)objModel;
        }

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public Dictionary<string, string> GetDictionMobiles(string strWhere)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            try
            {
                // Any exception here or in the loop, including a DataSet without tables, is caught
                // below, and the dictionary is returned with whatever it held at that point.
                DataSet ds = dal.GetList(strWhere);
                List<TblSmsTaskResend> lts = WhiteDealDataTableToList(ds.Tables[0]);
                if (null != lts && lts.Count > 0)
                {
                    foreach (TblSmsTaskResend tsr in lts)
                    {
                        if (!string.IsNullOrEmpty(tsr.Mobiles))
                        {
                            // Splits on commas only, with no trimming: "a,,b" yields an
                            // empty-string key, and " a" and "a" count as different numbers.
                            string[] mobiles = tsr.Mobiles.Split(",".ToCharArray());
                            foreach (string m in mobiles)
                            {
                                // Indexer assignment overwrites instead of throwing on duplicates,
                                // so each number appears once with key equal to value; rows "a,b"
                                // and "b,c" give keys a, b and c.
                                dict[m] = m;
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                LogsHelper.Error("TblSmsTaskResendBLL {0} # ", ex.Message);
                LogsHelper.Error("TblSmsTaskResendBLL {0} # ", ex.Source);
                LogsHelper.Error("TblSmsTaskResendBLL {0} # ", ex.ToString());
            }
            return dict;
        }

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<TblSmsTaskResend> GetModelList(string strWhere)
		{
			// Unlike GetDictionMobiles, exceptions from the store propagate to the caller.
			DataSet ds = dal.GetList(strWhere);
            return WhiteDealDataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<TblSmsTaskResend> DataTableToList(DataTable dt)
		{
		   List<TblSmsTaskResend> modelList = new List<TblSmsTaskResend>();
			int rowsCount = dt.Rows.Count;
            TblSmsTaskResend model;
			if (rowsCount > 0)
			{
				for (int n = 0; n < rowsCount; n++)
				{
                    // Rows the helper maps to null are skipped, so the list can be shorter than
                    // the row count; an empty table gives an empty list, never null.
                    model = DataTablesHelper.getTblSmsTaskResendAlls(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }

				}
			}
			return modelList;
		}


        /// <summary>
        /// 获得数据列表 白名单的查询
        /// </summary>
        public List<TblSmsTaskResend> WhiteDealDataTableToList(DataTable dt)
        {
            List<TblSmsTaskResend> modelList = new List<TblSmsTaskResend>();
            int rowsCount = dt.Rows.Count;
            TblSmsTaskResend model;
            if (rowsCount > 0)
            {
                for (int n = 0; n < rowsCount; n++)
                {
                    // Same row mapping as DataTableToList.
                    model = DataTablesHelper.getTblSmsTaskResendAlls(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }

                }
            }
            return modelList;
        }

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetAllList()
		{
			// An empty filter string is passed straight through to the store.
			return GetList("");
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
        public List<TblSmsTaskResend> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // The view name and the id key column are fixed here; the store sets recordcount.
                DataSet dataSet = dal.GetList(PageSize, PageIndex, strWhere, TableList, "white_user_view", "id", SelectOrder, out recordcount);
                // A result with no tables gives null rather than an empty list, so callers must
                // check for null.
                if (dataSet.Tables.Count == 0)
                    return null;
                return DataTableToList(dataSet.Tables[0]);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("WhiteBLL {0} # ", ex.Message);
                LogsHelper.Error("WhiteBLL {0} # ", ex.Source);
                LogsHelper.Error("WhiteBLL {0} # ", ex.ToString());
                // The out parameter must be set on every path, so failure reports zero records.
                recordcount = 0;
                return null;
            }
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<TblSmsTaskResend> GetModelListWhere(string strWhere)
        {
            // Uses the store's GetListWhere query instead of GetList; exceptions propagate.
            DataSet ds = dal.GetListWhere(strWhere);
            return WhiteDealDataTableToListWhere(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<TblSmsTaskResend> WhiteDealDataTableToListWhere(DataTable dt)
        {
            List<TblSmsTaskResend> modelList = new List<TblSmsTaskResend>();
            int rowsCount = dt.Rows.Count;
            TblSmsTaskResend model;
            if (rowsCount > 0)
            {
                for (int n = 0; n < rowsCount; n++)
                {
                    // Same row mapping and null-skipping as the other conversion methods.
                    model = DataTablesHelper.getTblSmsTaskResendAlls(dt.Rows[n]);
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
