/*
 * A business layer over one SmsTaskRepeatDao instance. Most methods pass their arguments straight
 * to it and return its result unchanged. The rest turn the DataTable it returns into typed lists.
 * GetModelList and GetModelListUserid chain a data query into a row converter, and GetPageList
 * pages over white_user_view and maps rows through DataTableToList. GetModelByCache checks
 * DataCache before falling back to dal.GetModel.
 */
using System;
using System.Collections.Generic;

using System.Data;
using LTP.Common;

namespace BLL
{
	/// <summary>
	/// SmsTaskRepeat_BLL
	/// </summary>
	public class SmsTaskRepeatBLL
	{
		/// <summary>
		/// Created with each BLL instance and shared by every method, so all calls on one BLL
		/// object go through the same data-access object.
		/// </summary>
		private readonly SQLServerDAL.SmsTaskRepeatDao dal = new SQLServerDAL.SmsTaskRepeatDao();
		public SmsTaskRepeatBLL()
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
		public int Add(Model.SmsTaskRepeat model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.white model)
		{
			return dal.Update(model);
		}
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int UpdateU(Model.white model)
        {
            return dal.UpdateU(model);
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
		public Model.SmsTaskRepeat GetModel(int id)
        {			
			return dal.GetModel(id);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.SmsTaskRepeat GetModels(Model.SmsTaskRepeat ids)
        {
            return dal.GetModels(ids);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.white GetUModel(int userid)
        {
            return dal.GetUModel(userid);
        }

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Model.SmsTaskRepeat GetModelByCache(int id)
		{
			
			// Each id gets its own cache entry, e.g. id 42 gives the key
			// "tbl_sms_task_repeatModel-42".
			string CacheKey = "tbl_sms_task_repeatModel-" + id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				// Exceptions from the query, the config read or SetCache are swallowed. If
				// GetModel throws, objModel stays null and null is returned. If only caching
				// fails, the loaded model is still returned, just uncached.
				try
				{
                    objModel = dal.GetModel(id);
					// A null result is never cached, so an id with no record reaches the database
					// on every call.
					if (objModel != null)
					{
						// The entry expires an absolute ModelCache minutes from now, e.g. 30 gives
						// now plus 30 minutes, and a zero sliding span is passed.
						int ModelCache =LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			return (Model.SmsTaskRepeat)objModel;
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
		public List<Model.SmsTaskRepeat> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
            // Only the first table of the returned DataSet is converted, into SmsTaskRepeat
            // models.
            return WhiteDealDataTableToList(ds.Tables[0]);
		}
		/// <summary>
        /// 将DataTable的List复制到新的Model对象LIST中
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public List<Model.white> DataTableToList(DataTable dt)
		{
			// An empty table yields an empty list, not null.
			List<Model.white> modelList = new List<Model.white>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.white model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.white();

                    // DBNull.ToString() gives "", so a null text column becomes an empty string
                    // rather than null.
                    model.mobile = dt.Rows[n]["mobile"].ToString();

                    // Null or empty date and number columns are skipped, leaving the model's
                    // default value. Non-empty text that does not parse makes DateTime.Parse or
                    // int.Parse throw.
                    if (dt.Rows[n]["createtime"].ToString() != "")
                    {
                        model.createtime = DateTime.Parse(dt.Rows[n]["createtime"].ToString());
                    }
                    if (dt.Rows[n]["id"].ToString() != "")
                    {
                        model.id = int.Parse(dt.Rows[n]["id"].ToString());
                    }
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }

                    model.realname = dt.Rows[n]["realname"].ToString();
                    model.account = dt.Rows[n]["account"].ToString();
                    // The lower-case "company" column feeds the Company property.
                    model.Company = dt.Rows[n]["company"].ToString();
                    
					modelList.Add(model);
				}
			}
			return modelList;
        }

        /// <summary>
        /// 将DataTable的List复制到新的Model对象LIST中
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.SmsTaskRepeat> WhiteDealDataTableToList(DataTable dt)
        {
            List<Model.SmsTaskRepeat> modelList = new List<Model.SmsTaskRepeat>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.SmsTaskRepeat model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Mapping of every column for a row is left to DataTablesHelper, one model per
                    // row, in row order.
                    model = Common.DataTablesHelper.getSmsTaskRepeatall(dt.Rows[n]);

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
        /// 分页获取数据列表
        /// </summary>
        public List<Model.white> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // The view name and the "id" key column are fixed here, and recordcount is filled
                // in by the dal call.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "white_user_view", "id", SelectOrder, out recordcount);
                // A result with no tables returns null, with recordcount as the dal set it.
                if (ds.Tables.Count == 0)
                    return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                // Logs the message, source and full exception text as three separate entries.
                Common.LogsHelper.Error("WhiteBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("WhiteBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("WhiteBLL {0} # ", ex.ToString());
                // Assigns the out parameter before returning, so callers on the failure path see a
                // count of 0 alongside a null list.
                recordcount = 0;
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.white> GetModelListUserid(string strWhere)
        {
            DataSet ds = dal.GetListUserid(strWhere);
            // Only the first table is read, and each model gets just its userid.
            return WhiteDealDataTableToListUserid(ds.Tables[0]);
        }
        /// <summary>
        /// 将DataTable的List复制到新的Model对象LIST中
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.white> WhiteDealDataTableToListUserid(DataTable dt)
        {
            List<Model.white> modelList = new List<Model.white>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.white model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.white();
                    // An empty userid leaves the default; the other white fields are never set
                    // here.
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }
		#endregion  BasicMethod
	}
}
