/*
 * Business layer for Tblclientright records over one TblclientrightDao, mostly forwarding calls
 * unchanged. GetModelByCache puts a cache in front of GetModel, keyed by a fixed prefix plus the
 * id and held for a configured number of minutes. Rows are converted with
 * TablesDataHelper.getTblclientright, and rows it maps to null are left out; DataTableToList,
 * WhiteDealDataTableToList and WhiteDealDataTableToListUserid share that body. GetPageList passes
 * "white_user_view" as the source name, and on any error it logs the error and returns null with
 * recordcount 0.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using LTP.Common;
using Model;
namespace BLL
{
	/// <summary>
	/// tblclientrightBLL
	/// </summary>
	public class TblclientrightBLL
	{
		private readonly SQLServerDAL.TblclientrightDao dal = new SQLServerDAL.TblclientrightDao();
		public TblclientrightBLL()
		{}

		public bool Exists(int id)
		{
			return dal.Exists(id);
		}
		public int Add(Model.Tblclientright model)
		{
			return dal.Add(model);
		}
		public int Update(Model.Tblclientright model)
		{
			return dal.Update(model);
		}
		public int Delete(int id)
		{
			return dal.Delete(id);
		}
        public Model.Tblclientright GetModel(int id)
        {
            return dal.GetModel(id);
        }
        public Model.Tblclientright GetUModel()
        {
            return dal.GetUModel();
        }

        /// <summary>
        /// Cache keys are this prefix followed by the id; for example, id 42 gives
        /// "tbl_clientright-42".
        /// </summary>
        private const string CACHE_KEY = "tbl_clientright-";
        public Model.Tblclientright GetModelByCache(int id)
        {
            string CacheKey = CACHE_KEY + id;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            // On a cache miss the model is read from the dao. A null result is not cached, so a
            // missing id goes to the dao on every call.
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(id);
                    if (objModel != null)
                    {
                        // The expiry is now plus the ModelCache config value in minutes, so 30
                        // gives a time 30 minutes ahead; TimeSpan.Zero is passed as the last
                        // argument.
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed. If GetModel threw, objModel is still null
                    // and null is returned. If only the config read or the caching failed, the
                    // fetched model is returned uncached.
                    LogsHelper.Error("TblclientrightBLL # {0}", ex.Message);
                    LogsHelper.Error("TblclientrightBLL # {0}", ex.Source);
                    LogsHelper.Error("TblclientrightBLL # {0}", ex.ToString());
                }
            }
            // The cast succeeds for null and for any Tblclientright stored under this key.
            return (Model.Tblclientright)objModel;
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
        public List<Model.Tblclientright> GetModelList(string strWhere)
        {
            // Tables[0] is read with no table-count check, unlike GetPageList, so a DataSet
            // without tables throws here.
            DataSet ds = dal.GetList(strWhere);
            return WhiteDealDataTableToList(ds.Tables[0]);
        }
		public List<Model.Tblclientright> DataTableToList(DataTable dt)
		{
			List<Model.Tblclientright> modelList = new List<Model.Tblclientright>();
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{
                Model.Tblclientright model;
				for (int n = 0; n < rowsCount; n++)
				{
                    model = TablesDataHelper.getTblclientright(dt.Rows[n]);
                    // Rows the helper maps to null are skipped, so the list can be shorter than
                    // dt.Rows.Count.
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
				}
			}
			return modelList;
		}
        /// <summary>
        /// 将DataTable转成list
        /// </summary>
        public List<Model.Tblclientright> WhiteDealDataTableToList(DataTable dt)
        {
            List<Model.Tblclientright> modelList = new List<Model.Tblclientright>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Tblclientright model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = TablesDataHelper.getTblclientright(dt.Rows[n]);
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
			return GetList("");
		}

        /// <summary>
        /// 获取分页数据列表
        /// </summary>
        public List<Model.Tblclientright> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // The dao fills recordcount for the "white_user_view" source with key "id"; no
                // tables gives null.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "white_user_view", "id", SelectOrder, out recordcount);
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                // Logged under the "WhiteBLL" label; the error becomes null with recordcount 0,
                // which assigns the out parameter on this path too.
                LogsHelper.Error("WhiteBLL {0} # ", ex.Message);
                LogsHelper.Error("WhiteBLL {0} # ", ex.Source);
                LogsHelper.Error("WhiteBLL {0} # ", ex.ToString());
                recordcount = 0;
                return null;
            }
        }
#region 用户白名单
        public List<Model.Tblclientright> GetModelListUserid(string strWhere)
        {
            // dal.GetListUserid supplies the rows, which go through the same null-skipping
            // conversion.
            DataSet ds = dal.GetListUserid(strWhere);
            return WhiteDealDataTableToListUserid(ds.Tables[0]);
        }
		public List<Model.Tblclientright> WhiteDealDataTableToListUserid(DataTable dt)
		{
			List<Model.Tblclientright> modelList = new List<Model.Tblclientright>();
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{
                Model.Tblclientright model;
				for (int n = 0; n < rowsCount; n++)
				{
                    model = TablesDataHelper.getTblclientright(dt.Rows[n]); 
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
				}
			}
			return modelList;
		}
        #endregion
    }
}
