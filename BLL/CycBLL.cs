/*
 * Business-layer access to Model.Cyc records, backed by one SQLServerDAL.CycDao per instance. Most
 * methods forward straight to the DAO. GetModelByCache checks LTP.Common.DataCache before loading.
 * List methods turn the DAO's first DataSet table into Model.Cyc objects through DataTableToList.
 * GetPageList pages through the DAO's eight-argument GetList; on failure it logs, resets
 * recordcount to 0 and returns null.
 */
using System;
using System.Collections.Generic;

using System.Data;
using LTP.Common;

namespace BLL
{
   public class CycBLL
    {
        /// <summary>
        /// Created with each CycBLL. The class holds no other state, so every call except a cache
        /// hit reaches the database through this DAO.
        /// </summary>
        private readonly SQLServerDAL.CycDao dal = new SQLServerDAL.CycDao();
        public CycBLL()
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
        public int Add(Model.Cyc model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.Cyc model)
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
        public Model.Cyc GetModel(int id)
        {
            return dal.GetModel(id);
        }

        /// <summary>
        /// 得到一个对象实体，从缓存中
        /// </summary>
        public Model.Cyc GetModelByCache(int id)
        {

            // Each id has its own entry; for example, id 42 gives "tbl_cycModel-42".
            string CacheKey = "tbl_cycModel-" + id;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            if (objModel == null)
            {
                // Any exception during the load is swallowed, so a failed load returns null, just
                // like a missing record.
                try
                {
                    objModel = dal.GetModel(id);
                    // Only non-null models are stored, so an id with no record goes back to the
                    // DAO on every call.
                    if (objModel != null)
                    {
                        // The ModelCache setting, in minutes, is added to the current time as the
                        // expiry, and TimeSpan.Zero is passed as the last argument.
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch { }
            }
            return (Model.Cyc)objModel;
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
        public List<Model.Cyc> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Tables[0] is read unchecked, so a DataSet with no tables throws here instead of
            // producing an empty list.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 将DataTable的List复制到新的Model对象LIST中
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.Cyc> DataTableToList(DataTable dt)
        {
            List<Model.Cyc> modelList = new List<Model.Cyc>();
            // With zero rows the loop is skipped and an empty list, never null, is returned.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Cyc model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.Cyc();
                    // A NULL column stringifies to "" through DBNull.ToString, leaving the field
                    // at its default. Any other non-numeric or non-date text makes Parse throw and
                    // aborts the whole list.
                    if (dt.Rows[n]["id"].ToString() != "")
                    {
                        model.id = int.Parse(dt.Rows[n]["id"].ToString());
                    }
                    model.cyctype = dt.Rows[n]["cyctype"].ToString();
                    // sendtime stays text, while createtime, starttime and endtime are parsed to
                    // DateTime.
                    model.sendtime = dt.Rows[n]["sendtime"].ToString();
                    model.content = dt.Rows[n]["content"].ToString();
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    if (dt.Rows[n]["createtime"].ToString() != "")
                    {
                        model.createtime = DateTime.Parse(dt.Rows[n]["createtime"].ToString());
                    }
                    if (dt.Rows[n]["starttime"].ToString() != "")
                    {
                        model.starttime = DateTime.Parse(dt.Rows[n]["starttime"].ToString());
                    }
                    if (dt.Rows[n]["endtime"].ToString() != "")
                    {
                        model.endtime = DateTime.Parse(dt.Rows[n]["endtime"].ToString());
                    }
                    model.mobile = dt.Rows[n]["mobile"].ToString();

                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.Cyc> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, ref int recordcount, string SelectOrder, string table)
        {
            try
            {
                // The caller supplies the table name; "id" is fixed as the key column. recordcount
                // is filled by the DAO's out argument.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, table, "id", SelectOrder, out recordcount);
                // No tables yields null, not an empty list, and recordcount keeps the DAO's value.
                if (ds.Tables.Count == 0)
                    return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                // Message, source and full text are logged as three entries. recordcount is then
                // set to 0 alongside the null result.
                Common.LogsHelper.Error("CycBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("CycBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("CycBLL {0} # ", ex.ToString());
                recordcount = 0;
                return null;
            }
        }
        #endregion  BasicMethod
    }

}
