/*
 * Provides the business layer for sms log repush records, delegating storage to one
 * TblSmsLogRepushDao and adding caching, row mapping and error logging. List calls read a DataSet
 * from the data layer and turn its first table into models with
 * Common.DataTablesHelper.getTblSmsLogRepushs, dropping rows that map to null. GetModelByCache,
 * GetPageList and both SpTblSmsLogRepushs overloads catch exceptions, write them through
 * LogsHelper and return null or 0 instead of throwing. The other calls let exceptions pass to the
 * caller.
 */
using Model;
using System;  
using System.Data;  
using System.Collections.Generic;
using Common;
using LTP.Common;
namespace BLL
{
	/// <summary>
	/// TblSmsLogRepush
	/// </summary>
	public class TblSmsLogRepushBLL
	{    	
		/// <summary>
		/// Shared by every method of the instance.
		/// </summary>
		private readonly SQLServerDAL.TblSmsLogRepushDao dal=new SQLServerDAL.TblSmsLogRepushDao();
		public TblSmsLogRepushBLL()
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
		public int  Add(Model.TblSmsLogRepush model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.TblSmsLogRepush model)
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
		public Model.TblSmsLogRepush GetModel(int id)
		{
			return dal.GetModel(id);
		}


		   /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblSmsLogRepush GetUModel()
        {
            return dal.GetUModel();
        }


		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Model.TblSmsLogRepush GetModelByCache(int id)
		{
			
			// For id 42 the key is "tbl_sms_log_repush-42"; the stored time is the "ModelCache"
			// config value in minutes ahead of now, the same setting agentsBLL reads.
			string CacheKey = "tbl_sms_log_repush-" + id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(id);
					// Null results are not cached, so an id with no record reaches the data layer
					// each time.
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch(Exception ex) {
                    LogsHelper.Error("TblSmsLogRepushBLL # {0}", ex.Message);
                    LogsHelper.Error("TblSmsLogRepushBLL # {0}", ex.Source);
                    LogsHelper.Error("TblSmsLogRepushBLL # {0}", ex.ToString());

                    LogsHelper.Error(ex);
                }
			}
			return (Model.TblSmsLogRepush)objModel;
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
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.TblSmsLogRepush> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Maps through WhiteDealDataTableToList rather than DataTableToList; both bodies use
			// the same helper and the same null filter, so the result is the same.
			return WhiteDealDataTableToList(ds.Tables[0]);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.TblSmsLogRepush> DataTableToList(DataTable dt)
		{
			List<Model.TblSmsLogRepush> modelList = new List<Model.TblSmsLogRepush>();
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{
				Model.TblSmsLogRepush model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Rows the helper maps to null are skipped, so the list can be shorter than
					// the table.
					model = Common.DataTablesHelper.getTblSmsLogRepushs(dt.Rows[n]);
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
        public List<Model.TblSmsLogRepush> WhiteDealDataTableToList(DataTable dt)
        {
            List<Model.TblSmsLogRepush> modelList = new List<Model.TblSmsLogRepush>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblSmsLogRepush model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = Common.DataTablesHelper.getTblSmsLogRepushs(dt.Rows[n]);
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
		public List<Model.TblSmsLogRepush> GetPageList(int PageSize,int PageIndex,string strWhere, string TableList, out int recordcount, string SelectOrder)
		{
            try
            {
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_sms_log_repush", "id", SelectOrder, out recordcount);
                // No table gives null, while a table with no rows gives an empty list.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("TblSmsLogRepushBLL # {0} ", ex.Message);
                LogsHelper.Error("TblSmsLogRepushBLL # {0} ", ex.Source);
                LogsHelper.Error("TblSmsLogRepushBLL # {0} ", ex.ToString());
                LogsHelper.Error(ex);
                // An out parameter must be assigned on every return path, so a failure reports
                // zero records together with the null list.
                recordcount = 0;
                return null;
            }
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.TblSmsLogRepush> GetModelListUserid(string strWhere)
		{
			DataSet ds = dal.GetListUserid(strWhere);
			// Reads through the data layer's GetListUserid and, like the other list calls, indexes
			// Tables[0] without checking the table count.
			return WhiteDealDataTableToListUserid(ds.Tables[0]);
		}

        /// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.TblSmsLogRepush> WhiteDealDataTableToListUserid(DataTable dt)
		{
			List<Model.TblSmsLogRepush> modelList = new List<Model.TblSmsLogRepush>();
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{
				Model.TblSmsLogRepush model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = Common.DataTablesHelper.getTblSmsLogRepushs(dt.Rows[n]);
					if (model != null)
					{
						modelList.Add(model);
					}
				}
			}
			return modelList;
		}
		#endregion  BasicMethod

        /// <summary>
        /// 存储过程
        /// </summary>
        public int SpTblSmsLogRepushs( int InterfaceID,  int UserID,  int TaskID, string AddTimeSt, string AddTimeEt)
        {
            try
            {
                return dal.SpTblSmsLogRepushs(InterfaceID, UserID, TaskID, AddTimeSt, AddTimeEt);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("TblSmsLogRepushBLL # {0} ", ex.Message);
                LogsHelper.Error("TblSmsLogRepushBLL # {0} ", ex.Source);
                LogsHelper.Error("TblSmsLogRepushBLL # {0} ", ex.ToString());
                LogsHelper.Error(ex);
                // Because failure returns 0, the caller cannot tell a logged error from a call
                // whose result really was 0.
                return 0;
            }
        }

        public int SpTblSmsLogRepushs(Model.TblSmsLogRepush items)
        {
            try
            {
                // A null items throws NullReferenceException inside the try, which is logged and
                // turned into 0 like any data layer failure.
                return dal.SpTblSmsLogRepushs(items.InterfaceID, items.UserID, items.TaskID, items.AddTimeSt, items.AddTimeEt);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("TblSmsLogRepushBLL # {0} ", ex.Message);
                LogsHelper.Error("TblSmsLogRepushBLL # {0} ", ex.Source);
                LogsHelper.Error("TblSmsLogRepushBLL # {0} ", ex.ToString());
                LogsHelper.Error(ex);
                return 0;
            }
        }

	}
}
