/*
 * Forwards requests for Model.Tbltaskstatusrepeat records to TbltaskstatusrepeatDao and turns
 * result tables into lists. There are three converters: DataTableToList, WhiteDealDataTableToList
 * and WhiteDealDataTableToListUserid. Each builds every row with
 * DataTablesHelper.getTbltaskstatusrepeatAlls and drops null results, so all three give the same
 * list for the same table. GetModelList, GetPageList and GetModelListUserid each use a different
 * one. GetModelByCache and GetPageList log exceptions through LogsHelper instead of throwing, and
 * paging reads white_user_view keyed on id.
 */
using System.Data;
using System.Collections.Generic;
using Common;
namespace BLL
{
    /// <summary>
    /// 业务逻辑类TbltaskstatusrepeatBLL 的摘要说明。
    /// </summary>
    public class TbltaskstatusrepeatBLL
    {
        /// <summary>
        /// The only data-access object an instance holds, used by every method, including the
        /// cached lookup on a miss.
        /// </summary>
        private readonly SQLServerDAL.TbltaskstatusrepeatDao  dal=new SQLServerDAL.TbltaskstatusrepeatDao();
       
        public TbltaskstatusrepeatBLL()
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
		public int Add(Model.Tbltaskstatusrepeat model)
		{


            return dal.Add(model);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.Tbltaskstatusrepeat model)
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
        public Model.Tbltaskstatusrepeat GetModel(int id)
		{
			
			return dal.GetModel(id);
		}
        /// <summary>
        /// 获模型动态配置
        /// </summary> 
        public Model.Tbltaskstatusrepeat GetUModel()
        {
            // No key is passed, so the data layer alone decides which record is returned.
            return dal.GetUModel();
        }
        /// <summary>
        /// 根据缓存得到实体对象
        /// </summary>
        public Model.Tbltaskstatusrepeat GetModelByCache(int id)
        {
            // The key is the prefix plus the id, so id 4 uses "tbl_clientright-4".
            string CacheKey = "tbl_clientright-" + id;
            object objModel =LTP.Common.DataCache.GetCache(CacheKey);
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(id);
                    // Null results are not cached, so a missing id reaches the data layer on every
                    // call.
                    if (objModel != null)
                    {
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        // The expiry passed is ModelCache minutes after the store, with a zero
                        // TimeSpan as the final argument.
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, System.DateTime.Now.AddMinutes(ModelCache), System.TimeSpan.Zero);
                    }
                }
                catch (System.Exception ex)
                {
                    // The failure is logged as message, source and full text. The method then
                    // returns objModel, which holds the model if only the cache write failed and
                    // null otherwise.
                    LogsHelper.Error("TbltaskstatusrepeatBLL # {0}", ex.Message);
                    LogsHelper.Error("TbltaskstatusrepeatBLL # {0}", ex.Source);
                    LogsHelper.Error("TbltaskstatusrepeatBLL # {0}", ex.ToString());
                }
            }
            // The cast requires anything stored under this key to be a Model.Tbltaskstatusrepeat.
            return (Model.Tbltaskstatusrepeat)objModel;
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
            // startNum is passed on as text, unchanged.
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
		public List<Model.Tbltaskstatusrepeat> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// This uses WhiteDealDataTableToList, which maps rows with the same helper as
			// DataTableToList.
			return WhiteDealDataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
        public List<Model.Tbltaskstatusrepeat> DataTableToList(DataTable dt)
		{
            List<Model.Tbltaskstatusrepeat> modelList = new List<Model.Tbltaskstatusrepeat>();
			// An empty table gives an empty list.
			int rowsCount = dt.Rows.Count; 
            if (rowsCount > 0)
			{
                Model.Tbltaskstatusrepeat model;
                for (int n = 0; n < rowsCount; n++)
				{
                    // Rows for which the helper returns null are skipped, so the list can be
                    // shorter than the table.
                    model = DataTablesHelper.getTbltaskstatusrepeatAlls(dt.Rows[n]);
					if(model != null)
					{
						modelList.Add(model);
					}
				}
			}
			return modelList;
		}
        /// <summary>
        /// 获得黑名单数据列表
        /// </summary>
        public List<Model.Tbltaskstatusrepeat> WhiteDealDataTableToList(DataTable dt)
        {
            List<Model.Tbltaskstatusrepeat > modelList = new List<Model.Tbltaskstatusrepeat>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Tbltaskstatusrepeat model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTbltaskstatusrepeatAlls(dt.Rows[n]);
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
        /// 获得白名单数据列表 分页
        /// </summary>
        public List<Model.Tbltaskstatusrepeat> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // The view name and key column are fixed here. The data layer fills recordcount.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "white_user_view", "id", SelectOrder, out recordcount);
                // No tables gives null rather than an empty list.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (System.Exception ex)
            {
                LogsHelper.Error("WhiteBLL {0} # ", ex.Message);
                LogsHelper.Error("WhiteBLL {0} # ", ex.Source);
                LogsHelper.Error("WhiteBLL {0} # ", ex.ToString());
                // recordcount must be assigned before leaving, so it is set to 0. Null is returned
                // for failures as well as for an empty DataSet.
                recordcount = 0;
                return null;
            }

        }
        /// <summary>
        /// 获得用户的白名单数据列表
        /// </summary>
        public List<Model.Tbltaskstatusrepeat> GetModelListUserid(string strWhere)
        {
            // Reads through the data layer's GetListUserid, then converts with the same per-row
            // helper as the other converters.
            DataSet ds = dal.GetListUserid(strWhere);
            return WhiteDealDataTableToListUserid(ds.Tables[0]);
        }
        /// <summary>
        /// 获得用户的黑名单数据列表
        /// </summary>
        public List<Model.Tbltaskstatusrepeat> WhiteDealDataTableToListUserid(DataTable dt)
        {
            List<Model.Tbltaskstatusrepeat> modelList = new List<Model.Tbltaskstatusrepeat>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Tbltaskstatusrepeat model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTbltaskstatusrepeatAlls(dt.Rows[n]);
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
