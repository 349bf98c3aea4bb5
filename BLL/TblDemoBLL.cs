/*
 * Business layer over TblDemoDao. Writes and single lookups pass through, GetModelByCache caches
 * single records, and all list reads map rows with Common.DataTablesHelper.getTblDemos. Three
 * converters with identical bodies drop any row for which getTblDemos returns null, and each list
 * query is tied to one of them. Failures in the cache path and the paged query are logged through
 * Common.LogsHelper, and the paged query turns an exception into a null list with a zero count.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
using SQLServerDAL;
using LTP.Common;
namespace BLL
{
	/// <summary>
	/// demo
	/// </summary>
	public class TblDemoBLL
	{
		/// <summary>
		/// One DAO per BLL instance, shared by every method here, including the cached and paged
		/// reads.
		/// </summary>
		private readonly TblDemoDao dal=new TblDemoDao();
		public TblDemoBLL()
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
        public int Add(Model.TblDemo model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public int Update(Model.TblDemo model)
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
        public Model.TblDemo GetModel(int id)
		{
			return dal.GetModel(id);
		}

        /// <summary>
        /// 得到U点对应的Model
        /// </summary>
        /// <returns></returns>
        public Model.TblDemo GetUModel()
        {
            // GetUModel takes no key, so which row it returns is decided entirely in the DAO.
            return dal.GetUModel();
        }

		/// <summary>
        /// 得到一个对象实体，从缓存中。
		/// </summary>
        public Model.TblDemo GetModelByCache(int id)
		{
            // For example, id 42 gives "tbl_demo-42". The entry expires ModelCache minutes after
            // it is stored, and a null result is never stored.
            string CacheKey = "tbl_demo-" + id;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(id);
                    if (objModel != null)
                    {
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch(Exception e){
                    // Each failure is logged four times: the message, the source, the full text
                    // and the exception object. The method then returns whatever objModel holds:
                    // null if the load failed, or the uncached model if only the config read or
                    // cache write failed.
                    Common.LogsHelper.Error("TblDemoBLL # {0}", e.Message);
                    Common.LogsHelper.Error("TblDemoBLL # {0}", e.Source);
                    Common.LogsHelper.Error("TblDemoBLL # {0}", e.ToString());
                    Common.LogsHelper.Error(e);
                }
            }
            return (Model.TblDemo)objModel;
		}
		#endregion  BasicMethod

        #region  ExtensionMethod
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public DataSet GetCollectWhiteList(string startNum)
        {
            // StartNum reaches the DAO unchanged, and the DataSet comes back without conversion.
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
        public List<Model.TblDemo> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Goes through WhiteDealDataTableToList. The first table is read without a count
            // check, so the DataSet must contain one.
            return WhiteDealDataTableToList(ds.Tables[0]);
        }


        /// <summary>
        /// 模型集合
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.TblDemo> DataTableToList(DataTable dt)
        {
            List<Model.TblDemo> modelList = new List<Model.TblDemo>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblDemo tblBlack = null;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Rows for which getTblDemos returns null are dropped, so the list can be
                    // shorter than the table: 10 rows with 2 null results give 8 models.
                    tblBlack = Common.DataTablesHelper.getTblDemos(dt.Rows[n]);
                    if (tblBlack != null)
                    {
                        //把对象添加的模型的集合中
                        modelList.Add(tblBlack);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// Same body and null filtering as DataTableToList; this is the converter that GetModelList
        /// uses.
        /// </summary>
        public List<Model.TblDemo> WhiteDealDataTableToList(DataTable dt)
        {
            List<Model.TblDemo> modelList = new List<Model.TblDemo>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblDemo tblBlack = null;
                for (int n = 0; n < rowsCount; n++)
                {
                    tblBlack = Common.DataTablesHelper.getTblDemos(dt.Rows[n]);
                    if (tblBlack != null)
                    {
                        //把对象添加的模型的集合中
                        modelList.Add(tblBlack);
                    }
                }
            }
            return modelList;
        }
        /// <summary>
        /// 获得所有记录
        /// </summary>
        public DataSet GetAllList()
        {
            // Forwards an empty filter string to GetList, so the DataSet comes straight from the
            // DAO.
            return GetList("");
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.TblDemo> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // The fixed table tbl_demo and column id go to the DAO together with the caller's
                // filter, columns and order.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_demo", "id", SelectOrder, out recordcount);
                // Returns null when no table comes back, with recordcount left at the DAO's value.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception e)
            {
                Common.LogsHelper.Error("TblDemoBLL {0} # ", e.Message);
                Common.LogsHelper.Error("TblDemoBLL {0} # ", e.Source);
                Common.LogsHelper.Error("TblDemoBLL {0} # ", e.ToString());
                Common.LogsHelper.Error(e);
                // An out parameter must be assigned on every return path, so the catch sets it to
                // zero. On failure the caller gets a null list and a count of 0.
                recordcount = 0;
                return null;
            }
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblDemo> GetModelListUserid(string strWhere)
        {
            DataSet ds = dal.GetListUserid(strWhere);
            // GetListUserid results go through the third converter, which filters out null rows in
            // the same way.
            return WhiteDealDataTableToListUserid(ds.Tables[0]);
        }

        public List<Model.TblDemo> WhiteDealDataTableToListUserid(DataTable dt)
        {
            List<Model.TblDemo> modelList = new List<Model.TblDemo>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblDemo tblBlack = null;
                for (int n = 0; n < rowsCount; n++)
                {
                    tblBlack = Common.DataTablesHelper.getTblDemos(dt.Rows[n]);
                    if (tblBlack != null)
                    {
                        //把对象添加的模型的集合中
                        modelList.Add(tblBlack);
                    }
                }
            }
            return modelList;
        }
        #endregion  ExtensionMethod
    }
}
