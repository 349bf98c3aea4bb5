/*
 * Business-layer pass-through for blacklist records. Each instance creates its own BlackDao, and
 * almost every method forwards its arguments to it and returns the result untouched. Read paths
 * add two things on top: a cache in front of single-record lookups, and conversion of DataSet rows
 * into Model.black lists through Common.DataTablesHelper.getblack. Results come back either as raw
 * DataSets or as typed lists. The paged query supplies the table and column names itself, so
 * callers pass only filter, columns and order.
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
	/// black
	/// </summary>
	public class BlackBLL
	{
		/// <summary>
		/// The DAO is created with the BLL and never replaced, so every call on one BlackBLL
		/// instance goes through the same DAO object.
		/// </summary>
		private readonly BlackDao dal=new BlackDao();
		public BlackBLL()
		{}
		#region  BasicMethod

        public int GetMaxId()
        {
            return dal.GetMaxId();
        }


		/// <summary>
        /// 是否存在该记录
		/// </summary>
		public bool Exists(int userid)
		{
            return dal.Exists(userid);
		}

		/// <summary>
        /// 插入黑名单
		/// </summary>
		public int Add(Model.black model)
		{
			return dal.Add(model);
		}
		/// <summary>
        /// 更新黑名单
		/// </summary>
		public int update(Model.black model)
		{
            return dal.update(model);
		}

		/// <summary>
        /// 删除一条数据
		/// </summary>
		public int Delete(string mobile)
		{
			return dal.Delete(mobile);
		}

        /// <summary>
        /// 根据sql语句删除数据
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int Deletes(string sql)
        {

            return dal.Deletes(sql);
        }


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.black GetModel(int userid)
		{
            return dal.GetModel(userid);
		}

        /// <summary>
        /// 改批量
        /// </summary>
        /// <returns></returns>
        public Model.black GetModel()
        {
            return dal.GetModel();
        }
		/// <summary>
        /// 得到一个对象实体，从缓存中。
		/// </summary>
		public Model.black GetModelByCache(string mobile, int userid)
		{
            // The key joins the prefix, mobile and userid with no separator; for example, mobile
            // "ab" and userid 7 give "blackModel-ab7". Mobile only tells cache entries apart,
            // because the record itself is loaded by userid alone.
            string CacheKey = "blackModel-" + mobile + userid;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            // On a miss the record is read through the DAO. A null result is not stored, so a
            // missing user is queried again on every call.
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(userid);
                    if (objModel != null)
                    {
                        // ModelCache is read as minutes: a setting of 30 makes the entry expire
                        // half an hour after it is stored.
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch
                { }
            }
            // If the DAO call or the config read throws, the exception is dropped. A failure
            // before the model loads returns null, and a failure after it returns the loaded model
            // without caching it.
            return (Model.black)objModel;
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
        public List<Model.black> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // The first table is read without a count check, so the DataSet must contain one,
            // unlike GetPageList, which returns null when there is none.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 将相应的值转换为list
        /// </summary>
        public List<black> DataTableToList(DataTable dt)
        {
            List<black> modelList = new List<black>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                black counttask;
                for (int n = 0; n < rowsCount; n++)
                {

                    counttask = new black();
                    // Each row becomes exactly one list entry with no null filtering, so the list
                    // length always equals the row count. An empty table yields an empty list,
                    // never null.
                    counttask = Common.DataTablesHelper.getblack(dt.Rows[n]);
                    
                    modelList.Add(counttask);
                }
            }
            return modelList;
        }


        /// <summary>
        /// 获得所有记录
        /// </summary>
        public DataSet GetAllList()
        {
            return GetList("");
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.black> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_black", "mobile", SelectOrder, out recordcount);
            // A missing result table gives null, while a table with no rows gives an empty list,
            // so callers have to handle both.
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }


        #endregion  ExtensionMethod
    }
}
