/*
 * Passes configuration-entry queries to one TblConfigInitsDao, and here Update and Delete return
 * the DAO's int. Three converters, DataTableToList, WhiteDealDataTableToList and
 * WhiteDealDataTableToListUserid, run the same loop through DataTablesHelper.getTblConfigInitss
 * and skip null rows. GetModelList and GetModelListUserid use the WhiteDeal variants, while
 * GetPageList uses DataTableToList. GetModelByCache and GetPageList log exceptions through
 * LogsHelper instead of letting them escape.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SQLServerDAL;
using Model;
using Common;
namespace BLL
{
    /// <summary>
    /// TblConfigInitsBLL
    /// </summary>
    public class TblConfigInitsBLL
    {
        /// <summary>
        /// Each instance owns its own DAO, and all methods go through this field.
        /// </summary>
        private readonly TblConfigInitsDao dal = new TblConfigInitsDao();
        public TblConfigInitsBLL()
        { }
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
        public int Add(Model.TblConfigInits model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.TblConfigInits model)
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
        public Model.TblConfigInits GetModel(int id)
        {

            return dal.GetModel(id);
        }

        /// <summary>
        /// 获取更新与未更新判定方法
        /// </summary>
        /// <returns></returns>
        public Model.TblConfigInits GetUModel()
        {
            // The DAO's model is returned unchanged, null included.
            return dal.GetUModel();
        }

        /// <summary>
        /// 得到一个对象实体，从缓存中
        /// </summary>
        public Model.TblConfigInits GetModelByCache(int id)
        {

            // For example, id 5 gives "tbl_config_inits-5". The caching rules are those of the
            // block below: a hit returns the cached object, and a miss loads the model and caches
            // only non-null results.
            string CacheKey = "tbl_config_inits-" + id;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(id);
                    if (objModel != null)
                    {
                        // The entry's absolute lifetime is ModelCache minutes from now, and the
                        // sliding span is TimeSpan.Zero.
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch (Exception ex)
                {
                    // This writes four log entries: message, source, full text and the exception
                    // object. Afterwards objModel holds null if GetModel threw, or the loaded
                    // model if only the caching step failed, and that value is still returned.
                    LogsHelper.Error("TblConfigInitsBLL # {0}", ex.Message);
                    LogsHelper.Error("TblConfigInitsBLL # {0}", ex.Source);
                    LogsHelper.Error("TblConfigInitsBLL # {0}", ex.ToString());
                    LogsHelper.Error(ex);
                }
            }
            return (Model.TblConfigInits)objModel;
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// 获取词表
        /// </summary>
        /// <returns></returns>
        public DataSet GetCollectWhiteList(string startNum)
        {
            // startNum is a string passed unchanged to the DAO.
            return dal.GetCollectWhiteList(startNum);
        }

        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblConfigInits> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Conversion goes through WhiteDealDataTableToList rather than DataTableToList. The
            // bodies of the two are the same today, but editing one does not change the other.
            // Tables[0] is read without a count check.
            return WhiteDealDataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblConfigInits> DataTableToList(DataTable dt)
        {
            // An empty table gives an empty list, and rows the helper maps to null are left out.
            List<Model.TblConfigInits> modelList = new List<Model.TblConfigInits>();


                int rowsCount = dt.Rows.Count;
                if (rowsCount > 0)
                {
                    Model.TblConfigInits model;
                    for (int n = 0; n < rowsCount; n++)
                    {

                        model = DataTablesHelper.getTblConfigInitss(dt.Rows[n]);
                        if (model != null)
                        {
                            modelList.Add(model);
                        }
                    }
                }




            return modelList;
        }

        /// <summary>
        /// 黑白名单处理
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.TblConfigInits> WhiteDealDataTableToList(DataTable dt)
        {
            // This is the same per-row mapping as DataTableToList, kept as a separate method for
            // GetModelList. Changes to the mapping have to be made in each converter that should
            // get them.
            List<Model.TblConfigInits> modelList = new List<Model.TblConfigInits>();


                int rowsCount = dt.Rows.Count;
                if (rowsCount > 0)
                {
                    Model.TblConfigInits model;
                    for (int n = 0; n < rowsCount; n++)
                    {

                        model = DataTablesHelper.getTblConfigInitss(dt.Rows[n]);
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
        /// 获得前几行数据(分页)
        /// </summary>
        public List<Model.TblConfigInits> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // Pages over "tbl_config_inits" keyed on "id", with the other arguments passed
                // through.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_config_inits", "id", SelectOrder, out recordcount);
                // Null is returned both when no table comes back and, after logging, when anything
                // throws, and recordcount is forced to 0 in the exception case. An empty list
                // means the query ran and found no rows.
                if (ds.Tables.Count == 0) return null;

                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("TblConfigInitsBLL {0} # ", ex.Message);
                LogsHelper.Error("TblConfigInitsBLL {0} # ", ex.Source);
                LogsHelper.Error("TblConfigInitsBLL {0} # ", ex.ToString());
                LogsHelper.Error(ex);
                recordcount = 0;
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表,获得userid数据
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public List<Model.TblConfigInits> GetModelListUserid(string strWhere)
        {
            // This uses the DAO's GetListUserid query rather than GetList, and assumes it returns
            // at least one table.
            DataSet ds = dal.GetListUserid(strWhere);
            return WhiteDealDataTableToListUserid(ds.Tables[0]);
        }

        /// <summary>
        /// 黑白名单处理
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.TblConfigInits> WhiteDealDataTableToListUserid(DataTable dt)
        {
            // Third copy of the getTblConfigInitss mapping, used only by GetModelListUserid. Null
            // rows are skipped, and empty input gives an empty list.
            List<Model.TblConfigInits> modelList = new List<Model.TblConfigInits>();


                int rowsCount = dt.Rows.Count;
                if (rowsCount > 0)
                {
                    Model.TblConfigInits model;
                    for (int n = 0; n < rowsCount; n++)
                    {

                        model = DataTablesHelper.getTblConfigInitss(dt.Rows[n]);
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
