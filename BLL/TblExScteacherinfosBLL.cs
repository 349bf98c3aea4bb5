/*
 * Business layer for tbl_ex_scteacherinfos records, built the same way as the subject-class layer.
 * CRUD and DataSet queries go straight to one TblExScteacherinfosDao. All list conversions read
 * rows through DataTablesHelper.getTblExScteacherinfoss. GetModelByCache caches single records for
 * a configured number of minutes. GetPageList turns any paging failure into a logged null result
 * with a zero count.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;

namespace BLL
{
	/// <summary>
	/// tbl_ex_scteacherinfos
	/// </summary>
	public class TblExScteacherinfosBLL
	{
		/// <summary>
		/// Each instance owns a new DAO created here; every method below goes through it.
		/// </summary>
		private readonly SQLServerDAL.TblExScteacherinfosDao dal=new SQLServerDAL.TblExScteacherinfosDao();
		public TblExScteacherinfosBLL()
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
		public int Add(Model.TblExScteacherinfos model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.TblExScteacherinfos model)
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
		public Model.TblExScteacherinfos GetModel(int id)
		{
			
			return dal.GetModel(id);
		}
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblExScteacherinfos GetUModel()
        {

            return dal.GetUModel();
        }

        /// <summary>
        /// 得到一个对象实体，从缓存中
        /// </summary>
        public Model.TblExScteacherinfos GetModelByCache(int id)
        {
            // Id 12, for example, is cached under "tbl_ex_scteacherinfos-12"; the prefix keeps it
            // apart from the subject-class cache entries.
            string CacheKey = "tbl_ex_scteacherinfos-" + id;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            int ModelCache = 0;
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(id);
                    // Null results are not stored, so repeated lookups of a missing id query the
                    // database each time.
                    if (objModel != null)
                    {
                        ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        // The lifetime is read from the ModelCache setting at every cache miss and
                        // applied as an absolute expiry from now, with no sliding renewal.
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch (Exception ex)
                {
                    // The failure is logged four ways and then swallowed. What is returned is
                    // whatever objModel held when the exception was thrown.
                    Common.LogsHelper.Error("TblExScteacherinfosBLL # {0}", ex.Message);
                    Common.LogsHelper.Error("TblExScteacherinfosBLL # {0}", ex.Source);
                    Common.LogsHelper.Error("TblExScteacherinfosBLL # {0}", ex.ToString());
                    Common.LogsHelper.Error(ex);
                }
            }
            return (Model.TblExScteacherinfos)objModel;
        }

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}

     

        /// <summary>
        /// 获得未处理的白名单导师数据列表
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
        public List<Model.TblExScteacherinfos> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // This overload has no try/catch and indexes Tables[0] directly, so a missing table or
            // DAO error becomes an exception for the caller.
            return WhiteDealDataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblExScteacherinfos> DataTableToList(DataTable dt)
        {
            List<Model.TblExScteacherinfos> modelList = new List<Model.TblExScteacherinfos>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExScteacherinfos model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // A row is kept only when the helper returns a non-null model; an empty table
                    // returns an empty list.
                    model = DataTablesHelper.getTblExScteacherinfoss(dt.Rows[n]);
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
        public List<Model.TblExScteacherinfos> WhiteDealDataTableToList(DataTable dt)
        {
            List<Model.TblExScteacherinfos> modelList = new List<Model.TblExScteacherinfos>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExScteacherinfos model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblExScteacherinfoss(dt.Rows[n]);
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
        /// <param name="PageSize">页大小</param>
        /// <param name="PageIndex">页数</param>
        /// <param name="strWhere">查询条件</param>
        /// <param name="TableList">查询表</param>
        /// <param name="recordcount">返回行数</param>
        /// <param name="SelectOrder">查询排序，如"id desc"</param>
        public List<Model.TblExScteacherinfos> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // Passes "tbl_ex_scteacherinfos" and key column "id" to the generic paged query,
                // and recordcount comes back from the DAO.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_ex_scteacherinfos", "id", SelectOrder, out  recordcount);
                // No tables in the result gives null, while an empty table gives an empty list.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);

            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("TblExScteacherinfosBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("TblExScteacherinfosBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("TblExScteacherinfosBLL {0} # ", ex.ToString());
                Common.LogsHelper.Error(ex);
                // recordcount is reset to 0 so the out parameter is assigned even when the DAO
                // call itself threw.
                recordcount = 0;
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblExScteacherinfos> GetModelListUserid(string strWhere)
        {
            DataSet ds = dal.GetListUserid(strWhere);
            // Reads through dal.GetListUserid, then converts rows with the same helper as the
            // other list methods.
            return WhiteDealDataTableToListUserid(ds.Tables[0]);
        }

        /// <summary>
        /// 获得白名单过滤后数据列表
        /// </summary>
        public List<Model.TblExScteacherinfos> WhiteDealDataTableToListUserid(DataTable dt)
        {
            List<Model.TblExScteacherinfos> modelList = new List<Model.TblExScteacherinfos>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExScteacherinfos model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblExScteacherinfoss(dt.Rows[n]);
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
