/*
 * Gives callers access to TblExScschoolinfos records through one TblExScschoolinfosDao, with a
 * read-through cache for single records and converters from DataTable rows to model lists. All
 * three converters hand each row to Common.DataTablesHelper.getTblExScschoolinfos and keep only
 * non-null results. As a result, GetModelList, GetModelListUserid and GetPageList build models the
 * same way from different queries. Failures in the cached lookup and in paging are logged through
 * Common.LogsHelper instead of being thrown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
using SQLServerDAL;

namespace BLL
{
    /// <summary>
    /// TblExScschoolinfos
    /// </summary>
    public class TblExScschoolinfosBLL
    {
        /// <summary>
        /// A single DAO instance serves every data access in this class.
        /// </summary>
        private readonly TblExScschoolinfosDao dal = new TblExScschoolinfosDao();
        public TblExScschoolinfosBLL()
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
        public int Add(Model.TblExScschoolinfos model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.TblExScschoolinfos model)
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
        public Model.TblExScschoolinfos GetModel(int id)
        {
            return dal.GetModel(id);
        }


        /// <summary>
        /// 领取对象
        /// </summary>
        public Model.TblExScschoolinfos GetUModel()
        {
            // Takes no key, so which record comes back is decided entirely by the DAO.
            return dal.GetUModel();
        }


        /// <summary>
        /// 得到一个对象实体，缓存
        /// </summary>
        public Model.TblExScschoolinfos GetModelByCache(int id)
        {

            // Each id gets its own key; id 7, for example, is cached as tbl_ex_scschoolinfos-7.
            // Only non-null models are stored, each for ModelCache minutes from the time of the
            // fetch.
            string CacheKey = "tbl_ex_scschoolinfos-" + id;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(id);
                    if (objModel != null)
                    {
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch(Exception e) {
                    // Each failure is logged as its message, source, full text and exception
                    // object. objModel stays null only if the fetch itself threw; otherwise the
                    // fetched model is returned without being cached.
                    Common.LogsHelper.Error("TblExScschoolinfosBLL # {0}", e.Message);
                    Common.LogsHelper.Error("TblExScschoolinfosBLL # {0}", e.Source);
                    Common.LogsHelper.Error("TblExScschoolinfosBLL # {0}", e.ToString());
                    Common.LogsHelper.Error( e);
                }
            }
            // A null result means either no record or a failed fetch, and the two cannot be told
            // apart here.
            return (Model.TblExScschoolinfos)objModel;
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
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblExScschoolinfos> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Rows are mapped by WhiteDealDataTableToList, which converts them the same way as
            // DataTableToList.
            return WhiteDealDataTableToList(ds.Tables[0]);
        }


		/// <summary>
		/// 对象实体绑定数据
		/// </summary>
		public List<Model.TblExScschoolinfos> DataTableToList(DataTable dt)
		{
            List<Model.TblExScschoolinfos> modelList = new List<Model.TblExScschoolinfos>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                for (int n = 0; n < rowsCount; n++)
                {
                    // Rows the helper maps to null are skipped, and an empty table gives an empty
                    // list.
                    Model.TblExScschoolinfos model = Common.DataTablesHelper.getTblExScschoolinfos(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }

            }
            return modelList;
		}

        /// <summary>
        /// 对象实体绑定数据
        /// </summary>
        public List<Model.TblExScschoolinfos> WhiteDealDataTableToList(DataTable dt)
        {
            List<Model.TblExScschoolinfos> modelList = new List<Model.TblExScschoolinfos>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                for (int n = 0; n < rowsCount; n++)
                {
                    Model.TblExScschoolinfos model = Common.DataTablesHelper.getTblExScschoolinfos(dt.Rows[n]);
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
        /// 分页获取数据列表
        /// </summary>
        public List<Model.TblExScschoolinfos> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {

                // The fixed source tbl_ex_scschoolinfos and key column id go to the DAO with the
                // caller's paging values, and the DAO fills recordcount.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_ex_scschoolinfos", "id", SelectOrder, out recordcount);

                // No table returns null, with recordcount left as the DAO set it.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception e)
            {
                Common.LogsHelper.Error("TblExScschoolinfosBLL {0} # ", e.Message);
                Common.LogsHelper.Error("TblExScschoolinfosBLL {0} # ", e.Source);
                Common.LogsHelper.Error("TblExScschoolinfosBLL {0} # ", e.ToString());
                Common.LogsHelper.Error( e);
                // The out parameter must be assigned on every path, so the error path reports zero
                // records alongside a null list.
                recordcount = 0;
                return null;
            }
        }
        #endregion  BasicMethod

        #region   ExtensionMethod

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblExScschoolinfos> GetModelListUserid(string strWhere)
        {
            // Uses the DAO's GetListUserid query, which must return at least one table.
            DataSet ds = dal.GetListUserid(strWhere);
            return WhiteDealDataTableToListUserid(ds.Tables[0]);
        }


        /// <summary>
        /// 对象实体绑定数据
        /// </summary>
        public List<Model.TblExScschoolinfos> WhiteDealDataTableToListUserid(DataTable dt)
        {
            List<Model.TblExScschoolinfos> modelList = new List<Model.TblExScschoolinfos>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                for (int n = 0; n < rowsCount; n++)
                {
                    // Uses the same row mapping as the other two converters and drops null models.
                    Model.TblExScschoolinfos model = Common.DataTablesHelper.getTblExScschoolinfos(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }

            }
            return modelList;
        }


        #endregion ExtensionMethod
    }
}
