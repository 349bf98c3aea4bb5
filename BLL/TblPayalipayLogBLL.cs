/*
 * Business-layer wrapper around one TblPayalipayLogDao. Most methods forward straight to the DAO.
 * The rest turn its DataSet results into lists of Model.TblPayalipayLog through DataTablesHelper
 * row mappers. GetModelByCache puts a time-limited cache in front of GetModel, and
 * GetDictionMobiles flattens comma-separated partner values from a filtered list into a set-like
 * dictionary. Several methods catch exceptions, log them through LogsHelper and return an empty,
 * partial or null result instead of throwing, so callers must check for those results rather than
 * rely on errors.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
using LTP.Common;

namespace BLL
{
    /// <summary>
    /// T_payalipay_logs
    /// </summary>
    public class TblPayalipayLogBLL
    {
        /// <summary>
        /// Each BLL instance creates and holds its own DAO, and every data access in this class
        /// goes through this single field.
        /// </summary>
        private readonly SQLServerDAL.TblPayalipayLogDao dal = new SQLServerDAL.TblPayalipayLogDao();

        public TblPayalipayLogBLL()
        { }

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
        public int Add(Model.TblPayalipayLog model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.TblPayalipayLog model)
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
        public Model.TblPayalipayLog GetModel(int id)
        {
            return dal.GetModel(id);
        }
        /// <summary>
        /// 根据用户ID获取余额
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Model.TblPayalipayLog GetModelUserid(int id)
        {
            // Looks up by user id, unlike GetModel, which takes the record id.
            return dal.GetModelUserid(id);
        }

        /// <summary>
        /// 按条件得到一个对象实体
        /// </summary>
        public Model.TblPayalipayLog GetModelWhere(string strWhere)
        {
            // The condition string reaches the DAO unchanged, so its syntax and meaning are
            // whatever the DAO builds from it.
            return dal.GetModelWhere(strWhere);
        }

        /// <summary>
        /// 获取用户分成比例
        /// </summary>
        /// <returns></returns>
        public Model.TblPayalipayLog GetUModel()
        {
            // Takes no id or condition; which record comes back is decided inside the DAO.
            return dal.GetUModel();
        }
        /// <summary>
        /// 异常信息:多行
        /// 得到一个对象实体，从缓存中
        /// </summary>
        public Model.TblPayalipayLog GetModelByCache(int id)
        {
            // The key is built per id, e.g. id 42 gives "tbl_payalipay_logs-42", so each record
            // gets its own cache entry.
            string CacheKey = "tbl_payalipay_logs-" + id;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            // On a miss the record is loaded. A null result is not stored, so an id with no record
            // queries the DAO again on every call.
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(id);
                    if (objModel != null)
                    {
                        // The integer config value "ModelCache" is a number of minutes added to
                        // now to set the expiry time, e.g. 30 stores the entry until 30 minutes
                        // after it was loaded.
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged three times (message, source and full text) and then
                    // swallowed. If GetModel itself threw, objModel is still null and null is
                    // returned.
                    LogsHelper.Error("TblPayalipayLogBLL # {0}", ex.Message);
                    LogsHelper.Error("TblPayalipayLogBLL # {0}", ex.Source);
                    LogsHelper.Error("TblPayalipayLogBLL # {0}", ex.ToString());
                }
            }
            // Returns the cached object, the freshly loaded one, or null when the lookup found
            // nothing or failed.
            return (Model.TblPayalipayLog)objModel;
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
        /// 获取白名单手机号码--返回字典
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetDictionMobiles(string strWhere)
        {
            // The dictionary serves as a set: key and value are the same number, so a number
            // repeated within a row or across rows collapses to one entry.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            try
            {
                DataSet ds = dal.GetList(strWhere);
                List<Model.TblPayalipayLog> listModels = WhiteDealDataTableToList(ds.Tables[0]);
                if (listModels != null && listModels.Count > 0)
                {
                    foreach (var item in listModels)
                    {
                        // Rows with a null or empty partner add nothing.
                        if (string.IsNullOrEmpty(item.partner)) continue;
                        // Splits on commas only, without trimming. So "a, b" yields "a" and " b",
                        // and "a,,b" adds an empty-string key.
                        string[] arrMobile = item.partner.Split(",".ToCharArray());
                        foreach (string phone in arrMobile)
                        {
                            dic[phone] = phone;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any error, including a DataSet with no tables, the entries gathered before
                // the failure are returned instead of an exception.
                LogsHelper.Error("TblPayalipayLogBLL {0} # ", ex.Message);
                LogsHelper.Error("TblPayalipayLogBLL {0} # ", ex.Source);
                LogsHelper.Error("TblPayalipayLogBLL {0} # ", ex.ToString());
            }
            return dic;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblPayalipayLog> GetModelList(string strWhere)
        {
            // Reads Tables[0] directly, so the DAO result must contain at least one table; rows
            // are mapped the same way as in DataTableToList.
            DataSet ds = dal.GetList(strWhere);
            return WhiteDealDataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblPayalipayLog> DataTableToList(DataTable dt)
        {
            // The row-to-list converters below share this shape: rows the helper maps to null are
            // dropped, so the list can be shorter than dt.Rows, and it is empty, not null, when
            // there are no rows.
            List<Model.TblPayalipayLog> modelList = new List<Model.TblPayalipayLog>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblPayalipayLog model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblPayalipayLogAlls(dt.Rows[n]);
                    if (!(model is null))
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }
        /// <summary>
        /// 获得数据列表2
        /// </summary>
        public List<Model.TblPayalipayLog> DataTableToList2(DataTable dt)
        {
            List<Model.TblPayalipayLog> modelList = new List<Model.TblPayalipayLog>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblPayalipayLog model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Differs from DataTableToList only in using the second helper mapper; this is
                    // the converter GetPageList applies to the view it pages over.
                    model = DataTablesHelper.getTblPayalipayLogAlls2(dt.Rows[n]);
                    if (!(model is null))
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }
        /// <summary>
        /// 获得数据列表--白名单处理:返回多行的
        /// </summary>
        public List<Model.TblPayalipayLog> WhiteDealDataTableToList(DataTable dt)
        {
            List<Model.TblPayalipayLog> modelList = new List<Model.TblPayalipayLog>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblPayalipayLog model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Uses the same mapper as DataTableToList, so both give the same list for the
                    // same table.
                    model = DataTablesHelper.getTblPayalipayLogAlls(dt.Rows[n]);
                    if (!(model is null))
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
            // Delegates to GetList with an empty condition string instead of using a DAO call of
            // its own.
            return GetList("");
        }

        /// <summary>
        /// 异常信息
        /// 分页获取数据列表
        /// </summary>
        public List<Model.TblPayalipayLog> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // Pages over "payalipay_logs_user_view", keyed on "id"; the DAO sets recordcount
                // through the out parameter.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "payalipay_logs_user_view", "id", SelectOrder, out recordcount);
                // Null here means no table came back, while a table with no rows gives an empty
                // list, so callers need to handle both.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList2(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("TblPayalipayLogBLL {0} # ", ex.Message);
                LogsHelper.Error("TblPayalipayLogBLL {0} # ", ex.Source);
                LogsHelper.Error("TblPayalipayLogBLL {0} # ", ex.ToString());
                // An out parameter must be assigned on every path, so the error path reports zero
                // records alongside the null result.
                recordcount = 0;
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblPayalipayLog> GetModelListWhere(string strWhere)
        {
            // Uses the DAO's separate GetListWhere query, then maps rows with the same helper as
            // DataTableToList; Tables[0] must exist.
            DataSet ds = dal.GetListWhere(strWhere);
            return WhiteDealDataTableToListWhere(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblPayalipayLog> WhiteDealDataTableToListWhere(DataTable dt)
        {
            // Behaves the same as WhiteDealDataTableToList, dropping rows the helper maps to null.
            List<Model.TblPayalipayLog> modelList = new List<Model.TblPayalipayLog>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblPayalipayLog model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblPayalipayLogAlls(dt.Rows[n]);
                    if (!(model is null))
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }
    }
}
