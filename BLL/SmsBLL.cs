/*
 * Business layer for SMS records keyed by integer smsid, passing calls to an SmsDao instance. It
 * adds a cached single-record lookup, a paged list that logs errors and returns null on failure,
 * and an unpaged list of SMS category rows. The SMS rows are mapped field by field in
 * DataTableToList; category rows go through DataTablesHelper.getsmscommontype.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;

namespace BLL
{
	/// <summary>
	/// sms
	/// </summary>
	public class SmsBLL
	{
		private readonly SQLServerDAL.SmsDao dal=new SQLServerDAL.SmsDao();
		public SmsBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int smsid)
		{
			return dal.Exists(smsid);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model._sms model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model._sms model)
		{
			return dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int smsid)
		{
			
			return dal.Delete(smsid);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model._sms GetModel(int smsid)
		{
			
			return dal.GetModel(smsid);
		}

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Model._sms GetModelByCache(int smsid)
		{
			
			// The cache key is the prefix plus smsid, for example 12 gives "tbl_smsModel-12";
			// misses read the database, errors are swallowed, and null results are not cached.
			string CacheKey = "tbl_smsModel-" + smsid;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(smsid);
					if (objModel != null)
					{
						// ModelCache is read as a whole number of minutes and used as an absolute
						// expiry with no sliding window.
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			return (Model._sms)objModel;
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
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model._sms> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 将对象转换为实体
		/// </summary>
		public List<Model._sms> DataTableToList(DataTable dt)
		{
			// Numeric columns smsid, userid and isrecommend are parsed only when their text isn't
			// empty, so DBNull keeps the default; the three text columns are copied as strings,
			// with DBNull giving "".
			List<Model._sms> modelList = new List<Model._sms>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model._sms model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model._sms();
					if (dt.Rows[n]["smsid"].ToString() != "")
					{
						model.smsid=int.Parse(dt.Rows[n]["smsid"].ToString());
					}
					model.smstype = dt.Rows[n]["smstype"].ToString();
					model.subsmstype = dt.Rows[n]["subsmstype"].ToString();
					model.sms = dt.Rows[n]["sms"].ToString();
					if (dt.Rows[n]["userid"].ToString() != "")
					{
						model.userid=int.Parse(dt.Rows[n]["userid"].ToString());
					}
					if (dt.Rows[n]["isrecommend"].ToString() != "")
					{
						model.isrecommend=int.Parse(dt.Rows[n]["isrecommend"].ToString());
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
		/// 分页获取数据列表
		/// </summary>
        public List<Model._sms> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
		{
            try
            {
                // Pages over tbl_sms keyed by smsid; the result goes through DataTableToList, so
                // the page must carry every column that method reads.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_sms", "smsid", SelectOrder, out recordcount);//调用DAL里面的一个方法
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception ee)
            {
                Common.LogsHelper.Error("SmsBLL {0} # ", ee.Message);
                Common.LogsHelper.Error("SmsBLL {0} # ", ee.Source);
                Common.LogsHelper.Error("SmsBLL {0} # ", ee.ToString());
                // A failure is logged and reported as recordcount 0 and a null list, not as an
                // exception.
                recordcount = 0;
                return null;
            }
		}
        /// <summary>
        /// 分类树 不需要GetPageList，直接Get
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public List<Model.smscommontype> GetModelTypeList(string strWhere)
        {

            // Loads all matching category rows in one query, with no paging.
            DataSet ds = dal.GetModelTypeList(strWhere);
            return DataTableTypeToList(ds.Tables[0]);
        }

        public List<Model.smscommontype> DataTableTypeToList(DataTable dt)
        {
            List<Model.smscommontype> modelList = new List<Model.smscommontype>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.smscommontype model;

                for (int n = 0; n < rowsCount; n++)
                {
                    // Unlike the MMS log mapper, a null returned by the helper is added to the
                    // list as it is.
                    model = Common.DataTablesHelper.getsmscommontype(dt.Rows[n]);

                    modelList.Add(model);
                }
            }
            return modelList;
        }
		#endregion  BasicMethod
	}
}
