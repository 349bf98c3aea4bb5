/*
 * Business-layer wrapper over SQLServerDAL.TblCommonsDao for Model.TblDemo rows. It also offers
 * adding a TblSmsUsers record, an existence check against a given table and filter, and the
 * GetCollectWhiteList query. Row mapping is handed to Common.DataTablesHelper.getTblDemos, and
 * rows for which it returns null are dropped. GetModelByCache puts a LTP.Common.DataCache lookup
 * in front of the DAO's GetModel. GetPageList logs data-layer exceptions and does not rethrow
 * them, returning null with a zero record count.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using System.Web;
using Model;
namespace BLL
{
    /// <summary>
    /// 业务逻辑类TblDemo 的摘要说明。
    /// </summary>
    public class TblCommonsBLL
    {
        /// <summary>
        /// One DAO per BLL object, and every method uses it.
        /// </summary>
        private readonly SQLServerDAL.TblCommonsDao dal = new SQLServerDAL.TblCommonsDao();
        public TblCommonsBLL()
        { }

        #region  BasicMethod
        public int AddTblSmsUsers(Model.TblSmsUsers model)
        {
            return dal.AddTblSmsUsers(model);
        }
        /// <summary>
        /// 根据datas和strWhere查询是否存在该记录
        /// </summary>
        public bool checkDataExists(string datas, string tables, string strWhere)
        {
            return dal.checkDataExists(datas, tables, strWhere);
        }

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
        public int Add(Model.TblDemo model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.TblDemo model)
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
        public Model.TblDemo GetModel(int id)
        {
            return dal.GetModel(id);
        }

        /// <summary>
        /// 随机得到一个对象实体
        /// </summary>
        public Model.TblDemo GetUModel()
        {
            return dal.GetUModel();
        }

        /// <summary>
        /// 得到一个对象实体,缓存
        /// </summary>
        public Model.TblDemo GetModelByCache(int id)
        {
            // The key joins a fixed prefix with the id, so id 7 gives "tbl_demo-7" and each id has
            // its own cache entry.
            string CacheKey = "tbl_demo-" + id;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(id);
                    // A null result is not cached, so a missing id goes back to the DAO on every
                    // call.
                    if (objModel != null)
                    {
                        // The lifetime comes from the ModelCache config value in minutes. With 30,
                        // SetCache receives DateTime.Now plus 30 minutes and a zero TimeSpan.
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch (Exception e)
                {
                    // Exceptions are logged and not rethrown. If dal.GetModel threw, objModel is
                    // still null, and the caller gets null just as for a missing row.
                    Common.LogsHelper.Error("TblDemoBLL # {0}", e.Message);
                    Common.LogsHelper.Error("TblDemoBLL # {0}", e.Source);
                    Common.LogsHelper.Error("TblDemoBLL # {0}", e.ToString());
                    Common.LogsHelper.Error(e);
                }
            }
            return (Model.TblDemo)objModel;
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
        public List<Model.TblDemo> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Maps with WhiteDealDataTableToList, which performs the same steps as
            // DataTableToList.
            return WhiteDealDataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblDemo> DataTableToList(DataTable dt)
        {
            List<Model.TblDemo> modelList = new List<Model.TblDemo>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblDemo model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // getTblDemos builds the model from one row. A null return skips that row, so
                    // the list can be shorter than the table.
                    model = Common.DataTablesHelper.getTblDemos(dt.Rows[n]);
                    if (model != null)
                        modelList.Add(model);
                }
            }
            return modelList;
        }
        public List<Model.TblDemo> WhiteDealDataTableToList(DataTable dt)
        {
            List<Model.TblDemo> modelList = new List<Model.TblDemo>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblDemo model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Same null-skipping row mapping as DataTableToList.
                    model = Common.DataTablesHelper.getTblDemos(dt.Rows[n]);
                    if (model != null)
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

        #endregion  BasicMethod
        #region  ExtensionMethod
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.TblDemo> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // The DAO receives the fixed table name tbl_demo and key column id, and sets
                // recordcount on success.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_demo", "id", SelectOrder, out recordcount);
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception e)
            {
                Common.LogsHelper.Error("TblDemoBLL {0} # ", e.Message);
                Common.LogsHelper.Error("TblDemoBLL {0} # ", e.Source);
                Common.LogsHelper.Error("TblDemoBLL {0} # ", e.ToString());
                Common.LogsHelper.Error(e);
                // An out parameter must be assigned on every return path, and the DAO call may
                // have thrown before setting it. Callers therefore see null with a count of 0
                // after an exception, and null alone when the DataSet has no tables.
                recordcount = 0;
                return null;
            }
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblDemo> GetModelListUserid(string strWhere)
        {
            // Uses the DAO's GetListUserid query and maps its first table with the same
            // null-skipping row mapping.
            DataSet ds = dal.GetListUserid(strWhere);
            return WhiteDealDataTableToListUserid(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblDemo> WhiteDealDataTableToListUserid(DataTable dt)
        {
            List<Model.TblDemo> modelList = new List<Model.TblDemo>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblDemo model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = Common.DataTablesHelper.getTblDemos(dt.Rows[n]);
                    if (model != null)
                        modelList.Add(model);
                }
            }
            return modelList;
        }
        #endregion  ExtensionMethod
    }
}
