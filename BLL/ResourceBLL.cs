/*
 * Passes resource CRUD and list queries to one ResourceDao and caches single models in
 * LTP.Common.DataCache under "tbl_mms_resModel-" plus the id. The other classes here map rows
 * through a helper, but DataTableToList here builds each Model.resource itself. It reads the
 * columns by name and parses the numeric and date ones only when their text is present.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SQLServerDAL;
using Model;
namespace BLL
{
    /// <summary>
    /// ResourceBLL
    /// </summary>
    public class ResourceBLL
    {
        /// <summary>
        /// A DAO is created per BLL instance, and every query goes through it.
        /// </summary>
        private readonly ResourceDao dal = new ResourceDao();
        public ResourceBLL()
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
        public int Add(Model.resource model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Model.resource model)
        {
            dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int id)
        {

            dal.Delete(id);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.resource GetModel(int id)
        {

            return dal.GetModel(id);
        }

        /// <summary>
        /// 得到一个对象实体，从缓存中
        /// </summary>
        public Model.resource GetModelByCache(int id)
        {

            // For example, id 7 gives "tbl_mms_resModel-7". On a miss the model is loaded and
            // cached for ModelCache minutes. The empty catch returns null if the load failed, or
            // the loaded but uncached model if the config read or SetCache failed.
            string CacheKey = "tbl_mms_resModel-" + id;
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
                catch { }
            }
            // The cast assumes that only Model.resource objects are ever stored under this key.
            return (Model.resource)objModel;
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
        public List<Model.resource> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // This assumes the DAO's DataSet has a first table; no table-count check is made here.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.resource> DataTableToList(DataTable dt)
        {
            List<Model.resource> modelList = new List<Model.resource>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.resource model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.resource();
                    // Numeric and date columns are parsed only when their text is not empty.
                    // DBNull turns into "" through ToString, so those fields keep the defaults of
                    // a new Model.resource. For example, id "12" with ressize "" gives id 12 and
                    // the default ressize. Non-numeric text makes int.Parse throw, which ends the
                    // whole conversion, not just that row.
                    if (dt.Rows[n]["id"].ToString() != "")
                    {
                        model.id = int.Parse(dt.Rows[n]["id"].ToString());
                    }
                    // Text columns are copied as they are, and a DBNull becomes an empty string.
                    model.resurl = dt.Rows[n]["resurl"].ToString();
                    model.title = dt.Rows[n]["title"].ToString();
                    if (dt.Rows[n]["ressize"].ToString() != "")
                    {
                        model.ressize = int.Parse(dt.Rows[n]["ressize"].ToString());
                    }
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    if (dt.Rows[n]["restype"].ToString() != "")
                    {
                        model.restype = int.Parse(dt.Rows[n]["restype"].ToString());
                    }
                    if (dt.Rows[n]["createtime"].ToString() != "")
                    {
                        // DateTime.Parse uses the current culture, so the stored text must be in a
                        // form that culture accepts.
                        model.createtime = DateTime.Parse(dt.Rows[n]["createtime"].ToString());
                    }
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
            // An empty condition string is forwarded, and the result depends on how the DAO
            // handles it.
            return GetList("");
        }

        /// <summary>
        /// 获得前几行数据(分页)
        /// </summary>
        public List<Model.resource> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // Pages over "tbl_mms_res" keyed on "id". The result is null when no table comes back,
            // and otherwise a list that may be empty.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_mms_res", "id", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }

        #endregion  BasicMethod
    }
}
