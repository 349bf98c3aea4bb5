/*
 * Business layer for tbl_ex_scsubjectclass records. Most methods forward to one
 * TblExScsubjectclassDao instance, and the list methods turn the DataSet it returns into
 * Model.TblExScsubjectclass lists through DataTablesHelper. The plain and user lists share
 * getTblExScsubjectclasss, while the two group queries each use their own converter.
 * GetModelByCache puts a time-limited cache in front of GetModel. GetPageList wraps the generic
 * paged DAO query so that any failure is logged and comes back as null with a zero count.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;

namespace BLL
{
	/// <summary>
	/// tbl_ex_scsubjectclass
	/// </summary>
	public class TblExScsubjectclassBLL
	{
		/// <summary>
		/// Each BLL instance creates its own DAO through this initializer, so instances share no
		/// state through this field.
		/// </summary>
		private readonly SQLServerDAL.TblExScsubjectclassDao dal=new SQLServerDAL.TblExScsubjectclassDao();
		public TblExScsubjectclassBLL()
		{}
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
		public int Add(Model.TblExScsubjectclass model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.TblExScsubjectclass model)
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
		public Model.TblExScsubjectclass GetModel(int id)
		{
			
			return dal.GetModel(id);
		}
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblExScsubjectclass GetUModel()
        {

            return dal.GetUModel();
        }

        /// <summary>
        /// 得到一个对象实体，从缓存中
        /// </summary>
        public Model.TblExScsubjectclass GetModelByCache(int id)
        {
            // The key joins the table name and the id, so id 7 gives "tbl_ex_scsubjectclass-7".
            // The teacher-info class uses another prefix, so entries of the two tables never share
            // a key.
            string CacheKey = "tbl_ex_scsubjectclass-" + id;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            int ModelCache = 0;
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(id);
                    // A missing record is not cached, so every lookup of an absent id goes back to
                    // the database.
                    if (objModel != null)
                    {
                        // Expiry is absolute: with a ModelCache setting of 30, the entry expires
                        // 30 minutes after it is stored. TimeSpan.Zero means the entry has no
                        // sliding window.
                        ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed. If dal.GetModel threw, objModel is still
                    // null, so the caller gets null, the same as for a missing record.
                    Common.LogsHelper.Error("TblExScsubjectclassBLL # {0}", ex.Message);
                    Common.LogsHelper.Error("TblExScsubjectclassBLL # {0}", ex.Source);
                    Common.LogsHelper.Error("TblExScsubjectclassBLL # {0}", ex.ToString());
                    Common.LogsHelper.Error(ex);
                }
            }
            return (Model.TblExScsubjectclass)objModel;
        }

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}

     

        /// <summary>
        /// 获得未处理的白名单数据列表
        /// </summary>
        public DataSet GetCollectWhiteList(string startNum)
        {
            return dal.GetCollectWhiteList(startNum);
        }

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblExScsubjectclass> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Rows are converted by WhiteDealDataTableToList, which uses the same helper as
            // DataTableToList. Tables[0] must exist, and this method has no catch, so DAO errors
            // reach the caller.
            return WhiteDealDataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblExScsubjectclass> DataTableToList(DataTable dt)
        {
            List<Model.TblExScsubjectclass> modelList = new List<Model.TblExScsubjectclass>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExScsubjectclass model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // When the helper returns null for a row, that row is skipped, so the list can
                    // be shorter than dt.Rows.Count. An empty table gives an empty list, never
                    // null.
                    model = DataTablesHelper.getTblExScsubjectclasss(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得白名单过滤后数据列表
        /// </summary>
        public List<Model.TblExScsubjectclass> WhiteDealDataTableToList(DataTable dt)
        {
            List<Model.TblExScsubjectclass> modelList = new List<Model.TblExScsubjectclass>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExScsubjectclass model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Same conversion as DataTableToList, row for row, with null results dropped.
                    model = DataTablesHelper.getTblExScsubjectclasss(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得数据列表组数据(注册学科)
        /// </summary>
        public List<Model.TblExScsubjectclass> GetModelGroupList(string strWhere, string groups)
        {
            DataSet ds = dal.GetModelGroupList(strWhere, groups);
            // The group query's rows go through DataTableToGroupsList, which reads them with
            // getTblExScsubjectclasssg instead of the plain converter.
            return DataTableToGroupsList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表组数据(注册学科)
        /// </summary>
        public List<Model.TblExScsubjectclass> DataTableToGroupsList(DataTable dt)
        {
            List<Model.TblExScsubjectclass> modelList = new List<Model.TblExScsubjectclass>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExScsubjectclass model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // The group rows use a separate converter; null results are still skipped.
                    model = DataTablesHelper.getTblExScsubjectclasssg(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }


        /// <summary>
        /// 获得数据列表组数据(特聘学科)
        /// </summary>
        public List<Model.TblExScsubjectclass> GetModelTeGroupList(string strWhere, string groups)
        {
            DataSet ds = dal.GetModelTeGroupList(strWhere, groups);
            // The special group query is paired with DataTableToTeGroupsList and its converter
            // getTblExScsubjectclassst, so each group query keeps its own row mapping.
            return DataTableToTeGroupsList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表组数据(特聘学科)
        /// </summary>
        public List<Model.TblExScsubjectclass> DataTableToTeGroupsList(DataTable dt)
        {
            List<Model.TblExScsubjectclass> modelList = new List<Model.TblExScsubjectclass>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExScsubjectclass model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblExScsubjectclassst(dt.Rows[n]);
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
			// Calls this class's GetList overload with an empty filter string instead of calling
			// dal directly.
			return GetList("");
		}

         /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <param name="PageSize">页大小</param>
        /// <param name="PageIndex">页数</param>
        /// <param name="strWhere">查询条件</param>
        /// <param name="TableList">查询表</param>
        /// <param name="recordcount">返回行数</param>
        /// <param name="SelectOrder">查询排序，如"id desc"</param>
        public List<Model.TblExScsubjectclass> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // The generic paged query receives the table name and "id" as its key column, and
                // the DAO fills recordcount.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_ex_scsubjectclass", "id", SelectOrder, out  recordcount);
                // A DataSet with no tables gives null rather than an empty list, so callers must
                // handle both null and an empty list.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);

            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("TblExScsubjectclassBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("TblExScsubjectclassBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("TblExScsubjectclassBLL {0} # ", ex.ToString());
                Common.LogsHelper.Error(ex);
                // An out parameter must be set on this path. If the failure came after the DAO
                // call, this also overwrites the count it returned with 0.
                recordcount = 0;
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblExScsubjectclass> GetModelListUserid(string strWhere)
        {
            DataSet ds = dal.GetListUserid(strWhere);
            // Same flow as GetModelList, but the rows come from dal.GetListUserid.
            return WhiteDealDataTableToListUserid(ds.Tables[0]);
        }

        /// <summary>
        /// 获得白名单过滤后数据列表
        /// </summary>
        public List<Model.TblExScsubjectclass> WhiteDealDataTableToListUserid(DataTable dt)
        {
            List<Model.TblExScsubjectclass> modelList = new List<Model.TblExScsubjectclass>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExScsubjectclass model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblExScsubjectclasss(dt.Rows[n]);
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
