/*
 * Wraps VMSDao for Model.vms records identified by an int id, named MmsID in the parameters. Calls
 * are forwarded unchanged, and result tables are mapped to models. DataTableToList parses each
 * column by hand, guarding the numeric and date columns against empty text. GetModelByCache keeps
 * found models in a shared cache keyed by "tbl_vmsModel-" plus the id. Paging reads tbl_vms keyed
 * on VmsID.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LTP.Common;
using Model;
namespace BLL
{
    /// <summary>
    /// 业务逻辑类tbl_vmsBLL 的摘要说明。
    /// </summary>
    public class VMSBLL
    {
        /// <summary>
        /// The only data-access object an instance holds. Every method delegates to it.
        /// </summary>
        private readonly SQLServerDAL.VMSDao dal = new SQLServerDAL.VMSDao();
        public VMSBLL()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int MmsID)
        {
            return dal.Exists(MmsID);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.vms model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.vms model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int MmsID)
        {

            // Delete returns nothing, so whatever the data layer reports is not passed back.
            dal.Delete(MmsID);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.vms GetModel(int MmsID)
        {

            return dal.GetModel(MmsID);
        }
        /// <summary>
        /// 根据缓存得到实体对象
        /// </summary>
        public Model.vms GetModelByCache(int MmsID)
        {
            // For example, id 9 uses the key "tbl_vmsModel-9".
            string CacheKey = "tbl_vmsModel-" + MmsID;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(MmsID);
                    // Null results are not cached, so repeated lookups of a missing id each hit
                    // the data layer.
                    if (objModel != null)
                    {
                        // The expiry passed is ModelCache minutes after the store. For example, 10
                        // gives an expiry ten minutes after the write.
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch { }
            }
            // If the read or cache write threw, the empty catch discarded it. The model is still
            // returned if only the cache write failed; otherwise the result is null. The cast
            // requires anything under this key to be a Model.vms.
            return (Model.vms)objModel;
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
        public List<Model.vms> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.vms> DataTableToList(DataTable dt)
        {
            List<Model.vms> modelList = new List<Model.vms>();
            int rowsCount = dt.Rows.Count;
            // An empty table returns an empty list, not null.
            if (rowsCount > 0)
            {
                Model.vms model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.vms();
                    // VmsID, VmsSize, UserID, IsUse and CreateTime are parsed only when their text
                    // is non-empty, so DBNull leaves the defaults. For example, VmsSize "2048"
                    // gives 2048. Non-numeric text makes int.Parse throw.
                    if (dt.Rows[n]["VmsID"].ToString() != "")
                    {
                        model.VmsID = int.Parse(dt.Rows[n]["VmsID"].ToString());
                    }
                    // Text columns are copied directly, and DBNull becomes an empty string.
                    model.VmsName = dt.Rows[n]["VmsName"].ToString();
                    model.FilePath = dt.Rows[n]["FilePath"].ToString();
                    if (dt.Rows[n]["CreateTime"].ToString() != "")
                    {
                        // CreateTime goes through its text form and DateTime.Parse under the
                        // current culture.
                        model.CreateTime = DateTime.Parse(dt.Rows[n]["CreateTime"].ToString());
                    }
                    model.FileRelativePath = dt.Rows[n]["FileRelativePath"].ToString();
                    if (dt.Rows[n]["VmsSize"].ToString() != "")
                    {
                        model.VmsSize = int.Parse(dt.Rows[n]["VmsSize"].ToString());
                    }
                    if (dt.Rows[n]["UserID"].ToString() != "")
                    {
                        model.UserID = int.Parse(dt.Rows[n]["UserID"].ToString());
                    }
                    if (dt.Rows[n]["IsUse"].ToString() != "")
                    {
                        model.IsUse = int.Parse(dt.Rows[n]["IsUse"].ToString());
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
            return GetList("");
        }

  /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.vms> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // The table and key column are fixed here. The data layer sets recordcount.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_vms", "VmsID", SelectOrder,out recordcount);
            // No tables gives null rather than an empty list.
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }
        #endregion  BasicMethod


    }
}
