/*
 * Business layer for payment configuration records held in tbl_payalipay_config. Basic CRUD and
 * the several single-record lookups go straight to TblPayalipayConfigDao. List results are built
 * row by row through DataTablesHelper.getTblPayalipayConfigAlls, which is shared by three
 * converters with identical bodies, and rows for which it returns null are dropped.
 * GetModelByCache puts a cache in front of GetModels(id). GetDictionMobiles collects
 * comma-separated partner values into a set-like dictionary. The cached, dictionary and paged
 * paths catch and log exceptions, while the plain list methods let them propagate.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model;
using LTP.Common;
namespace BLL
{
	/// <summary>
	/// 业务逻辑类TblPayalipayConfig 的摘要说明。
	/// </summary>
	public class TblPayalipayConfigBLL
	{
		private readonly SQLServerDAL.TblPayalipayConfigDao dal=new SQLServerDAL.TblPayalipayConfigDao();
		public TblPayalipayConfigBLL()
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
        public int Add(Model.TblPayalipayConfig model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public int Update(Model.TblPayalipayConfig model)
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
		public Model.TblPayalipayConfig GetModel()
		{
            // The no-argument overload has no id or filter, so the selection logic lives in the
            // DAO. GetModels, GetModelUserid and GetUModel below are separate DAO queries.
            return dal.GetModel();
		}
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblPayalipayConfig GetModels(int id)
        {
            return dal.GetModels(id);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblPayalipayConfig GetModelUserid(int id)
        {
            return dal.GetModelUserid(id);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblPayalipayConfig GetUModel()
        {
            return dal.GetUModel();
        }

        /// <summary>
        /// 得到一个对象实体，从缓存中
        /// </summary>
        public Model.TblPayalipayConfig GetModelByCache(int id)
        {

            // For id 7 the key is "tbl_payalipay_config-7", one cache entry per id.
            string CacheKey = "tbl_payalipay_config-" + id;
            object objModel = DataCache.GetCache(CacheKey);
            if (objModel == null)
            {
                try
                {

                    // The cache is filled from GetModels(id), not from the no-argument GetModel.
                    objModel = dal.GetModels(id);
                    if (objModel != null)
                    {
                        int ModelCache = ConfigHelper.GetConfigInt("ModelCache");
                        // Only non-null results are stored, with a lifetime of "ModelCache"
                        // minutes counted from now and TimeSpan.Zero as the second timing
                        // argument. A null result is looked up again on every call.
                        DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch (Exception ex)
                {
                    // After logging, objModel may still be null, so the method returns null when
                    // the lookup fails.
                    Common.LogsHelper.Error("TbltaskstatusrepeatBLL # {0}", ex.Message);
                    Common.LogsHelper.Error("TbltaskstatusrepeatBLL # {0}", ex.Source);
                    Common.LogsHelper.Error("TbltaskstatusrepeatBLL # {0}", ex.ToString());
                }
            }
            // Assumes the cached object under this key is a TblPayalipayConfig.
            return (Model.TblPayalipayConfig)objModel;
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
        /// 获取所有partner值（逗号分隔的拆分为多个）并存入字典
        /// </summary>
        public Dictionary<string, string> GetDictionMobiles(string strWhere)
        {
            // The dictionary acts as a set: each key equals its value, so repeated partners
            // collapse into one entry.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            try
            {

                DataSet ds = dal.GetList(strWhere);
                List<Model.TblPayalipayConfig> list = WhiteDealDataTableToList(ds.Tables[0]);
                if (list != null && list.Count > 0)
                {
                    foreach (Model.TblPayalipayConfig model in list)
                    {
                        if (!string.IsNullOrEmpty(model.partner))
                        {
                            // The text is split on commas with no trimming and no removal of empty
                            // entries. "a,b,a" gives keys "a" and "b", "a, b" gives "a" and " b",
                            // and "a,,b" also adds the key "".
                            string[] partners = model.partner.Split(",".ToCharArray());
                            foreach (string partner in partners)
                            {
                                dic[partner] = partner;
                            }
                        }
                    }
                }
                // Returns the dictionary, or the same dictionary after logging if an error occurs.
                // It is never null, and it is empty if the query or the row conversion failed.
                return dic;
            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("TblPayalipayConfigBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("TblPayalipayConfigBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("TblPayalipayConfigBLL {0} # ", ex.ToString());
            }
            return dic;

        }
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.TblPayalipayConfig> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Converts through WhiteDealDataTableToList, which has the same body as
			// DataTableToList.
			return WhiteDealDataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.TblPayalipayConfig> DataTableToList(DataTable dt)
		{
			List<Model.TblPayalipayConfig> modelList = new List<Model.TblPayalipayConfig>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.TblPayalipayConfig model;
				for (int n = 0; n < rowsCount; n++)
				{
                    // The helper decides how each row becomes a model. A null return means the row
                    // is skipped, so the list can be shorter than the table.
                    model = Common.DataTablesHelper.getTblPayalipayConfigAlls(dt.Rows[n]);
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
        public List<Model.TblPayalipayConfig> WhiteDealDataTableToList(DataTable dt)
        {
            List<Model.TblPayalipayConfig> modelList = new List<Model.TblPayalipayConfig>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblPayalipayConfig model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = Common.DataTablesHelper.getTblPayalipayConfigAlls(dt.Rows[n]);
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
        public List<Model.TblPayalipayConfig> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_payalipay_config", "id", SelectOrder, out recordcount);
                // Returns null for a DataSet with no tables. The catch below also returns null and
                // sets recordcount to 0, because the DAO may not have assigned it before failing.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("WhiteBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("WhiteBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("WhiteBLL {0} # ", ex.ToString());
                recordcount = 0;
                return null;
            }
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblPayalipayConfig> GetModelListWhere(string strWhere)
        {
            // Uses the DAO's GetListWhere query instead of GetList, then converts the first table
            // in the same way as the other list methods.
            DataSet ds = dal.GetListWhere(strWhere);
            return WhiteDealDataTableToListWhere(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblPayalipayConfig> WhiteDealDataTableToListWhere(DataTable dt)
        {
            List<Model.TblPayalipayConfig> modelList = new List<Model.TblPayalipayConfig>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblPayalipayConfig model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Same per-row conversion and null skipping as in DataTableToList.
                    model = Common.DataTablesHelper.getTblPayalipayConfigAlls(dt.Rows[n]);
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
