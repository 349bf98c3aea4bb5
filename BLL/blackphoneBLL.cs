/*
 * Wraps blackphoneDao for Model.blackphone records keyed by a mobile-number string. There are
 * three converters: DataTableToList, WhiteDealDataTableToList and WhiteDealDataTableToListUserid.
 * Each makes one model per row carrying only mobile; the first two always copy the column's text,
 * while the Userid one assigns it only when the text is non-empty. GetModelList and
 * GetModelListUserid use the WhiteDeal converters, and GetPageList uses DataTableToList. The cache
 * key is built from the mobile string, and paging reads tbl_blackphone keyed on mobile, logging
 * failures instead of throwing.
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
    /// 业务逻辑类blackphoneBLL 的摘要说明。
    /// </summary>
    public class blackphoneBLL
    {
        /// <summary>
        /// The only data-access object an instance holds. Every method delegates to it.
        /// </summary>
        private readonly SQLServerDAL.blackphoneDao dal = new SQLServerDAL.blackphoneDao();
        public blackphoneBLL()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string mobile)
        {
            return dal.Exists(mobile);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.blackphone model)
        {

            return dal.Add(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.blackphone model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int UpdateU(Model.blackphone model)
        {
            // Forwards to the data layer's UpdateU. How it differs from Update is decided there.
            return dal.UpdateU(model);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string mobile)
        {

            return dal.Delete(mobile);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.blackphone GetModel(string mobile)
        {

            return dal.GetModel(mobile);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.blackphone GetUModel(string mobile)
        {

            // Forwards to the data layer's GetUModel with the same mobile key that GetModel takes.
            return dal.GetUModel(mobile);
        }
        /// <summary>
        /// 根据缓存得到实体对象
        /// </summary>
        public Model.blackphone GetModelByCache(string mobile)
        {
            // For example, mobile "123" uses the key "tbl_blackphoneModel-123".
            string CacheKey = "tbl_blackphoneModel-" + mobile;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(mobile);
                    // Null results are not cached, so a number with no record reaches the data
                    // layer on every call.
                    if (objModel != null)
                    {
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        // The expiry passed is ModelCache minutes after the store, with a zero
                        // TimeSpan as the last argument.
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch { }
            }
            // If the read or cache write threw, the empty catch discarded it. The model comes back
            // if only the cache write failed, null otherwise. The cast requires anything under
            // this key to be a Model.blackphone.
            return (Model.blackphone)objModel;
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
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.blackphone> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Uses WhiteDealDataTableToList, which maps rows the same way as DataTableToList.
            return WhiteDealDataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.blackphone> DataTableToList(DataTable dt)
        {
            List<Model.blackphone> modelList = new List<Model.blackphone>();
            int rowsCount = dt.Rows.Count;
            // An empty table yields an empty list, never null.
            if (rowsCount > 0)
            {
                Model.blackphone model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.blackphone();
                    // Only the mobile column is read, and every row yields a model. A DBNull
                    // mobile becomes an empty string.
                    model.mobile = dt.Rows[n]["mobile"].ToString();
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.blackphone> WhiteDealDataTableToList(DataTable dt)
        {
            List<Model.blackphone> modelList = new List<Model.blackphone>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.blackphone model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.blackphone();
                    // Same mapping as DataTableToList: every row gives a model, and DBNull becomes
                    // an empty string.
                    model.mobile = dt.Rows[n]["mobile"].ToString();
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
        /// 获得数据列表 分页
        /// </summary>
        public List<Model.blackphone> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // The table and key column are fixed here. The data layer fills recordcount.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_blackphone", "mobile", SelectOrder, out recordcount);
                // No tables gives null rather than an empty list.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("blackphoneBLL {0} # ", ex.Message);
                LogsHelper.Error("blackphoneBLL {0} # ", ex.Source);
                LogsHelper.Error("blackphoneBLL {0} # ", ex.ToString());
                // The failure is logged in three entries, recordcount is set to 0, and null is
                // returned. Null therefore means either an error or an empty DataSet.
                recordcount = 0;
                return null;
            }
            
        }
        /// <summary>
        /// 获得用户的黑名单数据列表
        /// </summary>
        public List<Model.blackphone> GetModelListUserid(string strWhere)
        {
            // Reads through the data layer's GetListUserid and converts with the guarded converter
            // below.
            DataSet ds = dal.GetListUserid(strWhere);
            return WhiteDealDataTableToListUserid(ds.Tables[0]);
        }
        /// <summary>
        /// 获得用户的黑名单数据列表
        /// </summary>
        public List<Model.blackphone> WhiteDealDataTableToListUserid(DataTable dt)
        {
            List<Model.blackphone> modelList = new List<Model.blackphone>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.blackphone model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.blackphone();
                    // When the mobile text is empty, the field keeps the Model.blackphone default
                    // instead of being set to an empty string. The row is still added to the list.
                    if (dt.Rows[n]["mobile"].ToString() != "")
                    {
                        model.mobile = dt.Rows[n]["mobile"].ToString();
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        #endregion  BasicMethod


    }
}
